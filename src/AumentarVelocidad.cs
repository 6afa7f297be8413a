/*
 * Pickup effect that raises the upward force given to newly launched balls.
 */
using UnityEngine;

public class AumentarVelocidad : Objeto
{
    public float nuevaVel = 500f;
    protected override void AplicarEfecto()
    {
        BolasControlador.Instance.AumentarVel(nuevaVel);
    }
}
