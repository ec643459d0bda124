/*
 * Shows a pop-up and returns control to its caller. FromMenu or FromGame records where it came
 * from and plays the show animation. Back plays the remove animation and sets ending. One second
 * later, Update hides the container and sends "Continuar" to the menu or the game, according to
 * currentScreen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopUpController : MonoBehaviour
{
    public string currentScreen;
    public GameObject container;
    public GameObject menu;
    public GameObject game;
    public float timer;
    public bool ending;
    public bool testing;
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Setting testing opens the pop-up as if from the menu, once, on the next frame.
        if (testing)
        {
            FromMenu();
            testing = false;
        }
        if (ending)
        {
            timer += Time.deltaTime;
            // The one-second wait comes from this fixed threshold, not from the animation's
            // length.
            if (timer >= 1f)
            {
                ending = false;
                timer = 0f;
                container.SetActive(false);
                // Any other value of currentScreen hides the pop-up without sending any message.
                if (currentScreen == "FromMenu")
                {
                    menu.SendMessage("Continuar");
                }
                else if (currentScreen == "FromGame")
                    game.SendMessage("Continuar");
                

        }
    }
}

public void FromMenu()
{
    ending = false;
    timer = 0f;
    currentScreen = "FromMenu";
    container.SetActive(true);
    this.gameObject.GetComponent<Animator>().Play("popup");
}

public void FromGame()
{
    ending = false;
    timer = 0f;
    currentScreen = "FromGame";
    container.SetActive(true);
    this.gameObject.GetComponent<Animator>().Play("popup");
}

public void Back()
{
    // A second Back during the fade is ignored, so the timer is not restarted.
    if (ending)
        return;
    this.gameObject.GetComponent<Animator>().Play("remove");
    ending = true;
    timer = 0f;
}
}
