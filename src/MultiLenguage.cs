/*
 * Menu language switcher: it fills three-entry Spanish and English tables and, every frame,
 * rewrites the TextMeshPro labels in texMeshTextos with the table for the current idioma. It also
 * saves that choice to the Idioma preference, which IdiomasJuego reads. Calling IdiomaIngles or
 * IdiomaSpanish, for example from a button, changes idioma, so later frames keep that language.
 */
using TMPro;
using UnityEngine;

public class MultiLenguage : MonoBehaviour
{
    private static MultiLenguage _instance;
    public static MultiLenguage Instance { get { return _instance; } }
    public bool PaddleIsTransforming {  get; set; }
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
    public int idioma = 1;
    private string[] textoIngles;
    private string[] textoSpanish;

    /// <summary>
    /// Label i takes table string i, so this array must hold at most three labels, in table order.
    /// </summary>
    public TextMeshProUGUI[] texMeshTextos; //poner todos los textos que quieran cambiarse a ingles y español en este elemento
    void Start()
    {
        // A missing preference reads as 0, so the first run shows English.
        idioma = PlayerPrefs.GetInt("Idioma");
        textoIngles = new string[3];
        textoSpanish = new string[3];
        CargarDiccionarioIdiomaSpanish();
        CargarDiccionarioIdiomaIngles();
    }

    // Update is called once per frame
    void Update()
    {
        if (idioma == 0)
        {
            IdiomaIngles();
        }
        else if (idioma == 1)
        {
            IdiomaSpanish();

        }
    }
    public void CargarDiccionarioIdiomaSpanish()
    {
        textoSpanish[0] = "COMENZAR";
        textoSpanish[1] = "SALIR";
        textoSpanish[2] = "Diseñado por Norvaza S.";
    }

    public void CargarDiccionarioIdiomaIngles()
    {
        textoIngles[0] = "START";
        textoIngles[1] = "EXIT";
        textoIngles[2] = "Designed for Norvaza S.";
    }
    public void IdiomaSpanish()
    {
        idioma = 1;
        PlayerPrefs.SetInt("Idioma", idioma);
        PlayerPrefs.Save();
        for (int i = 0; i < texMeshTextos.Length; i++)
        {
            texMeshTextos[i].text = textoSpanish[i];
        }
    }
    public void IdiomaIngles()
    {
        idioma = 0;
        PlayerPrefs.SetInt("Idioma", idioma);
        PlayerPrefs.Save();
        for (int i = 0; i < texMeshTextos.Length; i++)
        {
            texMeshTextos[i].text = textoIngles[i];
        }
    }
}
