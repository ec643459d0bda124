/*
 * Drives the game end to end through a Scene object. Each test clears PlayerPrefs, captures
 * console output, launches past the start screen and opens a board through the menu. It then taps,
 * drags and advances simulated time before checking the components the scene exposes. Launch must
 * run before Board, and Board before Find, FindAll, Title or Progress, because these read
 * scene.game. Opened addresses, requested scenes and purchase failures are only printed, so
 * several tests search the captured output.
 */
using System;
using System.IO;
using System.Linq;
using CompleteProject;
using TMPro;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// Each job driven as a player would, through the scene that the example builds.
public class JobsTests : IDisposable
{
    /// <summary>
    /// Holds the real console writer so Dispose can put it back after this test redirects
    /// Console.Out.
    /// </summary>
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// Collects everything printed during the test. The purchase, address and scene assertions
    /// search this text.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// Set by Launch or directly by a test. The helpers below dereference it, so calling them
    /// earlier throws NullReferenceException.
    /// </summary>
    Scene scene;

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets empty PlayerPrefs and its own
    /// output buffer.
    /// </summary>
    public JobsTests()
    {
        // PlayerPrefs is static and would otherwise carry saved progress and purchases from one
        // test into the next.
        PlayerPrefs.DeleteAll();
        Console.SetOut(output);
    }

    /// <summary>
    /// xUnit calls Dispose after each test, even a failing one, so the console is always restored.
    /// </summary>
    public void Dispose()
    {
        Console.SetOut(console);
    }

    /// <summary>
    /// Runs 0.1 s so the scene can start, taps the start screen, then runs 1 s so the exit
    /// animation finishes. The first test shows the screen is still active at 0.3 s and hidden by
    /// 0.6 s.
    /// </summary>
    void Launch()
    {
        scene = new Scene();
        scene.Run(0.1f);
        scene.Tap("StartScreen");
        scene.Run(1f);
    }

    /// <summary>
    /// Taps the menu button named Create&lt;size&gt;x&lt;size&gt;, for example Create9x9 for size
    /// 9. It then allows 2 s for the board to build before returning the scene's game.
    /// </summary>
    WordSearch Board(int size)
    {
        scene.Tap("Menu", "Create" + size + "x" + size);
        scene.Run(2f);
        return scene.game;
    }

    /// <summary>
    /// The upper-cased theme name shown for the board. Tests compare it with the theme saved under
    /// currentTema&lt;size&gt;.
    /// </summary>
    string Title
    {
        get { return scene.game.title.GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text; }
    }

    /// <summary>
    /// Text such as 1/109: the board's place in the theme list over the list's length.
    /// </summary>
    string Progress
    {
        get { return scene.game.progress.GetComponent<Text>().text; }
    }

    /// <summary>
    /// The popup's container. Its activeSelf tells whether the popup is open.
    /// </summary>
    GameObject PopUp
    {
        get { return scene.objects["PopUp"].GetComponent<PopUpController>().container; }
    }

    /// <summary>
    /// True while the menu background is active.
    /// </summary>
    bool MenuShown
    {
        get { return scene.objects["Menu"].GetComponent<MenuController>().background.activeSelf; }
    }

    /// <summary>
    /// Drags from the word's first stored square to its last, or from last to first when reversed,
    /// then runs 0.1 s so the drag is processed. For squares (2,3),(3,3),(4,3), a reversed find
    /// drags from (4,3) to (2,3).
    /// </summary>
    void Find(GameObject word, bool reversed = false)
    {
        Vector2[] positions = word.GetComponent<WordScript>().positions;
        Vector2 from = reversed ? positions[^1] : positions[0];
        Vector2 to = reversed ? positions[0] : positions[^1];
        scene.Drag((int)from.x, (int)from.y, (int)to.x, (int)to.y);
        scene.Run(0.1f);
    }

    /// <summary>
    /// Finds each word in order. The last find completes the board, and callers then run time so
    /// the change of board can happen.
    /// </summary>
    void FindAll()
    {
        foreach (GameObject word in scene.game.wordMatrix)
        {
            Find(word);
        }
    }

