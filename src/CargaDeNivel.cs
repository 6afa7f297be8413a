/*
 * Loads a scene by build index in the background while showing a loading screen whose slider
 * tracks progress.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CargaDeNivel : MonoBehaviour
{
    public GameObject loadingScreen;
    public Slider slider;

    public void CargarNivel( int sceneIndex) { 

        StartCoroutine(LoadAsynchronously(sceneIndex));

        loadingScreen.SetActive(true);
    }

    System.Collections.IEnumerator LoadAsynchronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);

        while(!operation.isDone)
        {
            // Unity reports progress up to 0.9 before activation, so dividing by 0.9 fills the
            // bar; for example, 0.45 gives 0.5.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progress;
            yield return null;

        }
    }
}
