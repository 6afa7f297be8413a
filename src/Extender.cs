/*
 * Pickup that asks an existing paddle to animate to size nuevoTam, unless the paddle is already
 * transformed.
 */
using UnityEngine;

public class Extender : Objeto
{
    public float nuevoTam = 2.5f;
    protected override void AplicarEfecto()
    {
        if(BarraControlador.Instance != null)
        {
            if(!BarraControlador.Instance.barraTransformada)
            {
                BarraControlador.Instance.AnimTam(nuevoTam);
            }
        }
    }
}
