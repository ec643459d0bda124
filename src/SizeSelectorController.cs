/*
 * Starts its animation again on every frame; canvas and size are never read in this class.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SizeSelectorController : MonoBehaviour
{
    public GameObject canvas;
    public int size;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        this.gameObject.GetComponent<Animator>().Play("SizeSelectorAnim");
    }
}
