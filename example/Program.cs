// The host's part: starts the scene, runs the player loop, reads the player's touches as typed commands
// and prints the screen as text, since no renderer runs here.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    const string Usage = "usage: tap NAME [MESSAGE] | drag X1 Y1 X2 Y2 | key Escape";
    /// <summary>
    /// Set by the Application.quitting handler in Main; both the command loop and the frame loop
    /// check it, so after a quit no more frames run and nothing more is printed.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        var scene = new Scene();
        scene.Run(1f);
        Print(scene);
        string line;
        // Ends when input runs out and ReadLine gives null, or once the game has quit.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Input read from a file is not echoed by the console, so the command is written out
            // to keep the transcript readable.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            // An empty line, or one matching no command, gets the usage text and runs no frames.
            if (!Command(scene, line.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
            {
                Console.WriteLine(Usage);
                continue;
            }
            // About three seconds of game time pass after each command before the screen is
            // printed: 90 steps of 1/30 s, give or take float rounding.
            for (float time = 0; time < 3f && !quit; time += Scene.FrameTime)
            {
                StandIn.Frame(Scene.FrameTime);
            }
            if (!quit)
            {
                Print(scene);
            }
        }
    }

    static bool Command(Scene scene, string[] words)
    {
        // Each word after the first becomes a number, with -1 for one that does not parse, so the
        // range check below rejects it: "drag 0 0 8 x" gives 0, 0, 8, -1 and fails.
        int[] xy = words.Skip(1).Select(w => int.TryParse(w, out int n) ? n : -1).ToArray();
        // The length of letterMatrix's first index, which Print uses as x; it bounds all four drag
        // coordinates.
        int size = scene.game.letterMatrix.Length;
        // Only names registered in scene.objects can be tapped; a third word replaces Execute as
        // the message sent.
        if (words.Length is 2 or 3 && words[0] == "tap" && scene.objects.ContainsKey(words[1]))
        {
            scene.Tap(words[1], words.Length == 3 ? words[2] : "Execute");
        }
        else if (words.Length == 5 && words[0] == "drag" && xy.All(n => n >= 0 && n < size))
        {
            scene.Drag(xy[0], xy[1], xy[2], xy[3]);
        }
        else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
        {
            // The key is only queued here; it reads as down during the first frame run after the
            // command.
            Input.Press(key);
        }
        else
        {
            return false;
        }
        return true;
    }

    static void Print(Scene scene)
    {
        Console.WriteLine(new string('-', 40));
        GameObject popUp = scene.objects["PopUp"].GetComponent<PopUpController>().container;
        MenuController menu = scene.objects["Menu"].GetComponent<MenuController>();
        WordSearch game = scene.game;
        // The start screen, the menu and the board exclude one another in that order; the popup,
        // more games and the two labels are printed after whichever of them shows.
        if (scene.objects["StartScreen"].activeSelf)
        {
            Console.WriteLine("START SCREEN (tap StartScreen)");
        }
        else if (menu.background.activeSelf)
        {
            Console.WriteLine("MENU: Create9x9, Create12x12");
        }
        else if (game.title != null)
        {
            Console.WriteLine(game.title.GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text + "   " + game.progress.GetComponent<Text>().text);
            Console.WriteLine("    " + string.Concat(Enumerable.Range(0, game.sizeX).Select(x => x.ToString().PadLeft(3))));
            for (int y = 0; y < game.sizeY; y++)
            {
                // letterMatrix is indexed [x][y], so each printed row takes one y across all
                // columns.
                Console.WriteLine(y.ToString().PadLeft(3) + " " + string.Concat(Enumerable.Range(0, game.sizeX).Select(x => Letter(game.letterMatrix[x][y]).PadLeft(3))));
            }
            // The Where uses Object's bool conversion, so destroyed word objects are skipped as
            // well as hidden ones.
            foreach (GameObject word in game.wordMatrix.Where(w => w && w.activeSelf))
            {
                WordScript script = word.GetComponent<WordScript>();
                Console.WriteLine((script.encontrado ? "  [x] " : "  [ ] ") + script.text.GetComponent<TextMeshProUGUI>().text);
            }
        }
        if (popUp.activeSelf)
        {
            Console.WriteLine("POPUP: level limit reached (tap PopUp Back, tap Purchaser Buy9x9 or Buy12x12)");
        }
        MoreGames moreGames = scene.objects["MoreGames"].GetComponent<MoreGames>();
        if (moreGames.hexa.activeSelf || moreGames.hexaworld.activeSelf)
        {
            Console.WriteLine("MORE GAMES: hexa " + (moreGames.hexaworld.activeSelf ? "and hexaworld" : ""));
        }
        Console.WriteLine(scene.objects["Label9x9"].GetComponent<Text>().text + " (9x9)");
        Console.WriteLine(scene.objects["Label12x12"].GetComponent<Text>().text + " (12x12)");
    }

    static string Letter(GameObject letter)
    {
        // Hidden letters print as a dot.
        return letter.activeSelf ? letter.GetComponent<LetterScript>().text.GetComponent<Text>().text : ".";
    }
}
