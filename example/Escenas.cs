using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the two scenes in code, with every field that the scripts read, in an
/// order where each Start finds what it reads. Art and sound are blank named placeholders.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// Objects that are shown or hidden as a whole: panels, loading screen, buttons.
    /// </summary>
    public static readonly List<GameObject> paneles = new List<GameObject>();

    public static void Registrar()
    {
        Engine.scenes[0] = EscenaMenu;
        Engine.scenes[1] = EscenaJuego;
    }

    static void EscenaMenu()
    {
        // Each build starts the list empty, so only this scene's panels are listed. Otherwise a
        // reload would list PanelPausa twice, and a lookup by name with Single would throw.
        paneles.Clear();
        Crear<Menu>("Menu");
        Crear<MultiLenguage>("MultiLenguage").texMeshTextos = new[] { Etiqueta("Comenzar"), Etiqueta("Salir"), Etiqueta("Creditos") };
        Crear<CargarCubos>("CargarCubos").cuboPrefab = Prefab<CuboControlador>("CuboMenu", "CuboGravedad");
        // The ParedMuerte tag is what "touch ... ParedMuerte" finds.
        Crear<MenuParedMuerte>("MenuParedMuerte", "ParedMuerte").gameObject.AddComponent<Collider2D>();
        var carga = Crear<CargaDeNivel>("CargaDeNivel");
        carga.loadingScreen = Panel("PantallaDeCarga");
        carga.slider = Crear<Slider>("Slider");
    }

    static void EscenaJuego()
    {
        paneles.Clear();
        Crear<Camera>("MainCamera");
        var idiomas = Crear<IdiomasJuego>("IdiomasJuego");
        idiomas.pausadoTexto = Etiqueta("PausadoTexto");
        idiomas.BotonContinuarPausa = Etiqueta("BotonContinuarPausa");
        idiomas.BotonReiniciarCanvas = Etiqueta("BotonReiniciarCanvas");

        // One object serves both controllers, so showing or hiding it through either one is seen
        // by the other.
        var panelPausa = Panel("PanelPausa");
        Crear<JuegoControlador>("JuegoControlador").panelPausa = panelPausa;

        var sonidos = Crear<SonidosControlador>("SonidosControlador", "SonidosControlador");
        sonidos.gameObject.AddComponent<AudioSource>();
        sonidos.sonidoExplosionCubo = new AudioClip { name = "explosionCubo" };
        sonidos.sonidoBolaGolpe = new AudioClip { name = "bolaGolpe" };
        sonidos.sonidoMuerteBola = new AudioClip { name = "muerteBola" };
        sonidos.sonidoSiguienteNivel = new AudioClip { name = "siguienteNivel" };
        sonidos.sonidoGolpeoCubo = new AudioClip { name = "golpeoCubo" };
        sonidos.sonidoGameOver = new AudioClip { name = "gameOver" };
        sonidos.sonidoVictoria = new AudioClip { name = "victoria" };

        var ui = Crear<UIControlador>("UIControlador");
        ui.vidasTexto = Etiqueta("VidasTexto");
        ui.puntosTexto = Etiqueta("PuntosTexto");
        ui.cubosTexto = Etiqueta("CubosTexto");
        // This is a Text, not a TextMeshProUGUI; whatever reads it must fall back to Text.
        ui.recordpuntos = Crear<Text>("RecordPuntos");
        ui.panelFinal = Panel("PanelFinal");
        ui.textoFinalVictoriaDerrota = Etiqueta("TextoFinal");
        ui.finalPunTexto = Etiqueta("FinalPuntos");
        ui.finalPunRecordTexto = Etiqueta("FinalRecord");
        ui.botonContinuar = Panel("BotonContinuar");
        ui.botonReiniciar = Panel("BotonReiniciar");
        ui.botonMenuPrincipal = Panel("BotonMenuPrincipal");
        ui.panelPausa = panelPausa;

        var cubos = Crear<CubosSprites>("CubosSprites");
        cubos.sprites = new[] { new Sprite { name = "cubo1" }, new Sprite { name = "cubo2" }, new Sprite { name = "cubo3" } };
        cubos.sprites2golpes = new[] { new Sprite { name = "cubo2roto" } };
        cubos.sprites3golpes = new[] { new Sprite { name = "cubo3roto2" }, new Sprite { name = "cubo3roto1" } };
        cubos.cuboPrefab = Prefab<CuboControlador>("Cubo", "Cubo");
        // Tagged Cubo like the breakable block, so fixed blocks also appear in the block list and
        // in the hit counts.
        cubos.cuboFijoPrefab = Prefab<CuboControlador>("CuboFijo", "Cubo");

        var barra = Crear<BarraControlador>("Barra", "Barra");
        barra.gameObject.AddComponent<Collider2D>();
        barra.transform.position = new Vector3(0f, -4.5f, 0f);

        var bolas = Crear<BolasControlador>("BolasControlador");
        bolas.bolaPrefab = Prefab<BolaController>("Bola", "Bola");
        // Every Bola-tagged object must carry a Rigidbody2D, because the screen dump and the tests
        // read its velocity.
        bolas.bolaPrefab.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;

        var objetos = Crear<ObjetosControlador>("ObjetosControlador");
        // The last argument gives the pickups trigger colliders.
        objetos.objetosPositivos = new List<Objeto> { Prefab<MultiBolasEfecto>("MultiBolasEfecto", "Objeto", true), Prefab<Extender>("Extender", "Objeto", true) };
        objetos.objetosNegativos = new List<Objeto> { Prefab<PerderVida>("PerderVida", "Objeto", true), Prefab<AumentarVelocidad>("AumentarVelocidad", "Objeto", true) };
        objetos.probabilidadPositivos = 30;
        objetos.probabilidaNegativos = 50;

        // The game scene's death wall is a trigger, unlike the menu's.
        Crear<MuertePared>("MuertePared", "ParedMuerte").gameObject.AddComponent<Collider2D>().isTrigger = true;
    }

    static T Crear<T>(string nombre, string tag = "Untagged") where T : Component, new()
    {
        // An omitted tag stays "Untagged", which no tag lookup here uses.
        return new GameObject(nombre) { tag = tag }.AddComponent<T>();
    }

    static TextMeshProUGUI Etiqueta(string nombre) => Crear<TextMeshProUGUI>(nombre);

    static GameObject Panel(string nombre)
    {
        var panel = new GameObject(nombre);
        // Panels start hidden; the scripts decide when they show.
        panel.SetActive(false);
        paneles.Add(panel);
        return panel;
    }

    /// <summary>
    /// A template outside the scene, with a sprite and a collider, for Instantiate.
    /// </summary>
    static T Prefab<T>(string nombre, string tag, bool trigger = false) where T : Component, new()
    {
        // Made through Engine.Prefab rather than new GameObject, so the template stays outside the
        // scene.
        var prefab = Engine.Prefab(nombre);
        prefab.tag = tag;
        prefab.AddComponent<SpriteRenderer>();
        prefab.AddComponent<Collider2D>().isTrigger = trigger;
        return prefab.AddComponent<T>();
    }
}
