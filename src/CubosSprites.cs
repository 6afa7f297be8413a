using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds block walls from the "niveles" text resource and tracks the breakable blocks still
/// standing.
/// </summary>
public class CubosSprites : MonoBehaviour
{
    private static CubosSprites _instance;
    public static CubosSprites Instance { get { return _instance; } }

    public static event System.Action OnNivelCargado;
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

    public Sprite[] sprites;
    public Sprite[] sprites2golpes;
    public Sprite[] sprites3golpes;
    public int contadorInicialCubos { get; set; }
    /// <summary>
    /// Only breakable blocks (types 1 to 3) go here. The level is cleared when this list is empty.
    /// Fixed blocks are kept in cubosFijos.
    /// </summary>
    public List<CuboControlador> cubosRestantes { get; set; }
    public List<CuboControlador> cubosFijos { get; set; }
    public List<int[,]> niveles { get; set; }

    GameObject contenidorCubos;//==GameObject
    public int nivelActual;
    int maxFilas = 25;
    int maxColum = 13;

    public CuboControlador cuboPrefab;
    public CuboControlador cuboFijoPrefab;

    float posicionInicialCuboX = -6.64f; //valor de la posicion en x de los demas cubos
    float posicionInicialCuboY = 3.325f; //variable que nos ayuda a generar los cubos en el eje Y 
    //valor de la posicion en y de los demas cubos

    float shifAmount = 0.4f; //cada cuanto se deben posicionar los cubos

    // Start is called before the first frame update
    void Start()
    {
        contenidorCubos = new GameObject("contenidorCubos");

        niveles = CargarNiveles();

        cubosRestantes = new List<CuboControlador>();
        cubosFijos = new List<CuboControlador>();

        GenerarCubos();
    }

    /// <summary>
    /// Used both to advance and to rebuild the current level after the last ball is lost. Old
    /// blocks of both kinds are destroyed first.
    /// </summary>
    public void CargarNivel(int nivel)
    {
        nivelActual = nivel;
        LimpiarCubosRestantes();
        LimpiarCubosFijos();


        GenerarCubos();
    }

    private void LimpiarCubosRestantes()
    {
        List<CuboControlador> removercubos = cubosRestantes.ToList();
        foreach (var item in removercubos)
        {
            Destroy(item.gameObject);
        }
    }
    private void LimpiarCubosFijos()
    {
        List<CuboControlador> removercubos = cubosFijos.ToList();
        foreach (var item in removercubos)
        {
            Destroy(item.gameObject);
        }
    }

    public void CargarSiguienteNivel()
    {
        nivelActual++;
        // Going past the last level shows victory instead of loading, and nivelActual stays out of
        // range.
        if (nivelActual >= niveles.Count)
        {
            JuegoControlador.Instance.MostrarPanelVictoria();
            //Cargar pantalla de victoria
            return;
        }
        //Cargamos el siguiente nivel
        CargarNivel(nivelActual);
    }

    void GenerarCubos()
    {
        cubosRestantes = new List<CuboControlador>();
        cubosFijos = new List<CuboControlador>();
        // nivelActual must index a level that was parsed.
        int[,] matrizCubos = niveles[nivelActual];
        float posXcubo = posicionInicialCuboX;
        float posYcubo = posicionInicialCuboY;
        float orderLayer = 0;
        //Recorre filas y columnas de la pared de cubos
        for (int fila = 0; fila < maxFilas; fila++)
        {
            for (int col = 0; col < maxColum; col++)
            {
                var tipoCubo = matrizCubos[fila, col];
                // Values 1 to 3 need that many hits and use sprite value minus 1. Value 4 is a
                // fixed block. Any other value leaves the cell empty.
                if (tipoCubo > 0 && tipoCubo < 4)
                {

                    CuboControlador bloque = Instantiate(cuboPrefab, new Vector3(posXcubo, posYcubo, 0f - orderLayer), Quaternion.identity);
                    bloque.GetComponent<SpriteRenderer>().sprite = sprites[tipoCubo - 1];
                    bloque.golpes = tipoCubo;
                    cubosRestantes.Add(bloque);
                    // Each breakable block sits 0.0001 closer in z, so blocks that overlap never
                    // share a depth.
                    orderLayer += 0.0001f;
                }
                if (tipoCubo == 4)
                {
                    CuboControlador bloque = Instantiate(cuboFijoPrefab, new Vector3(posXcubo, posYcubo, 0f - orderLayer), Quaternion.identity);
                    bloque.golpes = 4;
                    cubosFijos.Add(bloque);
                }
                // Column pitch is 0.4 + 0.8 = 1.2, so column 12 sits at -6.64 + 12 * 1.2 = 7.76.
                posXcubo += shifAmount + 0.8f; //en el eje x suma el valor de shifAmount mas el ancho del cubo
                if ((col + 1) == maxColum)
                {
                    posXcubo = posicionInicialCuboX; //se reinicia el valor de x al cambiar de fila
                }
            }
            // Rows step down 0.4, so row 24 sits at 3.325 - 24 * 0.4 = -6.275.
            posYcubo -= shifAmount;
        }
        // Counted after the build. Fixed blocks are not included.
        contadorInicialCubos = cubosRestantes.Count;

        // Raised only after both lists are filled, so listeners see the new wall.
        OnNivelCargado?.Invoke();
    }

    //Carga de niveles 
    List<int[,]> CargarNiveles()
    {
        //formato de nivel 1 =pared de cubos , 0=sin cubos
        TextAsset niveles = Resources.Load("niveles") as TextAsset;
        string nivelesTexto = niveles.text; // leemos el texto
        // Lines must end with the running platform's newline. Blank lines are dropped.
        string[] lineas = nivelesTexto.Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
        //Dividir los numeros por linea 
        List<int[,]> nivelesConvertidos = new List<int[,]>();
        // Creamos matriz 
        int[,] matrizNiveles = new int[maxFilas, maxColum];
        int contadorFila = 0;
        for (int i = 0; i < lineas.Length; i++) //recorremos cada linea 
        {
            string lineActual = lineas[i]; //Linea actual
            // A line containing "--" closes the current level. A level is stored only when such a
            // line follows it, so the last level needs one too.
            if (lineActual.IndexOf("--") == -1) //linea actual no es saltoo de linea 
            {
                string[] numerosSeparados = lineActual.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int numCol = 0; numCol < numerosSeparados.Length; numCol++)
                {
                    // int.Parse throws on a cell that is not a number. More than 13 values in a
                    // row, or 25 rows in a level, goes past the array.
                    int numAct = int.Parse(numerosSeparados[numCol]);
                    matrizNiveles[contadorFila, numCol] = numAct;
                }
                contadorFila++;
            }
            else //se llega a la nueva linea 
            {
                contadorFila = 0;
                nivelesConvertidos.Add(matrizNiveles);
                matrizNiveles = new int[maxFilas, maxColum];
            }
        }
        return nivelesConvertidos;
    }
}
