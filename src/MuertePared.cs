/*
 * Trigger zone that plays the ball-death sound, removes the ball from the live list, and then
 * calls its death routine, in that order.
 */
using System.Collections.Generic;
using UnityEngine;

public class MuertePared : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Bola")
        {
            GameObject.FindGameObjectWithTag("SonidosControlador").SendMessage("ReproducirSonidoMuerteBola");

            BolaController bola = collision.GetComponent<BolaController>();
            BolasControlador.Instance.bolas.Remove(bola);
            bola.muerte();
        }
    }

}
