// The host's part: builds in code the objects that the game's scene would hold, with their inspector values,
// runs the player loop and passes on the player's touches. It holds no game logic of its own.
using System.Collections.Generic;
using CompleteProject;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top-level objects are made with Create and kept in objects by name, which is how Program taps
/// them and reads them for printing; children made with Child are reachable only through the fields
/// they are assigned to.
/// </summary>
public class Scene
{
    /// <summary>
    /// Thirty frames a second, so Run(1f) steps about 30 frames.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    public WordSearch game;

    public Scene()
    {
        // GameObject.all is static, so objects from an earlier Scene would otherwise keep
        // receiving Start and Update.
        StandIn.Clear();
        GameObject purchaser = Create("Purchaser");
        purchaser.AddComponent<Purchaser>();
        Create("StartScreen").AddComponent<StartScreenController>();
        objects["StartScreen"].AddComponent<Animator>();
        // Menu, Game and PopUp are all created before any component is wired, since each of them
        // points at the others.
        GameObject menuObject = Create("Menu");
        GameObject gameObject = Create("Game");
        GameObject popUpObject = Create("PopUp");

        MenuController menu = menuObject.AddComponent<MenuController>();
        menuObject.AddComponent<Animator>();
        menu.background = Child(menuObject, "background");
        menu.container = Child(menuObject, "container");
        menu.popUp = popUpObject;
        menu.gameCanvas = gameObject;
        menu.maxTimer = 0.5f;

        game = gameObject.AddComponent<WordSearch>();
        game.progress = Child(gameObject, "progress");
        game.progress.AddComponent<Text>();
        game.popUp = popUpObject;
        game.returnButton = menuObject;
        game.startingTimerInterval = 0.05f;
        game.finishingTimerInit = 0.5f;
        game.finishingTImerMax = 1.5f;
        GameObject prefabs = Child(gameObject, "prefabs");
        // Under this inactive parent the prefabs are not active in hierarchy, so their behaviours
        // get no Start or Update; copies made by Instantiate under an active parent are live,
        // because Instantiate copies each object's own active flag but not its parent's.
        prefabs.SetActive(false);
        // Each prefab's parts are its children, so Instantiate copies them along and points the
        // copied script's fields, such as letter.text, at the copy's own parts.
        game.letterPrefab = Child(prefabs, "letter");
        LetterScript letter = game.letterPrefab.AddComponent<LetterScript>();
        game.letterPrefab.AddComponent<Animator>();
        letter.text = Child(game.letterPrefab, "text");
        letter.text.AddComponent<Text>();
        letter.selected = Child(game.letterPrefab, "selected");
        letter.noSelected = Child(game.letterPrefab, "noSelected");
        game.containerPrefab = Child(prefabs, "container");
        game.containerPrefab.AddComponent<ContainerData>().background = Child(game.containerPrefab, "background");
        game.wordPrefab = Child(prefabs, "word");
        WordScript word = game.wordPrefab.AddComponent<WordScript>();
        game.wordPrefab.AddComponent<Animator>();
        word.text = Child(game.wordPrefab, "text");
        word.text.AddComponent<TextMeshProUGUI>();
        game.wordContainerPrefab = Child(prefabs, "wordContainer");
        game.selectorPrefab = Child(prefabs, "selector");
        SelectorController selector = game.selectorPrefab.AddComponent<SelectorController>();
        selector.inicio = Child(game.selectorPrefab, "inicio");
        selector.fin = Child(game.selectorPrefab, "fin");
        selector.centro = Child(game.selectorPrefab, "centro");
        foreach (GameObject part in new[] { selector.inicio, selector.fin, selector.centro })
        {
            part.AddComponent<Image>();
        }
        selector.scale9x9normal = 1f;
        selector.scale9x9diagonal = 1.41f;
        game.selectorContainerPrefab = Child(prefabs, "selectorContainer");

        PopUpController popUp = popUpObject.AddComponent<PopUpController>();
        popUpObject.AddComponent<Animator>();
        popUp.container = Child(popUpObject, "container");
        // Hidden at start; Print reports the popup from this container's flag.
        popUp.container.SetActive(false);
        popUp.menu = menuObject;
        popUp.game = gameObject;

        // One label per board size, each with a PurchaseTest told its size through valor; Print
        // reads their Text.
        foreach (string valor in new[] { "9x9", "12x12" })
        {
            GameObject label = Create("Label" + valor);
            label.AddComponent<Text>();
            label.AddComponent<PurchaseTest>().valor = valor;
        }
        Create("Exit").AddComponent<Exit>();
        Create("Share").AddComponent<Share>();
        Create("OpenURL").AddComponent<OpenURL>().url = "https://www.word-game.example/juegos";
        Create("LoadScene").AddComponent<LoadScene>().sceneName = "Instrucciones";
        Create("SceneLoader").AddComponent<SceneLoader>().scene = "Creditos";

        GameObject moreGamesObject = Create("MoreGames");
        moreGamesObject.AddComponent<Image>();
        MoreGames moreGames = moreGamesObject.AddComponent<MoreGames>();
        moreGames.hexa = Child(moreGamesObject, "hexa");
        moreGames.hexaworld = Child(moreGamesObject, "hexaworld");
        // Both panels start hidden, fully transparent and moved to y 338; Print reports More Games
        // while either is active.
        foreach (GameObject panel in new[] { moreGames.hexa, moreGames.hexaworld })
        {
            panel.AddComponent<Image>().color = new Color(1, 1, 1, 0);
            panel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 338);
            panel.SetActive(false);
        }
        moreGames.presionado = new Sprite { name = "presionado" };
        moreGames.sinpresionar = new Sprite { name = "sinpresionar" };
        // The button starts on the unpressed sprite; the sprites carry only names, so the one in
        // use can be told apart.
        moreGamesObject.GetComponent<Image>().sprite = moreGames.sinpresionar;

        Create("SizeSelector").AddComponent<SizeSelectorController>();
        objects["SizeSelector"].AddComponent<Animator>();
    }

    GameObject Create(string name)
    {
        return objects[name] = new GameObject(name);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    public void Run(float seconds)
    {
        // Float steps of 1/30 make the count approximate: about 30 frames per second asked for,
        // and rounding can add one.
        for (float time = 0; time < seconds; time += FrameTime)
        {
            StandIn.Frame(FrameTime);
        }
    }

    public void Tap(string name, string message = "Execute")
    {
        // Goes to every MonoBehaviour on the object that has a method of that name; if none has
        // one, an error line is written and nothing else happens.
        objects[name].SendMessage(message);
    }

    // A press on one letter, a slide to another and a release, as the letters' event triggers send them.
    public void Drag(int x1, int y1, int x2, int y2)
    {
        // A frame runs after the press and after the slide, so Update sees each step in a frame of
        // its own before the next one arrives.
        game.letterMatrix[x1][y1].SendMessage("ExecuteDown");
        StandIn.Frame(FrameTime);
        game.letterMatrix[x2][y2].SendMessage("ExecuteEnter");
        StandIn.Frame(FrameTime);
        game.letterMatrix[x2][y2].SendMessage("ExecuteUp");
    }
}
