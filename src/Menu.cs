using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Windowed 960x640, the same size JuegoControlador sets in the game scene.
        Screen.SetResolution(960, 640, false);
    }

    public void Comenzar()
    {
        SceneManager.LoadScene(1);
    }
    
    public void Salir()
    {
        Application.Quit();
    }
}
