using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Share : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void Execute()
    {
        string shareLink = "https://www.facebook.com/sharer/sharer.php?u=" + System.Uri.EscapeUriString("www.word-game.example/");
		Application.OpenURL(shareLink);
    }
}
