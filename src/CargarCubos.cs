using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Menu wall built from the "menu" text resource. Every positive value spawns the same prefab.
/// </summary>
public class CargarCubos : MonoBehaviour
{
    public int contadorInicialCubos { get; set; }
    public List<CuboControlador> cubosRestantes { get; set; }
    public List<int[,]> niveles { get; set; }

    public Sprite[] sprites;
    GameObject contenidorCubos;//==GameObject
    public int nivelActual;
    /// <summary>
    /// The grid is smaller than in CubosSprites: at most 17 rows of 12 values.
    /// </summary>
    int maxFilas = 17;
    int maxColum = 12;
    public CuboControlador cuboPrefab;
    public Color[] ColoresBloque;

    float posicionInicialCuboX=-2.15f; //valor de la posicion en x de los demas cubos
    float posicionInicialCuboY = 3.325f; //variable que nos ayuda a generar los cubos en el eje Y 
    //valor de la posicion en y de los demas cubos

    float shifAmount = 0.4f; //cada cuanto se deben posicionar los cubos

    // Start is called before the first frame update
    void Start()
    {
        contenidorCubos = new GameObject("contenidorCubos");
     
        niveles = CargarNiveles();

        cubosRestantes = new List<CuboControlador>();

        GenerarCubos();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void GenerarCubos()
    {
        cubosRestantes = new List<CuboControlador>();
        // Only nivelActual is built, and nothing here advances it.
        int[,] matrizCubos = niveles[nivelActual];
        float posXcubo = posicionInicialCuboX;
        float posYcubo = posicionInicialCuboY;
        float orderLayer = 0;
        //Recorre filas y columnas de la pared de cubos
        for (int fila = 0; fila < maxFilas; fila++)
        {
            for (int col = 0; col < maxColum; col++)
            {
                if (matrizCubos[fila, col] > 0)
                {

                    CuboControlador bloque = Instantiate(cuboPrefab, new Vector3(posXcubo,posYcubo , 0f- orderLayer), Quaternion.identity);
                    cubosRestantes.Add(bloque);
                    orderLayer += 0.0001f;
                }
                // Columns step only 0.4 here, so column 11 sits at -2.15 + 11 * 0.4 = 2.25.
                posXcubo += shifAmount ; //en el eje x suma el valor de shifAmount
                if ((col + 1) == maxColum) {
                    posXcubo = posicionInicialCuboX; //se reinicia el valor de x al cambiar de fila
                    
                }
                
            }

            posYcubo -= shifAmount;
        }
        // Counts every spawned block, since all positive values are kept.
        contadorInicialCubos = cubosRestantes.Count;

    }

    //Carga de niveles 
    List<int[,]> CargarNiveles()
    {
        //formato de nivel 1 =pared de cubos , 0=sin cubos
        TextAsset niveles = Resources.Load("menu") as TextAsset;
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
            // A line containing "--" closes a level. Without a closing line the final matrix is
            // never added.
            if (lineActual.IndexOf("--") == -1) //linea actual no es saltoo de linea 
            {
                string[] numerosSeparados = lineActual.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int numCol = 0; numCol < numerosSeparados.Length; numCol++)
                {
                    // int.Parse throws on a cell that is not a number. More than 12 values or 17
                    // rows goes past the array.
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
