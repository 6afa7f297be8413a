/*
 * Base for falling pickups: touching the paddle applies the subclass effect, and touching either
 * the paddle or the death wall destroys the pickup.
 */
using UnityEngine;

public abstract class Objeto : MonoBehaviour
{
    protected abstract void AplicarEfecto();

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.tag == "Barra")
        {
            AplicarEfecto();
        }
        if (collision.tag == "Barra" || collision.tag == "ParedMuerte")
        {
            Destroy(gameObject);
        }
    }
}
