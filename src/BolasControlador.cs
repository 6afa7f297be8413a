/*
 * Single scene-wide ball manager: it spawns the first ball resting above the paddle, launches it
 * on a mouse click, spawns extra launched balls, and keeps the live balls in bolas, which other
 * scripts prune and read to detect that no ball is left. velocidadInicialBola is the upward force
 * applied at launch, so changing it affects only balls launched afterwards. ResetearBolas destroys
 * every listed ball and rebuilds the list with one fresh resting ball.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class BolasControlador : MonoBehaviour
{
    private static BolasControlador _instance;
    public static BolasControlador Instance { get { return _instance; } }
    /// <summary>
    /// The first instance becomes Instance; any later copy destroys its whole GameObject.
    /// </summary>
    private void Awake()
    {
        if (_instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
        }
    }

    public List<BolaController> bolas { get; set; }

    public BolaController bolaPrefab;
    public float velocidadInicialBola = 350;
    private BolaController bolaInicial;
    Rigidbody2D bolaInicialRb;
    private int aumentosActivos;
    // Start is called before the first frame update
    void Start()
    {
        BolaInicial();
    }

    // Update is called once per frame
    void Update()
    {
        // Until the game starts, the first ball follows the paddle 0.27 units above it. A left
        // click releases it from kinematic control, pushes it up with velocidadInicialBola and
        // sets IsGameStarted, so this block stops running.
        if (!JuegoControlador.Instance.IsGameStarted)
        {
            Transform barra = BarraControlador.Instance.gameObject.transform;
            Vector3 newPos = new Vector3(barra.position.x, barra.position.y + 0.27f, 0f);
            bolaInicial.transform.position = newPos;
            if (Input.GetMouseButtonDown(0))
            {
                bolaInicialRb.isKinematic = false;
                bolaInicialRb.AddForce(new Vector2(0, velocidadInicialBola));
                JuegoControlador.Instance.IsGameStarted = true;
            }
        }
    }

    public void ResetearBolas()
    {
        // Iterates over a copy of bolas; the list is replaced with a new one by BolaInicial right
        // after.
        List<BolaController> removerBolas = bolas.ToList();
        foreach (var item in removerBolas)
        {
            Destroy(item.gameObject);
        }
        BolaInicial();
    }

    private void BolaInicial()
    {
        Transform barra = BarraControlador.Instance.gameObject.transform;
        Vector3 newPos = new Vector3(barra.position.x, barra.position.y + 0.27f, 0f);
        bolaInicial = Instantiate(bolaPrefab, newPos, Quaternion.identity);

        bolaInicialRb = bolaInicial.GetComponent<Rigidbody2D>();

        bolas = new List<BolaController>() { bolaInicial };
    }


    public void NuevaBola(Vector3 position, int numBolas)
    {
        for (int i = 0; i < numBolas; i++)
        {
            BolaController nuevaBola = Instantiate(bolaPrefab, position, Quaternion.identity);
            Rigidbody2D nuevaBolaRb = nuevaBola.GetComponent<Rigidbody2D>();

            nuevaBolaRb.isKinematic = false;
            nuevaBolaRb.AddForce(new Vector2(0, velocidadInicialBola));
            bolas.Add(nuevaBola);
        }

    }

    /// <summary>
    /// Each call starts its own ten-second timer, and only the last one to finish restores 350.
    /// </summary>
    public void AumentarVel(float vel)
    {
        velocidadInicialBola = vel;
        // The counter of pending timers keeps an earlier timer from undoing a later boost.
        aumentosActivos++;
        StartCoroutine(ResetMasVel());
    }

    public IEnumerator ResetMasVel()
    {
        yield return new WaitForSeconds(10);

        if (--aumentosActivos == 0)
        {
            velocidadInicialBola = 350;
        }
    }
}
