/*
 * Draws the on-screen labels for lives, score, remaining cubes and best score, and opens the pause
 * and end-of-game panels. Awake subscribes to the cube-destroyed, level-loaded and life-lost
 * events, and OnDisable removes those handlers again. The score is a static counter that Start
 * resets to zero and each destroyed cube raises by 10. Update redraws every label each frame and,
 * while the end panel is visible, copies a higher score into the stored maximum.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UIControlador : MonoBehaviour
{
    private static UIControlador _instance;
    public TMPro.TextMeshProUGUI vidasTexto;
    public TMPro.TextMeshProUGUI puntosTexto;
    /// <summary>
    /// Static, so the total is shared and outlives a scene reload until Start zeroes it again.
    /// </summary>
    public static int puntos;
    public TMPro.TextMeshProUGUI cubosTexto;
    public UnityEngine.UI.Text recordpuntos;
    public TMPro.TextMeshProUGUI textoFinalVictoriaDerrota;
    public GameObject panelFinal;
    public TMPro.TextMeshProUGUI finalPunTexto;
    public TMPro.TextMeshProUGUI finalPunRecordTexto;
    public GameObject botonMenuPrincipal;
    public GameObject botonReiniciar;
    public GameObject botonContinuar;
    public GameObject panelPausa;
    public static UIControlador Instance { get { return _instance; } }

    void Awake()
    {
        // Si ya existe una instancia, destruir el objeto duplicado
        if (_instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            // Establecer esta instancia como la única
            _instance = this;
        }
        // These subscriptions run even when this object is a duplicate being destroyed, and
        // OnDisable detaches them when it goes.
        CuboControlador.OnCuboDestruccion += OnCuboDestruccion;
        CubosSprites.OnNivelCargado += OnNivelCargado;
        JuegoControlador.OnVidaPerdida += OnVidaPerdida;

    }

    // Start is called before the first frame update
    void Start()
    {
       // At start the lives label shows vidasDisponibles, while later redraws show vidas.
       OnVidaPerdida(JuegoControlador.Instance.vidasDisponibles);
       UIControlador.puntos = 0;
       recordpuntos.text = $"{IdiomasJuego.Instance.textos[1]}: {JuegoControlador.Instance.GetMaxScore()}";
    }

    // Update is called once per frame
    void Update()
    {
        // While the end panel is shown, a score above the stored record replaces it, e.g. puntos
        // 150 against a record of 120 stores 150, after which the check fails until the score
        // grows again.
        if(panelFinal.active == true  && UIControlador.puntos > JuegoControlador.Instance.GetMaxScore())
        {
            JuegoControlador.Instance.SetMaxScore(UIControlador.puntos);
        }
        
        // Calling the level-loaded handler every frame keeps every label current even between
        // events.
        OnNivelCargado();
    }

    void OnNivelCargado()
    {
        ActualizarCubosRestantesTexto();
        // Passing 0 redraws the score label without changing the total.
        ActualizarPuntosTexto(0);
        OnVidaPerdida(JuegoControlador.Instance.vidas);
        recordpuntos.text = $"{IdiomasJuego.Instance.textos[1]}: {JuegoControlador.Instance.GetMaxScore()}";
    }

    void OnCuboDestruccion(CuboControlador obj)
    {
        ActualizarCubosRestantesTexto();
        const int incremento= 10;
        ActualizarPuntosTexto(incremento);
    }

   

    void ActualizarPuntosTexto(int incremento)
    {
        // The compound assignment inside the interpolation adds the increment to the static total
        // and prints the new total, e.g. 30 plus 10 stores and shows 40.
        puntosTexto.text = $"{IdiomasJuego.Instance.textos[0]}: {UIControlador.puntos+=incremento}";
    }
    /// <summary>
    /// Public and also attached to the life-lost event, it only displays the count it is given.
    /// </summary>
    public void OnVidaPerdida(int vidasRestantes)
    {
        vidasTexto.text = $"{IdiomasJuego.Instance.textos[2]}: {vidasRestantes}";
    }

    void ActualizarCubosRestantesTexto()
    {
        // Prints the remaining cube count over the level's starting count on a second line, e.g.
        // 12 / 40.
        cubosTexto.text = $"{IdiomasJuego.Instance.textos[3]}:{System.Environment.NewLine}{CubosSprites.Instance.cubosRestantes.Count} / {CubosSprites.Instance.contadorInicialCubos}";
    }

    void OnDisable()
    {
        CuboControlador.OnCuboDestruccion -=  OnCuboDestruccion;
        CubosSprites.OnNivelCargado -= OnNivelCargado;
        JuegoControlador.OnVidaPerdida -= OnVidaPerdida;
    }

    public void ActivarpanelPausa()
    {
        panelPausa.SetActive(true);
    }
    /// <summary>
    /// The defeat panel offers restart and main menu but hides the continue button.
    /// </summary>
    public void ActivarpanelMuerte()
    {
        SonidosControlador.Instance.ReproducirSonidoGameOver();
        textoFinalVictoriaDerrota.text = $"{IdiomasJuego.Instance.textos[4]}";
        finalPunTexto.text = $"{IdiomasJuego.Instance.textos[5]}:   {UIControlador.puntos}";
        finalPunRecordTexto.text = $"{IdiomasJuego.Instance.textos[1]}:   {JuegoControlador.Instance.GetMaxScore()}";
        panelFinal.SetActive(true);
        botonReiniciar.SetActive(true);
        botonContinuar.SetActive(false);
        botonMenuPrincipal.SetActive(true);
        
    }

    public void ActivarpanelVictoria()
    {
        SonidosControlador.Instance.ReproducirSonidoVictoria();
        // The title is chosen by language index 0 or 1; any other value leaves the previous text
        // in place.
        if (IdiomasJuego.Instance.idioma == 0)
        { 
            textoFinalVictoriaDerrota.text = "¡ CONGRATULATIONS !";
        }
        if (IdiomasJuego.Instance.idioma == 1)
        {
            textoFinalVictoriaDerrota.text = "¡ ENHORABUENA !";
        }
        finalPunTexto.text = $"{IdiomasJuego.Instance.textos[5]}:   {UIControlador.puntos}";
        finalPunRecordTexto.text = $"{IdiomasJuego.Instance.textos[1]}:    {JuegoControlador.Instance.GetMaxScore()}";
        panelFinal.SetActive(true);
        botonReiniciar.SetActive(true);
        botonMenuPrincipal.SetActive(true);
        botonContinuar.SetActive(false);
        
    }


    
}
