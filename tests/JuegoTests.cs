using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of shared/jobs.md, driven through the start's scenes and commands, then the level
/// rules. The engine's state is shared: each test starts from fresh PlayerPrefs and scene 0.
/// </summary>
public class JuegoTests
{
    /// <summary>
    /// Engine state is static and the tests run one at a time. Each test wipes the saved prefs,
    /// undoes any pause or quit the last test left, and loads scene 0 again.
    /// </summary>
    public JuegoTests()
    {
        File.Delete(PlayerPrefs.file);
        Time.timeScale = 1;
        // With quit still set, wait would run no frames.
        Engine.quit = false;
        Inicio.Arrancar();
    }

    static void Ordenes(params string[] ordenes) => Array.ForEach(ordenes, Inicio.Ejecutar);
    /// <summary>
    /// Six frames, enough for scene 1 to load and its scripts to start.
    /// </summary>
    static void Jugar() => Ordenes("button Menu Comenzar", "wait 0.1");
    static GameObject[] ConTag(string tag) => Engine.objects.Where(o => o.tag == tag).ToArray();
    static int[] Golpes() => ConTag("Cubo").Select(o => o.GetComponent<CuboControlador>().golpes).ToArray();
    static bool Mostrado(string nombre) => Escenas.paneles.Single(p => p.name == nombre).activeSelf;
    static string Sonido() => SonidosControlador.Instance.GetComponent<AudioSource>().playing?.name;
    static Rigidbody2D Bola() => ConTag("Bola").Single().GetComponent<Rigidbody2D>();
    static string Recurso(string nombre) => Path.Combine(AppContext.BaseDirectory, "Resources", nombre + ".txt");

    static string Texto(string nombre)
    {
        var objeto = Engine.objects.First(o => o.name == nombre);
        return objeto.GetComponent<TMPro.TextMeshProUGUI>()?.text ?? objeto.GetComponent<UnityEngine.UI.Text>().text;
    }

