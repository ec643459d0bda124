using UnityEngine;
using UnityEngine.SceneManagement;


public class SceneLoader : MonoBehaviour
{
    public string scene;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Execute()
    {
        SceneManager.LoadScene(scene);
    }
}
