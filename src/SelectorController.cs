/*
 * Draws a selection bar. Start gives its three parts one random colour at half alpha. Each frame,
 * Update picks a y scale from the rotation and sets the end and middle parts from cantidad.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectorController : MonoBehaviour
{
    public int cantidad;
    public GameObject inicio;
    public GameObject fin;
    public GameObject centro;
    public float scale9x9normal;
    public float scale9x9diagonal;
    void Start()
    {
        Color color = new Color(Random.Range(0.001f, 0.999f), Random.Range(0.001f, 0.999f), Random.Range(0.001f, 0.999f), 0.5f);
        inicio.GetComponent<Image>().color = color;
        fin.GetComponent<Image>().color = color;
        centro.GetComponent<Image>().color = color;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 scaleNow = this.gameObject.transform.localScale;
        // The angle is cut to an integer, then |angle - 45| mod 90 must fall between 0 and 1.
        // Example: 135 gives 90 % 90 = 0, which is diagonal; 90 gives 45, which is normal. The >=
        // 0 test is always true because of the outer Abs.
        if (Mathf.Abs((Mathf.Abs((int)this.gameObject.GetComponent<RectTransform>().localEulerAngles.z) - 45) % 90) >= 0 && Mathf.Abs((Mathf.Abs((int)this.gameObject.GetComponent<RectTransform>().localEulerAngles.z) - 45) % 90) <= 1)
        {
            scaleNow.y = scale9x9diagonal;
        }
        else
            scaleNow.y = scale9x9normal;
        
        this.gameObject.transform.localScale = scaleNow;
        Vector3 lugarFin = this.fin.transform.localPosition;
        // The end sits 40 units per cell below y = 20. Example: with cantidad 3, the end is at
        // -100 and the middle is 80 units tall.
        lugarFin.y = 20 - this.cantidad * 40;
        this.fin.transform.localPosition = lugarFin;
        this.centro.GetComponent<RectTransform>().sizeDelta = new Vector2(40, 40 * (this.cantidad - 1));

    }
}
