using UnityEngine;
using UnityEngine.UI;

public partial class WordsContainer : MonoBehaviour
{
    public static Palabras tablero9;
    public static Palabras tablero12;

    public static int tablero9Max;      // tamaño del dictionario del tamaño 9
    public static int tablero12Max;     // tamaño del dictionario del tamaño 12

    public static int tablero9Current;  // ultima posicion del usuario en el dictionary del tamaño 9
    public static int tablero12Current; // ultima posicion del usuario en el dictionary del tamaño 12

	// Use this for initialization
	void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
	}


    public static Palabras GetTablero9()
    {
        return tablero9;
    }


    public static void LoadWords()
    {
        tablero9 = null;
        tablero12 = null;

        if (tablero9 == null)
        {
            tablero9 = new Palabras();
            Add9();            
        }

        if (tablero12 == null)
        {
            tablero12 = new Palabras();
            Add12();
        }
    }    
}
