/*
 * Pickup that spawns two launched balls at every current ball, iterating a copy because NuevaBola
 * grows the list.
 */
using System.Linq;
using UnityEngine;

public class MultiBolasEfecto : Objeto
{
    protected override void AplicarEfecto()
    {
        foreach (BolaController item in BolasControlador.Instance.bolas.ToList())
        {
            BolasControlador.Instance.NuevaBola(item.gameObject.transform.position,2);
        }
    }
}
