using UnityEngine;
using TMPro;

public class WordScript : MonoBehaviour {
    public GameObject text;
    public Vector2[] positions;
    public bool encontrado;

    // Use this for initialization
    void Start () {
        encontrado = false;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
