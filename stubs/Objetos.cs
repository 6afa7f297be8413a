// Stand-in for the Unity engine: objects, components and the types that the game's scripts call.
// Only the members that src/, the paddle and the start use; no physics, no renderer, no audio.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // as in Unity, == looks at whether the object is destroyed
    public class Object
    {
        public string name;
        internal virtual bool destruido { get; set; }

        /// <summary>
        /// A destroyed object equals null, so the singletons' Awake sees a fresh scene.
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNulo = a is null || a.destruido, bNulo = b is null || b.destruido;
            return aNulo || bNulo ? aNulo && bNulo : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Clones the original's GameObject with every component and its field values; references
        /// to the original's own parts point to the clone's. Awake runs at the new position.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var origen = (Component)(Object)original;
            var modelo = origen.gameObject;
            var copia = new GameObject(modelo.name + "(Clone)") { tag = modelo.tag };
            var mapa = new Dictionary<object, object>(ReferenceEqualityComparer.Instance) { [modelo] = copia, [modelo.transform] = copia.transform };
            foreach (var c in modelo.components.Skip(1))
            {
                var nuevo = (Component)Activator.CreateInstance(c.GetType());
                copia.components.Add(nuevo);
                mapa[c] = nuevo;
            }
            foreach (var c in modelo.components)
            {
                for (var tipo = c.GetType(); tipo != typeof(Object); tipo = tipo.BaseType)
                {
                    foreach (var campo in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var valor = campo.GetValue(c);
                        campo.SetValue(mapa[c], valor != null && mapa.TryGetValue(valor, out var propio) ? propio : valor);
                    }
                }
            }
            copia.transform.position = position;
            foreach (var script in copia.components.OfType<MonoBehaviour>())
            {
                Engine.Call(script, "Awake");
            }
            return (T)mapa[origen];
        }

        /// <summary>
        /// Takes effect at the end of the frame, or at the end of the first frame t seconds of game
        /// time later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.destrucciones.Add(((GameObject)obj, Engine.reloj + t));
        }
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool active => activeSelf;

        public GameObject(string name) : this(name, true) { }

        /// <summary>
        /// A prefab template is not in the scene: its scripts never run.
        /// </summary>
        internal GameObject(string name, bool enEscena)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (enEscena)
            {
                Engine.objects.Add(this);
            }
        }

        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var componente = new T { gameObject = this };
            components.Add(componente);
            if (Engine.objects.Contains(this))
            {
                Engine.Call(componente, "Awake");
            }
            return componente;
        }

        /// <summary>
        /// Calls the method, private too, on each script of the object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Call(script, methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool destruido => gameObject.destruido;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool iniciado;
        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null);

        /// <summary>
        /// Orthographic: the screen spans twice orthographicSize in height around the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float alto = 2 * orthographicSize, ancho = alto * Screen.width / Screen.height;
            return new Vector3(transform.position.x + (position.x / Screen.width - 0.5f) * ancho,
                transform.position.y + (position.y / Screen.height - 0.5f) * alto, position.z);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public Vector2 velocity;

        /// <summary>
        /// A force over one physics step of 0.02 seconds on a body of mass 1; a kinematic body
        /// ignores it.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic)
            {
                velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
            }
        }
    }

    public class Sprite : Object { }
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class AudioClip : Object { }
    public class AudioSource : Component
    {
        public AudioClip clip;
        public AudioClip playing { get; private set; }
        public void Play() => playing = clip;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) => segundos = seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
        internal int escena;
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public struct Color { }
}
