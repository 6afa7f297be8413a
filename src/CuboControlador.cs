/*
 * A brick loses one hit on each ball collision. At zero it leaves the shared CubosSprites list,
 * plays a sound, raises OnCuboDestruccion, may drop a pickup and destroys itself; otherwise it
 * plays a hit sound and shows the sprite for its remaining hits.
 */
using System.Collections.Generic;
using UnityEngine;

public class CuboControlador : MonoBehaviour
{
    public static event System.Action<CuboControlador> OnCuboDestruccion;
    public int golpes;
    SpriteRenderer sprite;
    int tipoCubo;
    // Start is called before the first frame update
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        // Captures the starting hit count, which the level generator sets after Instantiate, to
        // choose the sprite set.
        tipoCubo = golpes;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Bricks with 4 or more hits never take damage.
        if (collision.gameObject.CompareTag("Bola") && golpes<4)
        {

            golpes--;

            if (golpes <= 0)
            {
                CubosSprites.Instance.cubosRestantes.Remove(this);
                SonidosControlador.Instance.ReproducirSonidoExplosionCubo();
                OnCuboDestruccion?.Invoke(this);
                OnCuboDestruido();
                Destroy(this.gameObject);
                return;
            }
            SonidosControlador.Instance.ReproducirSonidoGolpeoCubo();

            if (tipoCubo == 3)
            {
                // golpes-1 selects the sprite for the hits left; for example, a 3-hit brick struck
                // once has golpes 2 and uses index 1.
                sprite.sprite = CubosSprites.Instance.sprites3golpes[golpes-1];
            }
            if(tipoCubo == 2)
            {
                sprite.sprite = CubosSprites.Instance.sprites2golpes[golpes-1];
            }
        }
        
    }

    void OnCuboDestruido()
    {
        float prob = UnityEngine.Random.Range(0f, 100f);
        UnityEngine.Random.Range(0f, 100f);
        bool spawneado =false;
        // One roll serves both checks. With chances of 20 and 30, a roll from 0 to 20 drops a
        // positive pickup and a roll above 20 up to 30 drops a negative one.
        if(prob<=ObjetosControlador.Instance.probabilidadPositivos)
        {
            spawneado=true;
            SpawnObjeto(true);
        }
        if(prob<=ObjetosControlador.Instance.probabilidaNegativos && !spawneado)
        {
            SpawnObjeto(false);
        }


    }

    private Objeto SpawnObjeto(bool v)
    {
        List<Objeto> lista;
        if(v == true)
        {
            lista = ObjetosControlador.Instance.objetosPositivos;
        }
        else
        {
            lista = ObjetosControlador.Instance.objetosNegativos;
        }
        int entero = UnityEngine.Random.Range(0, lista.Count);
        return Instantiate(lista[entero],this.transform.position, Quaternion.identity);
    }
}