    static void Recoger(Objeto prefab)
    {
        UnityEngine.Object.Instantiate(prefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
        Ordenes("touch Objeto Barra");
    }

    [Fact]
    public void MuroDelMenuConUnCuboPorValorDeMenuTxt()
    {
        // Values are split on commas and newlines; each positive one is one falling block.
        var valores = File.ReadAllText(Recurso("menu")).Split(',', '\n');
        Assert.Equal(valores.Count(v => int.TryParse(v, out int n) && n > 0), ConTag("CuboGravedad").Length);
    }

    [Fact]
    public void IdiomaDelMenuCambiaLosTextosYSeGuarda()
    {
        Ordenes("button MultiLenguage IdiomaIngles");
        Assert.Equal(new[] { "START", "EXIT" }, new[] { Texto("Comenzar"), Texto("Salir") });
        Assert.Equal(0, PlayerPrefs.GetInt("Idioma", -1));
        Ordenes("button MultiLenguage IdiomaSpanish");
        Assert.Equal(new[] { "COMENZAR", "SALIR", "Diseñado por Norvaza S." }, new[] { Texto("Comenzar"), Texto("Salir"), Texto("Creditos") });
        Assert.Equal(1, PlayerPrefs.GetInt("Idioma"));
    }

    [Fact]
    public void SalirTerminaYComenzarAbreElJuego()
    {
        Ordenes("button Menu Salir");
        Assert.True(Engine.quit);
        Ordenes("button Menu Comenzar");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void PantallaDeCargaLlenaLaBarraYAbreLaEscena()
    {
        Ordenes("button CargaDeNivel CargarNivel 1", "wait 0.05");
        Assert.True(Mostrado("PantallaDeCarga"));
        var barra = Engine.objects.First(o => o.name == "Slider").GetComponent<UnityEngine.UI.Slider>();
        float antes = barra.value;
        Ordenes("wait 0.05");
        Assert.True(barra.value > antes);
        Ordenes("wait 0.2");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void CuboQueCaeMuereEnLaParedDelMenu()
    {
        int cubos = ConTag("CuboGravedad").Length;
        Ordenes("touch CuboGravedad ParedMuerte");
        Assert.Equal(cubos - 1, ConTag("CuboGravedad").Length);
    }

    [Fact]
    public void MuroDelNivelComoElPrimerNivelDeNivelesTxt()
    {
        Jugar();
        // Only the text before the first "--" is level one. Empty pieces, such as one from a
        // trailing newline, are dropped before parsing.
        var valores = File.ReadAllText(Recurso("niveles")).Split("--")[0].Split(',', '\n').Where(v => v.Length > 0).Select(int.Parse);
        Assert.Equal(valores.Where(v => v > 0).OrderBy(v => v), Golpes().OrderBy(v => v));
        // Only values 1 to 3 count toward the breakable total; a 4 places a block that does not
        // count.
        int rompibles = valores.Count(v => v > 0 && v < 4);
        Assert.EndsWith($"{rompibles} / {rompibles}", Texto("CubosTexto"));
    }

    [Fact]
    public void BolaSigueLaBarraHastaQueElClickLaLanza()
    {
        Jugar();
        Ordenes("mouse 600");
        var barra = BarraControlador.Instance.transform.position;
        // A mouse x of 600 puts the paddle at x 1.875.
        Assert.Equal(1.875, barra.x, 3);
        // Before launch the ball rides 0.27 above the paddle.
        Assert.Equal((barra.x, barra.y + 0.27f), (Bola().transform.position.x, Bola().transform.position.y));
        Assert.False(JuegoControlador.Instance.IsGameStarted);
        Ordenes("click", "mouse 100");
        Assert.True(JuegoControlador.Instance.IsGameStarted);
        Assert.Equal(7, Bola().velocity.y, 3);
        // Once launched, moving the mouse no longer drags the ball along.
        Assert.Equal(1.875, Bola().transform.position.x, 3);
    }

    [Fact]
    public void GolpesCambianElCuboLoRompenYSumanPuntos()
    {
        Jugar();
        var cubo = ConTag("Cubo")[0];
        Ordenes("touch Cubo Bola 1");
        Assert.Equal("cubo2roto", cubo.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("golpeoCubo", Sonido());
        Ordenes("touch Cubo Bola 1");
        // A destroyed object compares equal to null.
        Assert.True(cubo == null);
        Assert.Equal("explosionCubo", Sonido());
        Assert.Equal(10, UIControlador.puntos);
        Assert.EndsWith("1 / 2", Texto("CubosTexto"));
        Ordenes("touch Cubo Bola 2", "touch Cubo Bola 2");
        Assert.Equal(new[] { 1, 4 }, Golpes());
        Ordenes("touch Barra Bola");
        Assert.Equal("bolaGolpe", Sonido());
    }

    [Fact]
    public void LimpiarElMuroPasaDeNivelYElUltimoDaLaVictoria()
    {
        // Spanish is chosen explicitly so the final texts can be compared.
        Ordenes("button MultiLenguage IdiomaSpanish");
        Jugar();
        Ordenes("click", "touch Cubo Bola 1", "touch Cubo Bola 1", "touch Cubo Bola 1");
        Assert.Equal("siguienteNivel", Sonido());
        // Three hits clear level one. The next level starts with blocks of 3 and 1 hits, and the
        // ball back at rest.
        Assert.Equal(new[] { 3, 1 }, Golpes());
        Assert.False(JuegoControlador.Instance.IsGameStarted);
        Assert.Equal(0, Bola().velocity.y);
        Ordenes("touch Cubo Bola 1", "touch Cubo Bola 1", "touch Cubo Bola 1", "touch Cubo Bola 1");
        Assert.Equal("victoria", Sonido());
        Assert.True(Mostrado("PanelFinal"));
        Assert.Equal("¡ ENHORABUENA !", Texto("TextoFinal"));
        // Four broken blocks at 10 points each.
        Assert.Equal("PUNTUACIÓN OBTENIDA:   40", Texto("FinalPuntos"));
    }

    [Fact]
    public void PerderLaBolaCuestaUnaVidaYSinVidasAcaba()
    {
        Jugar();
        Ordenes("touch Cubo Bola 1", "touch Bola ParedMuerte");
        Assert.Equal("muerteBola", Sonido());
        Assert.Equal("LIFES: 2", Texto("VidasTexto"));
        Assert.Equal(new[] { 2, 1, 4 }, Golpes());
        Assert.Single(BolasControlador.Instance.bolas);
        Ordenes("wait 1", "touch Bola ParedMuerte", "wait 1", "touch Bola ParedMuerte");
        Assert.True(Mostrado("PanelFinal"));
        Assert.Equal("GAME OVER", Texto("TextoFinal"));
        Assert.Equal("gameOver", Sonido());
    }

    [Fact]
    public void CuboRotoSueltaObjetoSegunProbabilidades()
    {
        Jugar();
        var objetos = ObjetosControlador.Instance;
        // Both are set to 100 so the first drop is a positive one, as asserted.
        objetos.probabilidadPositivos = objetos.probabilidaNegativos = 100;
        Ordenes("touch Cubo Bola 2");
        Assert.Contains(objetos.objetosPositivos, p => p.GetType() == ConTag("Objeto").Single().GetComponent<Objeto>().GetType());
        Ordenes("touch Objeto Barra");
        Assert.Empty(ConTag("Objeto"));
        // With the positive chance at 0, the next drop must be a negative one.
        objetos.probabilidadPositivos = 0;
        Ordenes("touch Cubo Bola 1", "touch Cubo Bola 1");
        Assert.Contains(objetos.objetosNegativos, p => p.GetType() == ConTag("Objeto").Single().GetComponent<Objeto>().GetType());
        Ordenes("touch Objeto ParedMuerte");
        Assert.Empty(ConTag("Objeto"));
        // With both at 0, nothing drops.
        objetos.probabilidaNegativos = 0;
        Ordenes("touch Cubo Bola 2");
        Assert.Empty(ConTag("Objeto"));
    }

    [Fact]
    public void EfectosDeLosObjetosAlTocarLaBarra()
    {
        Jugar();
        var objetos = ObjetosControlador.Instance;
        // Index 1 of the negatives is AumentarVelocidad. The launch comes out at 10 instead of 7,
        // and after 10 seconds the initial speed is back to 350.
        Recoger(objetos.objetosNegativos[1]);
        Ordenes("click");
        Assert.Equal(10, Bola().velocity.y, 3);
        Ordenes("wait 10");
        Assert.Equal(350, BolasControlador.Instance.velocidadInicialBola);

        // MultiBolasEfecto turns one ball into three.
        Recoger(objetos.objetosPositivos[0]);
        Assert.Equal(3, ConTag("Bola").Length);

        Recoger(objetos.objetosPositivos[1]);
        Ordenes("wait 0.25");
        // A second Extender 0.25 s after the first; the width ends at 2.5.
        Recoger(objetos.objetosPositivos[1]);
        Ordenes("wait 0.3");
        Assert.Equal(2.5, BarraControlador.Instance.transform.localScale.x, 3);

        // Each PerderVida costs one life. From 3, the third ends the game and sets timeScale to 0.
        Recoger(objetos.objetosNegativos[0]);
        Assert.Equal(2, JuegoControlador.Instance.vidas);
        Recoger(objetos.objetosNegativos[0]);
        Recoger(objetos.objetosNegativos[0]);
        Assert.True(Mostrado("PanelFinal"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void PausaYPanelesDelJuego()
    {
        Jugar();
        Ordenes("esc");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Mostrado("PanelPausa"));
        Ordenes("click");
        Assert.Equal(1, Time.timeScale);
        Ordenes("button JuegoControlador ContinuarJuego");
        Assert.False(Mostrado("PanelPausa"));
        Ordenes("button UIControlador ActivarpanelPausa");
        Assert.True(Mostrado("PanelPausa"));
        // "true" reaches the method as a bool, and the pause shows the final panel.
        Ordenes("button JuegoControlador OnApplicationPause true");
        Assert.True(Mostrado("PanelFinal"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ReiniciarEmpiezaDeCeroYMenuVuelveAlMenu()
    {
        Jugar();
        var juego = JuegoControlador.Instance;
        Ordenes("touch Cubo Bola 2", "button JuegoControlador ReiniciarJuego", "wait 0.1");
        // A restart builds a new controller instead of keeping the old one.
        Assert.True(JuegoControlador.Instance != null && JuegoControlador.Instance != juego);
        Assert.Equal("POINTS: 0", Texto("PuntosTexto"));
        Ordenes("touch Cubo Bola 2");
        Assert.Equal("POINTS: 10", Texto("PuntosTexto"));
        Ordenes("button JuegoControlador VolverMenu");
        Assert.Equal(0, Engine.scene);
    }

    [Fact]
    public void IdiomaGuardadoTraduceElJuego()
    {
        // Idioma 0 is English and 1 is Spanish, as the texts asserted here show.
        PlayerPrefs.SetInt("Idioma", 0);
        Jugar();
        Assert.Equal(new[] { "POINTS: 0", "RESTART", "PAUSED" }, new[] { Texto("PuntosTexto"), Texto("BotonReiniciarCanvas"), Texto("PausadoTexto") });
        PlayerPrefs.SetInt("Idioma", 1);
        Ordenes("button JuegoControlador ReiniciarJuego", "wait 0.1");
        Assert.Equal(new[] { "PUNTOS: 0", "REINICIAR", "PAUSADO" }, new[] { Texto("PuntosTexto"), Texto("BotonReiniciarCanvas"), Texto("PausadoTexto") });
    }

    [Fact]
    public void RecordSubeConElPanelFinalYSeGuarda()
    {
        Jugar();
        Ordenes("touch Cubo Bola 2");
        // The record is saved only when the final panel opens.
        Assert.Equal(0, PlayerPrefs.GetInt("MaximaPuntuacion"));
        Ordenes("button JuegoControlador OnApplicationPause true");
        Assert.Equal(10, PlayerPrefs.GetInt("MaximaPuntuacion"));
        Ordenes("button JuegoControlador ReiniciarJuego", "wait 0.1");
        Assert.Equal("RECORD: 10", Texto("RecordPuntos"));
    }

    [Fact]
    public void NivelSinCierreNoSeGuardaYValoresAltosYFijosNoCuentan()
    {
        var original = File.ReadAllText(Recurso("niveles"));
        try
        {
            // Level one, "1,5,4", is closed by "--"; level two has no closing "--" and is dropped.
            // The 5 places no block and the 4 places one that does not count, so the hits are {1,
            // 4} and the count reads 1 / 1.
            File.WriteAllText(Recurso("niveles"), "1,5,4\n--\n2,2\n");
            Jugar();
        }
        finally
        {
            // Restored in finally because every other test reads this file. The level is already
            // loaded, so the asserts can come after.
            File.WriteAllText(Recurso("niveles"), original);
        }
        Assert.Single(CubosSprites.Instance.niveles);
        Assert.Equal(new[] { 1, 4 }, Golpes());
        Assert.EndsWith("1 / 1", Texto("CubosTexto"));
    }
}
