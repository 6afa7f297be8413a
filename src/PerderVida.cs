/*
 * Negative pickup that costs the player one life when caught.
 */
using UnityEngine;

public class PerderVida : Objeto
{
    protected override void AplicarEfecto()
    {
        JuegoControlador.Instance.PerderVida();
    }

}
