/*
 * On start, when the saved version differs from currentVersion, clears PlayerPrefs but keeps the
 * two purchase counts, then seeds the word lists through GD.CheckWords. Execute plays the exit
 * animation, and Update deactivates the screen 0.5 s later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartScreenController : MonoBehaviour
{
    public bool executing;
    public float counter;
    private string currentVersion = "1.8";
    void Start()
    {
        // The purchase counts are read before DeleteAll and written back after it. The stored word
        // counts are cleared to zero, so the CheckWords call below seeds them again.
        if(PlayerPrefs.GetString("version", "0.0") != currentVersion)
        {
            int shopCurrent9 = PlayerPrefs.GetInt("comprado9x9", 0);
            int shopCurrent12 = PlayerPrefs.GetInt("comprado12x12", 0);
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("comprado9x9", shopCurrent9);
            PlayerPrefs.SetInt("comprado12x12", shopCurrent12);
            PlayerPrefs.SetString("version", currentVersion);
        }
        GD.CheckWords();
    }

    // Update is called once per frame
    void Update()
    {
        if (executing)
        {
            counter += Time.deltaTime;
            if (counter > 0.5f)
            {
                this.gameObject.SetActive(false);

            }
        }
    }

    void Execute()
    {
        // Only the first Execute counts; later calls would restart the animation.
        if (!executing)
        {
            executing = true;
            this.gameObject.GetComponent<Animator>().Play("StartScreenOut");
        }

    }

}
