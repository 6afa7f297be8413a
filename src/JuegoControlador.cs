/*
 * Singleton game-flow controller: it tracks lives and whether the ball is launched, listens for
 * ball deaths and brick destructions, and drives pause, game over, victory, restart and menu
 * scenes. A ball death costs a life only once BolasControlador's list is empty; then the balls and
 * the current level are rebuilt. When CubosSprites has no remaining bricks, the balls reset and
 * the next level loads. The best score is stored in PlayerPrefs under MaximaPuntuacion.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using UnityEngine.SceneManagement;
using System.Linq;

public class JuegoControlador : MonoBehaviour
{
    private static JuegoControlador _instance;
    public static JuegoControlador Instance { get { return _instance; } }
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

    public bool IsGameStarted { get; set; }

    public int vidas;
    public int vidasDisponibles = 3;

    public GameObject panelVictoria;
    public GameObject panelPausa;

    public static event Action<int> OnVidaPerdida;

    // Start is called before the first frame update
    void Start()
    {
        Screen.SetResolution(960,640,false);
        vidas = vidasDisponibles;
        // These events are static and outlive this object, so OnDisable unsubscribes both
        // handlers.
        BolaController.OnMuerteBola += OnMuerteBola;
        CuboControlador.OnCuboDestruccion += OnCuboDestruccion;
    }

    // Update is called once per frame
    void Update()
    {
        // Escape freezes time and shows the pause panel; any left click, including one made while
        // paused, restores normal time.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 0;
            panelPausa.SetActive(true);
        }
        if (Input.GetMouseButtonDown(0))
        {
            Time.timeScale = 1;
        }
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == true)
        {
            UIControlador.Instance.ActivarpanelMuerte();
            Time.timeScale = 0;
        }
        
    }
    private void OnCuboDestruccion(CuboControlador obj)
    {
            if (CubosSprites.Instance.cubosRestantes.Count <= 0)
            {
                SonidosControlador.Instance.ReproducirSonidoSiguienteNivel();
                BolasControlador.Instance.ResetearBolas();
                Instance.IsGameStarted = false;
                CubosSprites.Instance.CargarSiguienteNivel();
            }    
    }
    public void PerderVida()
    {
        vidas--;
        OnVidaPerdida?.Invoke(vidas);
        // Unlike OnMuerteBola, this raises OnVidaPerdida even when the last life is lost.
        if(vidas<1)
        {
            //Game Over
            UIControlador.Instance.ActivarpanelMuerte();
            Time.timeScale = 0;
        }

    }
    private void OnMuerteBola(BolaController obj)
    {
        // MuertePared removes the ball from the list before muerte raises this event, so a Count
        // of 0 means the last ball just fell.
        if (BolasControlador.Instance.bolas.Count <= 0)
        {
            vidas--;
            if (vidas < 1)
            {
                //Game Over
                UIControlador.Instance.ActivarpanelMuerte();
                Time.timeScale = 0;
                return;
            }
            OnVidaPerdida?.Invoke(vidas);
            BolasControlador.Instance.ResetearBolas();
            IsGameStarted = false;
            // Reloading the same level index destroys and regenerates every brick.
            CubosSprites.Instance.CargarNivel(CubosSprites.Instance.nivelActual);
        }
    }
    public void MostrarPanelVictoria()
    {
        UIControlador.Instance.ActivarpanelVictoria();
    }
    public void ReiniciarJuego()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(1);
    }
    public void ContinuarJuego()
    {
        Time.timeScale = 1;
        panelPausa.SetActive(false);
    }
    public void VolverMenu()
    {
        SceneManager.LoadScene(0);
    }
    private void OnDisable()
    {
        BolaController.OnMuerteBola -= OnMuerteBola;
        CuboControlador.OnCuboDestruccion -= OnCuboDestruccion;
    }
    public int GetMaxScore()
    {
        return PlayerPrefs.GetInt("MaximaPuntuacion", 0);
    }
    public void SetMaxScore(int puntuacion)
    {
        PlayerPrefs.SetInt("MaximaPuntuacion", puntuacion);
    }
}
