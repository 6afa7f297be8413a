using System.Collections;
using UnityEngine;

public class BarraControlador : MonoBehaviour
{
    private static BarraControlador _instance;
    public static BarraControlador Instance { get { return _instance; } }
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

    /// <summary>
    /// True while AnimTam grows the paddle. Extender asks no new resize meanwhile.
    /// </summary>
    public bool barraTransformada { get; set; }

    // Limits of the paddle's x: the first and last column of the block wall in CubosSprites.
    public float limiteIzquierdo = -6.64f;
    public float limiteDerecho = 7.76f;
    public float duracionAnim = 0.5f;

    // Update is called once per frame
    void Update()
    {
        // The paddle follows the mouse horizontally and keeps its height.
        Vector3 raton = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float x = Mathf.Clamp(raton.x, limiteIzquierdo, limiteDerecho);
        transform.position = new Vector3(x, transform.position.y, 0f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Bola"))
        {
            SonidosControlador.Instance.ReproducirSonidoGolpeoBola();
        }
    }

    public void AnimTam(float nuevoTam)
    {
        StartCoroutine(Transformar(nuevoTam));
    }

    IEnumerator Transformar(float nuevoTam)
    {
        // The width (localScale.x) goes from its current value to nuevoTam over duracionAnim seconds.
        barraTransformada = true;
        float tamInicial = transform.localScale.x;
        for (float t = 0; t < duracionAnim; t += Time.deltaTime)
        {
            transform.localScale = new Vector3(Mathf.Lerp(tamInicial, nuevoTam, t / duracionAnim), transform.localScale.y, transform.localScale.z);
            yield return null;
        }
        transform.localScale = new Vector3(nuevoTam, transform.localScale.y, transform.localScale.z);
        barraTransformada = false;
    }
}
