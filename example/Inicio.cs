using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: loads scene 0 as Unity does at launch, then reads one command a line, runs the frames
/// it asks for and prints what the screen shows.
/// </summary>
public static class Inicio
{
    static void Main()
    {
        // Invariant culture makes "0.05" parse and "0.##" print with a dot whatever the system
        // locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Arrancar();
        Console.Write(Pantalla());
        string linea;
        // Stops at the end of input or once a script sets Engine.quit.
        while (!Engine.quit && (linea = Console.ReadLine()) != null)
        {
            try
            {
                Ejecutar(linea);
            }
            catch (Exception e)
            {
                // A bad command, such as an unknown object or a missing argument, prints its
                // message and the loop goes on.
                Console.WriteLine($"error: {e.Message}");
            }
        }
    }

    /// <summary>
    /// The scene is built at the end of the first frame; its scripts start in the second.
    /// </summary>
    public static void Arrancar()
    {
        Escenas.Registrar();
        SceneManager.LoadScene(0);
        Engine.Frame();
        Engine.Frame();
    }

    /// <summary>
    /// Runs one command: each but wait and show is followed by one frame.
    /// </summary>
    public static void Ejecutar(string linea)
    {
        var p = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (p.FirstOrDefault())
        {
            case "click":
                Input.mouse0Down = true;
                break;
            case "esc":
                Input.escapeDown = true;
                break;
            case "mouse":
                Input.mousePosition = new Vector3(float.Parse(p[1]), 0f, 0f);
                break;
            case "wait":
                // Seconds become frames at 60 a second. The loop stops at 1 because the frame
                // after the switch makes up the last one: "wait 0.1" gives 6, so 5 here plus 1. A
                // count of 0 still runs that one frame.
                for (int i = (int)Math.Round(double.Parse(p[1]) * 60); i > 1 && !Engine.quit; i--)
                {
                    Engine.Frame();
                }
                break;
            case "button":
                var objeto = Engine.objects.FirstOrDefault(o => o.name == p[1]) ?? throw new ArgumentException($"no hay objeto {p[1]}");
                // The optional argument is tried as an int, then as a bool, else kept as a string:
                // "1" is an int and "true" a bool, and with no argument it is null.
                objeto.SendMessage(p[2], p.Length < 4 ? null : int.TryParse(p[3], out int n) ? n : bool.TryParse(p[3], out bool b) ? b : p[3]);
                break;
            case "touch":
                // The first tag is picked by 1-based position, 1 by default; the second is always
                // its first match.
                int numero = p.Length > 3 ? int.Parse(p[3]) : 1;
                Engine.Touch(ConTag(p[1], numero), ConTag(p[2], 1));
                break;
            case "show":
                Console.Write(Pantalla());
                // Neither show nor an unknown command advances a frame.
                return;
            default:
                Console.WriteLine($"orden desconocida: {linea}");
                return;
        }
        Engine.Frame();
        Console.Write(Pantalla());
    }

    static GameObject ConTag(string tag, int numero)
    {
        // Position 0, or one past the end, finds nothing and throws.
        return Engine.objects.Where(o => o.tag == tag).ElementAtOrDefault(numero - 1) ?? throw new ArgumentException($"no hay objeto {tag} {numero}");
    }

    /// <summary>
    /// What the screen shows: labels, panels, the sound playing, balls, blocks, pickups and paddle.
    /// </summary>
    public static string Pantalla()
    {
        var s = new StringBuilder($"== escena {Engine.scene}, timeScale {Time.timeScale}{Environment.NewLine}");
        foreach (var o in Engine.objects)
        {
            // Text comes from a TextMeshProUGUI, else a Text, else a Slider's value. Objects with
            // none of these, or an empty text, are left out.
            var texto = o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<Text>()?.text ?? o.GetComponent<Slider>()?.value.ToString("0.##");
            if (!string.IsNullOrEmpty(texto))
            {
                // Line breaks are flattened so each object takes one line.
                s.AppendLine($"  {o.name}: {texto.Replace(Environment.NewLine, " ")}");
            }
        }
        s.AppendLine($"  mostrado: {string.Join(", ", Escenas.paneles.Where(p => p.activeSelf).Select(p => p.name))}");
        var fuente = Engine.objects.Select(o => o.GetComponent<AudioSource>()).FirstOrDefault(a => a is not null);
        s.AppendLine($"  sonido: {fuente?.playing?.name}");
        foreach (var bola in Engine.objects.Where(o => o.tag == "Bola"))
        {
            // Throws if a Bola lacks a Rigidbody2D.
            var v = bola.GetComponent<Rigidbody2D>().velocity;
            s.AppendLine($"  bola en ({bola.transform.position.x:0.##}, {bola.transform.position.y:0.##}), velocidad ({v.x:0.##}, {v.y:0.##})");
        }
        var cubos = Engine.objects.Where(o => o.tag == "Cubo" || o.tag == "CuboGravedad").Select(o => o.GetComponent<CuboControlador>().golpes);
        s.AppendLine($"  cubos ({cubos.Count()}), golpes: {string.Join(" ", cubos)}");
        s.AppendLine($"  objetos: {string.Join(", ", Engine.objects.Where(o => o.tag == "Objeto").Select(o => o.name))}");
        // Only the game scene has a paddle.
        var barra = Engine.objects.FirstOrDefault(o => o.tag == "Barra");
        if (barra != null)
        {
            s.AppendLine($"  barra x {barra.transform.position.x:0.##}, ancho {barra.transform.localScale.x:0.##}");
        }
        return s.ToString();
    }
}
