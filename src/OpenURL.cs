using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OpenURL : MonoBehaviour
{
    public string url;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Execute()
    {
        Application.OpenURL(url);
    }
}
