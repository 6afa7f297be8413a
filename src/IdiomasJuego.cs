/*
 * Holds the in-game UI texts in Spanish and English and applies the language saved under the
 * Idioma preference: 0 selects English, 1 selects Spanish, and any other value leaves textos full
 * of nulls and the labels untouched. empezar builds both nine-entry tables, copies the chosen one
 * into the public textos array for other scripts to read, and writes the restart, continue and
 * paused labels directly.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class IdiomasJuego : MonoBehaviour
{
    private static IdiomasJuego _instance;
    public static IdiomasJuego Instance { get { return _instance; } }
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
    public int idioma=1;
    private string[] textoIngles;
    private string[] textoSpanish;
    public string[] textos;
    
    public Text textoBoton;
    public Text textoBotonContinuarNormal;
    public TextMeshProUGUI pausadoTexto;

    public TextMeshProUGUI BotonContinuarPausa;
    public TextMeshProUGUI BotonReiniciarCanvas;

    // Start is called before the first frame update
    void Start()
    {
        empezar();
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void empezar()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run picks English over the
        // field's default of 1.
        idioma = PlayerPrefs.GetInt("Idioma");
        textoIngles = new string[9];
        textoSpanish = new string[9];
        textos = new string[9];
        
        CargarDiccionarioIdiomaSpanish();
        CargarDiccionarioIdiomaIngles();

        // Both tables are already filled above, so reloading one here only rewrites the same
        // strings.
        if (idioma == 0)
        {
            CargarDiccionarioIdiomaIngles();
            IdiomaIngles();

        }
        else if (idioma == 1)
        {
            CargarDiccionarioIdiomaSpanish();
            IdiomaSpanish();
        }

    }
    public void CargarDiccionarioIdiomaSpanish()
    {
        textoSpanish[0] = "PUNTOS";
        textoSpanish[1] = "P.MÁXIMA";
        textoSpanish[2] = "VIDAS";
        textoSpanish[3] = "CUBOS";
        textoSpanish[4] = "FIN DE LA PARTIDA";
        textoSpanish[5] = "PUNTUACIÓN OBTENIDA";
        textoSpanish[6] = "REINICIAR";
        textoSpanish[7] = "CONTINUAR";
        textoSpanish[8] = "PAUSADO";
    }

    public void CargarDiccionarioIdiomaIngles()
    {
        textoIngles[0] = "POINTS";
        textoIngles[1] = "RECORD";
        textoIngles[2] = "LIFES";
        textoIngles[3] = "BRICKS";
        textoIngles[4] = "GAME OVER";
        textoIngles[5] = "SCORE";
        textoIngles[6] = "RESTART";
        textoIngles[7] = "CONTINUE";
        textoIngles[8] = "PAUSED";
    }
    public void IdiomaSpanish()
    {
        // The copy goes by index, so each table must keep the same nine slots as textos; slots 6
        // to 8 also feed the labels.
        for(int i =0;i<textos.Length;i++)
        {
            textos[i] = textoSpanish[i];
        }
        BotonReiniciarCanvas.text = textoSpanish[6];
        BotonContinuarPausa.text = textoSpanish[7];
        pausadoTexto.text = textoSpanish[8];
    }
    public void IdiomaIngles()
    {
        for (int i = 0; i < textos.Length; i++)
        {
            textos[i] = textoIngles[i];
        }
        BotonReiniciarCanvas.text = textoIngles[6];
        BotonContinuarPausa.text = textoIngles[7];
        pausadoTexto.text = textoIngles[8];

    }
}