    /// <summary>
    /// Seeds prefs from an older version with a bought pack and a stale count. The launch must keep
    /// the purchase, save version 1.8 and rewrite both theme lists from WordsContainer.
    /// </summary>
    [Fact]
    public void LaunchClearsAnOlderVersionsProgressButKeepsBoughtPacks()
    {
        PlayerPrefs.SetString("version", "1.7");
        PlayerPrefs.SetInt("comprado9x9", 1);
        PlayerPrefs.SetInt("cantidad9", 3);
        scene = new Scene();
        scene.Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("comprado9x9", 0));
        Assert.Equal("1.8", PlayerPrefs.GetString("version", ""));
        Assert.Equal(WordsContainer.tablero9.Count, PlayerPrefs.GetInt("cantidad9", 0));
        Assert.Equal(WordsContainer.tablero12.Keys.First(), PlayerPrefs.GetString("key12_0", ""));
        // The start screen stays active while StartScreenOut plays and is hidden once 0.6 s have
        // passed since the tap.
        GameObject start = scene.objects["StartScreen"];
        scene.Tap("StartScreen");
        scene.Run(0.3f);
        Assert.Equal("StartScreenOut", start.GetComponent<Animator>().state);
        Assert.True(start.activeSelf);
        scene.Run(0.3f);
        Assert.False(start.activeSelf);
    }

    [Theory]
    [InlineData(9)]
    [InlineData(12)]
    public void ANewBoardHoldsEveryWordOfAnUnplayedTheme(int size)
    {
        // A new board closes the menu and shows the saved current theme. Progress starts at 1,
        // every column is full, and the words match the theme in order.
        Launch();
        WordSearch game = Board(size);
        Palabras tablero = size == 9 ? WordsContainer.tablero9 : WordsContainer.tablero12;
        string tema = PlayerPrefs.GetString("currentTema" + size, "");
        Assert.False(MenuShown);
        Assert.Equal(tema.ToUpper(), Title);
        Assert.Equal("1/" + tablero.Count, Progress);
        // Opening a board removes its theme from the saved unplayed themes, so the count is one
        // below the full list.
        Assert.Equal(tablero.Count - 1, PlayerPrefs.GetInt("cantidad" + size, 0));
        Assert.Equal(size, game.letterMatrix.Length);
        Assert.All(game.letterMatrix, column => Assert.Equal(size, column.Count(letter => letter.activeSelf)));
        Assert.Equal(tablero[tema].Select(w => w.ToUpper()), game.wordMatrix.Select(w => w.GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text));
        foreach (GameObject word in game.wordMatrix)
        {
            // Spaces are removed because the grid letters are read one per square.
            string text = word.GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text.Replace(" ", "");
            string letters = string.Concat(word.GetComponent<WordScript>().positions.Select(p => game.letterMatrix[(int)p.x][(int)p.y].GetComponent<LetterScript>().text.GetComponent<Text>().text));
            // A word may be laid forwards or backwards, so either reading of its squares must
            // match.
            Assert.True(letters == text || string.Concat(letters.Reverse()) == text, text + " / " + letters);
        }
    }

    [Fact]
    public void DraggingAlongAWordEitherWayFindsItAndOtherDragsFindNothing()
    {
        Launch();
        WordSearch game = Board(9);
        // (0,0) to (1,2) is neither straight nor at 45 degrees, so no selector is started.
        scene.Drag(0, 0, 1, 2);
        Assert.True(game.currentSelector == null);
        // This straight drag matches no word. After 0.1 s no selector remains, none is stored and
        // nothing is marked found.
        scene.Drag(0, 0, 1, 0);
        scene.Run(0.1f);
        Assert.True(game.currentSelector == null);
        Assert.Empty(game.selectorArray);
        Assert.DoesNotContain(game.wordMatrix, w => w.GetComponent<WordScript>().encontrado);

        GameObject word = game.wordMatrix[0];
        Find(word);
        WordScript script = word.GetComponent<WordScript>();
        var selector = ((GameObject)game.selectorArray[0]).GetComponent<SelectorController>();
        Color color = selector.inicio.GetComponent<Image>().color;
        Assert.True(script.encontrado);
        // The found word's text takes its selector's red and green with full alpha.
        Assert.Equal((color.r, color.g, 1f), (script.text.GetComponent<TextMeshProUGUI>().color.r, script.text.GetComponent<TextMeshProUGUI>().color.g, script.text.GetComponent<TextMeshProUGUI>().color.a));
        Assert.Equal(FontStyles.Underline, script.text.GetComponent<TextMeshProUGUI>().fontStyle);
        Assert.Equal("LetterCorrecto", word.GetComponent<Animator>().state);
        Assert.Equal(script.positions.Length, selector.cantidad);
        // A word is diagonal when its end squares differ in both x and y, as (0,0) to (3,3) does.
        // Such a selector is expected to have y scale 1.41, and a straight one 1.
        bool diagonal = script.positions[0].x != script.positions[^1].x && script.positions[0].y != script.positions[^1].y;
        Assert.Equal(diagonal ? 1.41f : 1f, selector.transform.localScale.y);
        Assert.True(selector.gameObject);

        // A reversed drag also finds a word. Found selectors stay in selectorArray, so there are
        // now two.
        Find(game.wordMatrix[1], true);
        Assert.True(game.wordMatrix[1].GetComponent<WordScript>().encontrado);
        Assert.Equal(2, game.selectorArray.Count);
    }

    [Fact]
    public void FindingEveryWordBringsTheNextThemeAndNextSkipsOne()
    {
        // After every word is found, the letters play LetterOut and the selectors fade. The next
        // theme follows within 2.6 s, and Next then moves on one more theme.
        Launch();
        WordSearch game = Board(9);
        string first = Title;
        FindAll();
        scene.Run(0.6f);
        Assert.Equal("LetterOut", game.letterMatrix[0][0].GetComponent<Animator>().state);
        Assert.True(((GameObject)game.selectorArray[0]).GetComponent<SelectorController>().fin.GetComponent<Image>().color.a < 1f);
        scene.Run(2f);
        Assert.NotEqual(first, Title);
        Assert.Equal("2/" + WordsContainer.tablero9.Count, Progress);
        string second = Title;
        scene.Tap("Game", "Next");
        scene.Run(1f);
        Assert.NotEqual(second, Title);
        Assert.Equal("3/" + WordsContainer.tablero9.Count, Progress);
    }

    [Fact]
    public void AfterTheLastThemeTheListStartsAgain()
    {
        Launch();
        // Without the purchase, 108 played themes would be past the limit that GDTests checks.
        PlayerPrefs.SetInt("comprado9x9", 1);
        GD.Refine9(new[] { "Frutas" });
        Board(9);
        Assert.Equal("FRUTAS", Title);
        // One unplayed theme is left and opening it uses it up, so the board is 109 of 109. Next
        // then starts again at 1.
        Assert.Equal("109/109", Progress);
        scene.Tap("Game", "Next");
        scene.Run(1f);
        Assert.Equal("1/109", Progress);
    }

    [Fact]
    public void BackToTheMenuAndTheSameSizeShowsTheSameTheme()
    {
        // Reopening the same size shows the same theme and the same progress, so the saved theme
        // is not used up twice.
        Launch();
        Board(12);
        string title = Title;
        scene.Tap("Menu", "LoadMenu");
        scene.Run(1f);
        Assert.True(MenuShown);
        Board(12);
        Assert.False(MenuShown);
        Assert.Equal(title, Title);
        Assert.Equal("1/" + WordsContainer.tablero12.Count, Progress);
    }

    [Fact]
    public void AtTheLevelLimitNextAndTheMenuOpenThePopup()
    {
        Launch();
        // Keeps only the themes after the 99th. The board opens as number 100, and Next past it
        // opens the popup from the game.
        GD.Refine9(WordsContainer.tablero9.Keys.Skip(99).ToArray());
        Board(9);
        scene.Tap("Game", "Next");
        scene.Run(0.5f);
        Assert.True(PopUp.activeSelf);
        Assert.Equal("FromGame", scene.objects["PopUp"].GetComponent<PopUpController>().currentScreen);
        scene.Tap("PopUp", "Back");
        scene.Run(2f);
        Assert.False(PopUp.activeSelf);
        Assert.True(MenuShown);

        // Creating a 9x9 board from the menu at the limit shows the popup instead of a board.
        scene.Tap("Menu", "Create9x9");
        scene.Run(1f);
        Assert.True(PopUp.activeSelf);
        Assert.Equal("popup", scene.objects["PopUp"].GetComponent<Animator>().state);
        scene.Tap("PopUp", "Back");
        // The popup plays remove at once after Back and is hidden 1.5 s later.
        Assert.Equal("remove", scene.objects["PopUp"].GetComponent<Animator>().state);
        scene.Run(1.5f);
        Assert.False(PopUp.activeSelf);
        Assert.True(MenuShown);
    }

    [Fact]
    public void TheEndOfTheHundredthBoardOpensThePopupAndBackReturnsToTheMenu()
    {
        Launch();
        // Completing board 100 opens the popup instead of loading the next theme.
        GD.Refine9(WordsContainer.tablero9.Keys.Skip(99).ToArray());
        Board(9);
        Assert.Equal("100/" + WordsContainer.tablero9.Count, Progress);
        FindAll();
        scene.Run(2f);
        Assert.True(PopUp.activeSelf);
        scene.Tap("PopUp", "Back");
        scene.Run(5f);
        Assert.False(PopUp.activeSelf);
        Assert.True(MenuShown);
    }

    [Fact]
    public void BillingDeclinesAndABoughtPackOpensTheSizeAndRaisesTheLabel()
    {
        Launch();
        // Leaves 100 themes played, so the next 9x9 board is past the limit and the label reads
        // 50.
        GD.Refine9(WordsContainer.tablero9.Keys.Skip(100).ToArray());
        Text label = scene.objects["Label9x9"].GetComponent<Text>();
        Assert.Equal("Puedes jugar hasta el nivel: 50", label.text);
        // The button's purchase is declined, as the printed failure shows, and nothing is marked
        // bought.
        scene.Tap("Purchaser", "Buy9x9");
        scene.Run(0.1f);
        Assert.Contains("Product: 'more9x9_100', PurchaseFailureReason: PaymentDeclined", output.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("comprado9x9", 0));

        // Hands ProcessPurchase a non-consumable product with the pack's id. This sets
        // comprado9x9, raises the label to 100 and lets board 101 open without the popup.
        var product = new Product(new ProductDefinition("more9x9_100", ProductType.NonConsumable), true);
        scene.objects["Purchaser"].GetComponent<Purchaser>().ProcessPurchase(new PurchaseEventArgs(product));
        scene.Run(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("comprado9x9", 0));
        Assert.Equal("Puedes jugar hasta el nivel: 100", label.text);
        Board(9);
        Assert.False(PopUp.activeSelf);
        Assert.Equal("101/" + WordsContainer.tablero9.Count, Progress);
    }

    [Fact]
    public void TheButtonsQuitOpenTheirAddressesAndAskForTheirScenes()
    {
        // Escape and the Exit button each raise Application.quitting once. The handler is removed
        // before asserting so it does not outlive this test.
        int quits = 0;
        Action quit = () => quits++;
        Application.quitting += quit;
        Launch();
        Input.Press(KeyCode.Escape);
        scene.Run(0.05f);
        scene.Tap("Exit");
        Application.quitting -= quit;
        Assert.Equal(2, quits);
        // Each button only prints the address it opens or the scene it requests. The size selector
        // is left in SizeSelectorAnim.
        foreach (string button in new[] { "OpenURL", "Share", "LoadScene", "SceneLoader" })
        {
            scene.Tap(button);
        }
        string printed = output.ToString();
        Assert.Contains("Opened URL: https://www.word-game.example/juegos", printed);
        Assert.Contains("Opened URL: https://www.facebook.com/sharer/sharer.php?u=www.word-game.example/", printed);
        Assert.Contains("Scene asked for: Instrucciones", printed);
        Assert.Contains("Scene asked for: Creditos", printed);
        Assert.Equal("SizeSelectorAnim", scene.objects["SizeSelector"].GetComponent<Animator>().state);
    }

    [Fact]
    public void MoreGamesSlidesItsPanelsInAndOut()
    {
        // The first tap shows both panels at their set positions, the second fully opaque, with
        // the pressed sprite. The second tap hides them and restores the unpressed sprite.
        Launch();
        MoreGames moreGames = scene.objects["MoreGames"].GetComponent<MoreGames>();
        scene.Tap("MoreGames");
        scene.Run(1f);
        Assert.True(moreGames.hexa.activeSelf && moreGames.hexaworld.activeSelf);
        Assert.Equal(-162f, moreGames.hexa.GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal(133f, moreGames.hexaworld.GetComponent<RectTransform>().anchoredPosition.y);
        Assert.Equal(1f, moreGames.hexaworld.GetComponent<Image>().color.a);
        Assert.Same(moreGames.presionado, scene.objects["MoreGames"].GetComponent<Image>().sprite);
        scene.Tap("MoreGames");
        scene.Run(1f);
        Assert.False(moreGames.hexa.activeSelf || moreGames.hexaworld.activeSelf);
        Assert.Same(moreGames.sinpresionar, scene.objects["MoreGames"].GetComponent<Image>().sprite);
    }

    [Fact]
    public void TestingFormsDrawsASelectorOverEveryWord()
    {
        Launch();
        // Set before Board so it applies while the new board is filled. Every word then gets a
        // selector as long as the word.
        scene.game.testingForms = true;
        WordSearch game = Board(12);
        Assert.Equal(game.wordMatrix.Length, game.selectorArray.Count);
        Assert.Equal(game.wordMatrix.Select(w => w.GetComponent<WordScript>().positions.Length), game.selectorArray.Cast<GameObject>().Select(s => s.GetComponent<SelectorController>().cantidad));
    }
}
