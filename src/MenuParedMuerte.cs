/*
 * Wall that destroys any object tagged CuboGravedad that collides with it.
 */
using UnityEngine;

public class MenuParedMuerte : MonoBehaviour
{
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "CuboGravedad")
        {
            Destroy(collision.gameObject);
        }
    }
}
