/*
 * Keeps one shared instance that other scripts reach through Instance to play the game's sound
 * effects on a single AudioSource attached to the same object. Each play method swaps the clip and
 * calls Play, so a new effect stops whichever one was sounding. The AudioSource is looked up in
 * Start, so the play methods depend on Start having run first.
 */
using UnityEngine;

public class SonidosControlador : MonoBehaviour
{
    // Instancia estática para el patrón Singleton
    private static SonidosControlador _instance;
    private AudioSource reproductor;
    /// <summary>
    /// Returns null until the first object's Awake has run.
    /// </summary>
    public static SonidosControlador Instance { get { return _instance; } }

    //Sonidos del juego
    public AudioClip sonidoExplosionCubo;
    public AudioClip sonidoBolaGolpe;
    public AudioClip sonidoMuerteBola;
    public AudioClip sonidoSiguienteNivel;
    public AudioClip sonidoGolpeoCubo;
    public AudioClip sonidoGameOver;
    public AudioClip sonidoVictoria;
   

    void Awake()
    {
        // Si ya existe una instancia, destruir el objeto duplicado
        if (_instance != null)
        {
            // The first object to wake stays as the instance; any later copy removes its whole
            // GameObject.
            Destroy(this.gameObject);
        }
        else
        {
            // Establecer esta instancia como la única
            _instance = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        reproductor = GetComponent<AudioSource>();
    }

    public void ReproducirSonidoExplosionCubo()
    {
        // Assigning a new clip and replaying restarts the source from the beginning of that clip.
        reproductor.clip = sonidoExplosionCubo;
        reproductor.Play();
    }
    public void ReproducirSonidoGolpeoBola()
    {
        reproductor.clip = sonidoBolaGolpe;
        reproductor.Play();
    }
    public void ReproducirSonidoMuerteBola()
    {
        reproductor.clip = sonidoMuerteBola;
        reproductor.Play();
    }
    public void ReproducirSonidoSiguienteNivel()
    {
        reproductor.clip = sonidoSiguienteNivel;
        reproductor.Play();
    }
    public void ReproducirSonidoGolpeoCubo()
    {
        reproductor.clip = sonidoGolpeoCubo;
        reproductor.Play();
    }
    public void ReproducirSonidoGameOver()
    {
        reproductor.clip = sonidoGameOver;
        reproductor.Play();
    }
    public void ReproducirSonidoVictoria()
    {
        reproductor.clip = sonidoVictoria;
        reproductor.Play();
    }
}
