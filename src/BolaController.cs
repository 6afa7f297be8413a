/*
 * Ball that announces its death to listeners, then destroys its GameObject one second later.
 */
using UnityEngine;
public class BolaController : MonoBehaviour
{
    public static event System.Action<BolaController> OnMuerteBola;

    public void muerte()
    {
        OnMuerteBola?.Invoke(this);
        Destroy(this.gameObject, 1);
    }
}
