/*
 * Shows on every frame the highest playable level, (purchases + 1) * 50, using the count stored
 * under "comprado" + valor. Example: with valor "9x9" and 2 purchases, it shows 150.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PurchaseTest : MonoBehaviour
{
    public string valor;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        this.gameObject.GetComponent<Text>().text = "Puedes jugar hasta el nivel: " + ((PlayerPrefs.GetInt("comprado" + valor, 0) +1) * 50);
    }
}
