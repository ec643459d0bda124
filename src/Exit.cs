using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


	
public class Exit: MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {      
            Application.Quit();
        }
    }

    void Execute()
    {
        Application.Quit();
    }
}
