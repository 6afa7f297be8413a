/*
 * Singleton holding the pickup prefab lists and the percent drop chances for destroyed bricks.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjetosControlador : MonoBehaviour
{
    private static ObjetosControlador _instance;
    public static ObjetosControlador Instance { get { return _instance; } }

    private void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            _instance = this;
        }

    }

    public List<Objeto> objetosPositivos;
    public List<Objeto> objetosNegativos;
    /// <summary>
    /// Both chances are tested against one roll, so a negative drop happens only when the roll
    /// exceeds probabilidadPositivos.
    /// </summary>
    [Range(0, 100)]
    public float probabilidadPositivos;
    [Range(0, 100)]
    public float probabilidaNegativos;
}
