/*
 * Runs the menu. Create9x9 or Create12x12 either opens the pop-up when GD.CheckProgress returns
 * true, or hides the menu, clears the game canvas and starts a timer. Once the timer reaches
 * maxTimer, Update hides the background and tells the game canvas which board to load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GameObject background;
    public GameObject container;
    public float timer;
    public float maxTimer;
    public bool loadingGame;
    public bool loadingMenu;
    public bool load9x9;
    public bool load12x12;
    public GameObject popUp;
    public GameObject gameCanvas;
    void Start()
    {

    }

    public void LoadMenu()
    {
        // loadingMenu is set back to false before the method returns, so no frame ever sees it as
        // true.
        loadingMenu = true;
        container.SetActive(true);
        this.background.SetActive(true);
        timer = 0f;
        loadingGame = false;
        load9x9 = false;
        load12x12 = false;
        loadingMenu = false;
        

    }

    // Update is called once per frame
    void Update()
    {
        // While loading, timer grows by frame time. With maxTimer 0.5 at 60 fps, the board message
        // goes out after about 30 frames.
        if (loadingGame)
        {
            timer += Time.deltaTime;
            if (timer >= maxTimer)
            {
                background.SetActive(false);
                loadingGame = false;
                timer = 0;
                if (load9x9)
                {
                    gameCanvas.SendMessage("Load9x9");
                }
                else if (load12x12)
                {
                   gameCanvas.SendMessage("Load12x12");
                }

            }

        }
        else
        {
            // The menu animation is started again on every frame in which no game is loading.
            this.gameObject.GetComponent<Animator>().Play("MenuAnimation");
        }

    }

    public void Create9x9()
    {
        // Ignores repeat presses during the fade, so the load flags and the timer are not reset.
        if (loadingGame)
            return;
        // When progress is blocked, nothing else changes and the board is not loaded.
        if(GD.CheckProgress(9))
        {
            popUp.SendMessage("FromMenu");
            return;
        }
        timer = 0f;
        loadingGame = true;
        load9x9 = true;
        this.container.SetActive(false);
        this.gameObject.GetComponent<Animator>().Play("MenuAnimatonFade");
        this.gameCanvas.SendMessage("Clear");
    }

    public void Create12x12()
    {
        if (loadingGame)
            return;
        if (GD.CheckProgress(12))
        {
            popUp.SendMessage("FromMenu");
            return;
        }
        timer = 0f;
        loadingGame = true;
        load12x12 = true;
        this.container.SetActive(false);
        this.gameObject.GetComponent<Animator>().Play("MenuAnimatonFade");
        this.gameCanvas.SendMessage("Clear");
    }

    public void Continuar()
    {
        
    }




    
}
