/*
 * Builds and plays a letter-grid word search on a 9x9 or 12x12 board: it picks a theme, hides that
 * theme's words in the grid and checks pointer drags against where each word was placed. Load9x9
 * or Load12x12 sets the size and calls StartBoard through Reload. StartBoard runs LoadKeys and
 * CheckSize to choose the theme, creates the title and word-list objects, places the words with
 * FillWords and then creates hidden letter objects from rawLetterMatrix. Update reveals rows and
 * words one tick at a time while starting, detects when every word is found, and fades the board
 * while finishing before it starts the next board or signals the popup. ExecuteDown, ExecuteEnter
 * and ExecuteUp handle a drag through the shared fields selected, isDown and currentSelector, and
 * a matched selector is moved into selectorArray so that it stays on the board.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Timers;

public class WordSearch : MonoBehaviour {

    /// <summary>
    /// Only FillWords reads this pool, to fill cells that no word uses, and it uppercases each
    /// pick, so the 27 entries (ñ included) appear as capitals.
    /// </summary>
    public string[] letters = new string[27] {
        "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "ñ", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z"
    };

    /// <summary>
    /// StartBoard replaces this list with the chosen theme's words whenever sizeY is 9 or 12, so
    /// these values only survive for other sizes.
    /// </summary>
    public string[] wordlist = new string[] { "Greece", "Egypt", "aqui", "traxe", "huskar", "fantasia", "españa", "hola", "no", "aqui", "traxe", "huskar", "fantasia", "españa" };
    public GameObject letterPrefab;
    public GameObject containerPrefab;
    public GameObject wordPrefab;
    public GameObject wordContainerPrefab;
    public GameObject selectorPrefab;
    public GameObject selectorContainerPrefab;
    /// <summary>
    /// Load9x9 and Load12x12 are the only setters shown, and they use the values 9 and 12. Any
    /// other size skips theme loading, scaling and the title text.
    /// </summary>
    public int sizeX;
    public int sizeY;

    public GameObject container;
    public GameObject wordContainer;
    public GameObject selectorContainer;
    /// <summary>
    /// Indexed [x][y], that is [column][row]. Each letter's LetterScript.position holds the same
    /// (x, y) pair, and selection arrays index back into this matrix with it.
    /// </summary>
    public GameObject[][] letterMatrix;
    /// <summary>
    /// Holds one word object per entry of wordlist2, in wordlist2's order. Each WordScript carries
    /// the grid positions of its word and the encontrado flag that Update checks for completion.
    /// </summary>
    public GameObject[] wordMatrix;
    /// <summary>
    /// True from a press until release, or until a selection matches a word. ExecuteEnter ignores
    /// pointer movement while it is false.
    /// </summary>
    public bool isDown;
    /// <summary>
    /// The anchor cell of the current drag. Every highlighted line runs from here to the cell under
    /// the pointer.
    /// </summary>
    public Vector2 selected;
    public Vector2 lastSelected;
    /// <summary>
    /// While true, Update reveals one more row of letters and one more word each
    /// startingTimerInterval seconds, with startingIndex counting the ticks.
    /// </summary>
    public bool starting;
    public float startingTimer = 0;
    public float startingTimerInterval;
    public int startingIndex = 0;
    /// <summary>
    /// An uppercase display copy of the theme's words that keeps spaces and dots. wordlist holds
    /// the same words stripped of both, and those are the ones placed in the grid.
    /// </summary>
    string[] wordlist2;
    public int fallar;
    /// <summary>
    /// Counts how many times BasicFillWords has restarted placement. It is reset per board and
    /// stops retries at 100.
    /// </summary>
    public int test;
    /// <summary>
    /// Holds the letter of each cell, indexed [x][y]. An empty string marks a cell that no word has
    /// claimed yet.
    /// </summary>
    public string[][] rawLetterMatrix;
    /// <summary>
    /// Holds the themes not yet played on each board size. Drawing a theme removes its key through
    /// RemoveElement, and LoadKeys reloads the array only once it is null or empty.
    /// </summary>
    public string[] keys9;
    public string[] keys12;
    public GameObject currentSelector;
    /// <summary>
    /// Holds the selector objects of found words. They stay on screen and are faded out while
    /// finishing.
    /// </summary>
    public System.Collections.ArrayList selectorArray;
    public bool finishing;
    /// <summary>
    /// Counts seconds since finishing began. The fade-out starts at finishingTimerInit, and the
    /// next board or the popup follows at finishingTImerMax.
    /// </summary>
    public float finishingTimer;
    public float finishingTimerInit;
    public float finishingTImerMax;
    public string currentTema9;
    public string currentTema12;
    /// <summary>
    /// Set by Reload so that CheckSize keeps the theme already stored in PlayerPrefs instead of
    /// drawing a new one.
    /// </summary>
    public bool reset;
    public GameObject progress;
    public GameObject title;
    /// <summary>
    /// When true, the first word placed (the longest) draws its direction from 4-7 only. The flag
    /// is then cleared for the rest of that fill.
    /// </summary>
    public bool allInline;
    /// <summary>
    /// When true, StartBoard draws a selector over every placed word right after building the
    /// board.
    /// </summary>
    public bool testingForms;
    /// <summary>
    /// Forces CheckSize to draw a fresh theme, and blocks the completion check in Update until
    /// CheckSize clears it again.
    /// </summary>
    public bool next;
    /// <summary>
    /// Receives the LoadMenu message from Continuar.
    /// </summary>
    public GameObject returnButton;

    /// <summary>
    /// Receives the FromGame message when GD.CheckProgress reports true for the current size.
    /// </summary>
    public GameObject popUp;
    // Use this for initialization

    void Start () {
  
    }

    /// <summary>
    /// Public entry point that switches to the 9x9 board and rebuilds it, keeping any stored 9x9
    /// theme.
    /// </summary>
    public void Load9x9()
    {
        sizeX = 9;
        sizeY = 9;
        Reload();
    }

    public void Load12x12()
    {
        sizeX = 12;
        sizeY = 12;
        Reload();
    }

    /// <summary>
    /// Destroys only the three container objects. The arrays and flags keep their values until the
    /// next StartBoard.
    /// </summary>
    public void Clear()
    {
        if(container != null)
        {
            Destroy(container);
        }
        if (wordContainer != null)
        {
            Destroy(wordContainer);
        }
        if (selectorContainer != null)
        {
            Destroy(selectorContainer);
        }
    }

    /// <summary>
    /// Rebuilds the whole board. Order matters here: the theme must be chosen before the word lists
    /// are copied, the word objects must exist before FillWords searches them, and rawLetterMatrix
    /// must be filled before the letter objects read it.
    /// </summary>
    void StartBoard()
    {
        starting = false;
        finishing=false;
        finishingTimer = 0;
        selectorArray = new System.Collections.ArrayList();
        test = 0;
        fallar=0;
        // CheckSize overwrites wordlist again for 9 and 12 boards. For other sizes, the previous
        // board's display copy is reused.
        wordlist = wordlist2;
        // LoadKeys has to run first because CheckSize draws the theme from keys9 or keys12.
        LoadKeys();
        CheckSize();

        // The copy is taken before cleaning, so the word list on screen keeps its spacing. For
        // example, "Nueva York." is shown as "NUEVA YORK." while the grid holds "NUEVAYORK".
        wordlist2 = new string[wordlist.Length];
        System.Array.Copy(wordlist, wordlist2, wordlist.Length);

        for (int i = 0; i < wordlist.Length; i++ )
        {
            wordlist[i] = wordlist[i].Replace(" ", string.Empty);
            wordlist[i] = wordlist[i].Replace(".", string.Empty);
            wordlist[i] = wordlist[i].ToUpper();
			wordlist2[i] = wordlist2[i].ToUpper();
		}

		if (container != null)
		{
			Destroy(container);
		}
		if (wordContainer != null)
		{
			Destroy(wordContainer);
		}

		container = Instantiate(containerPrefab, gameObject.transform);
        wordContainer = Instantiate(wordContainerPrefab, gameObject.transform);

        // The 12x12 grid is scaled to 0.75 so that its 12 columns of 110 units take the same width
        // as 9 unscaled columns (12 × 0.75 = 9). Each background is sized to the cell count plus
        // half a cell.
        Vector3 tamañoContainer = container.transform.localScale;
        if (sizeY == 9)
        {
            tamañoContainer.x = 1f;
            tamañoContainer.y = 1f;

            Vector3 sizeContainer = container.GetComponent<ContainerData>().background.transform.localScale;
            sizeContainer.x = 9.5f;
            sizeContainer.y = 9.5f;
            container.GetComponent<ContainerData>().background.transform.localScale = sizeContainer;
        }
        else if (sizeY == 12)
        {
            tamañoContainer.x = 0.75f;
            tamañoContainer.y = 0.75f;

            Vector3 sizeContainer = container.GetComponent<ContainerData>().background.transform.localScale;
            sizeContainer.x = 12.5f;
            sizeContainer.y = 12.5f;
            container.GetComponent<ContainerData>().background.transform.localScale = sizeContainer;

        }
        container.transform.localScale = tamañoContainer;

        // The letter container and the selector container get the same offset and scale, which
        // keeps the selector lines lined up with the letters.
        Vector3 posicion = container.GetComponent<RectTransform>().anchoredPosition;
        posicion.x += -600;
        posicion.y += -550;
        container.GetComponent<RectTransform>().anchoredPosition = posicion;
        startingTimer = 0;
        startingIndex = 0;
        starting = true;

        wordMatrix = new GameObject[wordlist2.Length];
        // The theme title uses its own word object, moved up 20 units and set to font size 60. It
        // stays out of wordMatrix, so it never counts toward completion.
        GameObject t = Instantiate(wordPrefab, wordContainer.transform);
        posicion = t.transform.localPosition;
        posicion.y += 20;
        t.GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().fontSize = 60;
        t.transform.localPosition = posicion;
        if (sizeX == 9)
        {
            t.GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetString("currentTema9", string.Empty).ToUpper();
        }
        else if(sizeX == 12)
        {
            t.GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetString("currentTema12", string.Empty).ToUpper();
        }
        title = t;
        for (int i = 0; i < wordMatrix.Length; i++ )
        {
            wordMatrix[i] = Instantiate(wordPrefab, wordContainer.transform);
            posicion = wordMatrix[i].transform.localPosition;
            // Word i goes (i + 1) × 65 units below the prefab's position, so the first word sits
            // 65 units under the title's base position.
            posicion.y -= (i + 1) * 65;
            wordMatrix[i].transform.localPosition = posicion;
            wordMatrix[i].GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text = wordlist2[i];
            wordMatrix[i].SetActive(false);
        }

        if(selectorContainer != null)
        {
            Destroy(selectorContainer);
        }

        selectorContainer = Instantiate(selectorContainerPrefab, gameObject.transform);
        posicion = selectorContainer.GetComponent<RectTransform>().anchoredPosition;
        posicion.x += -600;
        posicion.y += -550;
        selectorContainer.GetComponent<RectTransform>().anchoredPosition = posicion;
        selectorContainer.transform.localScale = tamañoContainer;

        
        

        // Only the outer array is allocated before FillWords. The rows are created in the loop
        // below, after rawLetterMatrix holds every letter.
        letterMatrix = new GameObject[sizeX][];
        FillWords();
        for (int i = 0; i<sizeX; i++)
        {
            letterMatrix[i] = new GameObject[sizeY];
            for (int j = 0; j < sizeY; j++)
            {
                letterMatrix[i][j] = Instantiate(letterPrefab, container.transform);
                letterMatrix[i][j].GetComponent<LetterScript>().text.GetComponent<Text>().text = rawLetterMatrix[i][j];
                posicion = letterMatrix[i][j].transform.localPosition;

                // Centres the grid on the container. For 12, x = -(5.5 - i) × 110, which runs from
                // -605 to 605. For 9, the integer sizeX/2 is 4, so x runs from -440 to 440. The y
                // formula is inverted, so row j = 0 is at the top.
                if (sizeX % 2 == 0)
                {
                    posicion.x = -((sizeX - 1f) / 2f - i) * 110;
                    posicion.y = ((sizeY - 1f )/ 2f - j) * 110;
                }
                else
                {
                    posicion.x = -(sizeX/2 - i) * 110;
                    posicion.y = (sizeY / 2 - j) * 110;
                }
                letterMatrix[i][j].transform.localPosition = posicion;
                letterMatrix[i][j].GetComponent<LetterScript>().position = new Vector2(i, j);
                // Letters start hidden, and Update reveals them row by row.
                letterMatrix[i][j].SetActive(false);
 
            }
        }
        // For each word, the anchor is set to its last stored position and Testing draws a
        // selector back to its first position.
        if (testingForms)
        {
            for (int j = 0; j < wordMatrix.Length; j++)
            {
                selected = wordMatrix[j].GetComponent<WordScript>().positions[wordMatrix[j].GetComponent<WordScript>().positions.Length - 1];
                Testing(wordMatrix[j].GetComponent<WordScript>().positions[0]);
            }
        }
    }
    /// <summary>
    /// Sets reset so that CheckSize reuses the stored theme for this size if there is one.
    /// </summary>
    void Reload()
    {
        reset = true;
        StartBoard();
    }


    /// <summary>
    /// If GD.CheckProgress is true for this size, the popup is signalled. Otherwise a new board is
    /// built, but only when the reveal animation has finished. Setting next makes CheckSize draw a
    /// new theme.
    /// </summary>
    void Next()
    {
        if (GD.CheckProgress(sizeX))
        {
            popUp.SendMessage("FromGame");
        }
        else
        {
            if (!starting)
            {
                next = true;
                StartBoard();
            }
        }
        
    }

    /// <summary>
    /// Fills each key array from PlayerPrefs only when it is null or empty, after calling
    /// GD.CheckWords. The count comes from "cantidad9" or "cantidad12" and falls back to the number
    /// of WordsContainer keys. A missing "key9_i" or "key12_i" entry becomes an empty string. Once
    /// filled, an array keeps shrinking through RemoveElement and is reloaded only after it runs
    /// empty.
    /// </summary>
    void LoadKeys()
    {
        if (keys9 == null)
        {
            GD.CheckWords();
            keys9 = new string[PlayerPrefs.GetInt("cantidad9", WordsContainer.tablero9.Keys.Count)];
            for (int i = 0; i < PlayerPrefs.GetInt("cantidad9", WordsContainer.tablero9.Keys.Count); i++)
            {
                keys9[i] = PlayerPrefs.GetString("key9_" + i, string.Empty);
            }
        }
        else if (keys9.Length == 0)
        {
            GD.CheckWords();
            keys9 = new string[PlayerPrefs.GetInt("cantidad9", WordsContainer.tablero9.Keys.Count)];
            for (int i = 0; i < PlayerPrefs.GetInt("cantidad9", WordsContainer.tablero9.Keys.Count); i++)
            {
                keys9[i] = PlayerPrefs.GetString("key9_" + i, string.Empty);
            }
        }
        if (keys12 == null)
        {
            GD.CheckWords();
            keys12 = new string[PlayerPrefs.GetInt("cantidad12", WordsContainer.tablero12.Keys.Count)];
            for (int i = 0; i < PlayerPrefs.GetInt("cantidad12", WordsContainer.tablero12.Keys.Count); i++)
            {
                keys12[i] = PlayerPrefs.GetString("key12_" + i, string.Empty);
            }
        }
        else if (keys12.Length == 0)
        {

            GD.CheckWords();
            keys12 = new string[PlayerPrefs.GetInt("cantidad12", WordsContainer.tablero12.Keys.Count)];
            for (int i = 0; i < PlayerPrefs.GetInt("cantidad12", WordsContainer.tablero12.Keys.Count); i++)
            {
                keys12[i] = PlayerPrefs.GetString("key12_" + i, string.Empty);
            }
        }
    }

    /// <summary>
    /// Chooses the theme. The stored theme is kept only on a Reload with a non-empty stored value
    /// and next false. In every other case a random remaining key is drawn, removed and saved. The
    /// second check draws again if the saved theme is still empty. Saving to PlayerPrefs lets a
    /// later Reload resume the same theme.
    /// </summary>
    void CheckSize()
    {
        if(sizeY == 9)
        {
            if(reset && !string.IsNullOrEmpty(PlayerPrefs.GetString("currentTema9", string.Empty)) && !next)
            {
                reset = false;
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound, so rand is a valid
                // index from 0 to Length - 1.
                int rand = Random.Range(0, keys9.Length);
                PlayerPrefs.SetString("currentTema9", keys9[rand]);
                keys9 = RemoveElement(rand, keys9, 9);
                next = false;
            }
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("currentTema9", string.Empty)))
            {
                int rand = Random.Range(0, keys9.Length);
                PlayerPrefs.SetString("currentTema9", keys9[rand]);
                keys9 = RemoveElement(rand, keys9, 9);
            }
            currentTema9 = PlayerPrefs.GetString("currentTema9", string.Empty);
            wordlist = WordsContainer.tablero9[currentTema9].ToArray();
            // Progress counts the themes already drawn. For example, 20 themes with 17 keys left
            // shows "3/20".
            progress.GetComponent<Text>().text = (WordsContainer.tablero9.Keys.Count - keys9.Length) + "/" + WordsContainer.tablero9.Keys.Count;

        }
        else if (sizeY == 12)
        {
            if (reset && !string.IsNullOrEmpty(PlayerPrefs.GetString("currentTema12", string.Empty)) && !next)
            {
                reset = false;
            }
            else
            {
                int rand = Random.Range(0, keys12.Length);
                PlayerPrefs.SetString("currentTema12", keys12[rand]);
                keys12 = RemoveElement(rand, keys12, 12);
                next = false;
            }
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("currentTema12", string.Empty)))
            {
                int rand = Random.Range(0, keys12.Length);
                PlayerPrefs.SetString("currentTema12", keys12[rand]);
                keys12 = RemoveElement(rand, keys12, 12);
            }
            currentTema12 = PlayerPrefs.GetString("currentTema12", string.Empty);
            wordlist = WordsContainer.tablero12[currentTema12].ToArray();
            progress.GetComponent<Text>().text = (WordsContainer.tablero12.Keys.Count - keys12.Length) + "/" + WordsContainer.tablero12.Keys.Count;
        }
    }


    /// <summary>
    /// Returns a copy of the array without the given index. The shortened list also goes to
    /// GD.Refine9 or GD.Refine12, chosen by size, and no call is made for other sizes.
    /// </summary>
    string[] RemoveElement(int index,string[] array, int size)
    {
        List<string> list = new List<string>(array);
        list.RemoveAt(index);
        if(size == 9)
        {
            GD.Refine9(list.ToArray());
        }
        else if(size == 12)
        {
            GD.Refine12(list.ToArray());
        }
        return list.ToArray();
    }

    /// <summary>
    /// Clears rawLetterMatrix, sorts wordlist by length and places words from the longest down.
    /// Each word gets up to 100 random tries, and a failed try moves to the next direction. After
    /// 100 failures the whole fill restarts through BasicFillWords. Finally, every unused cell gets
    /// a random letter.
    /// </summary>
    void FillWords()
    {
        
        rawLetterMatrix = new string[sizeX][];
        for(int i = 0; i < sizeX; i ++)
        {
            rawLetterMatrix[i] = new string[sizeY];
            for (int j = 0; j < sizeY; j++)
            {
                rawLetterMatrix[i][j] = string.Empty;
         
            }
        }
        // The sort reorders only wordlist. wordMatrix keeps wordlist2's order, which is why each
        // placed word is matched back to its word object by text.
        System.Array.Sort(wordlist, (x, y) => x.Length.CompareTo(y.Length));
        bool breakout = false;
        for (int i = wordlist.Length - 1; i >= 0; i--)
        {

            int length = wordlist[i].Length;
            int maxit = 0;
            bool encontre = false;
            int dir = 0;
            // Directions 0-3 run along a row or a column, and 4-7 take the diagonal branches.
            // Since Random.value >= 0.6 holds about 40% of the time, a word gets any direction 40%
            // of the time and a diagonal 60% of the time.
            if (allInline)
            {
                dir = Random.Range(4, 8);
                allInline = false;
            }
            else if (Random.value >= 0.6f)
            {
                dir = Random.Range(0, 8);
            }
            else
            {
                dir = Random.Range(4, 8);
            }
            while (!encontre)
            {
                
                int x = 0;
                int y = 0;
                maxit +=1;
                // After 100 tries, encontre ends this while loop and breakout marks the fill as
                // failed.
                if(maxit > 100)
                {
                    encontre = true;
                    breakout = true;
                }
                if (dir == 0 || dir == 1)
                {
                    
                    // After the ascending sort, indices 0-2 are the three shortest words. When
                    // placed along a row, they are kept to the outer thirds: rows 0-2 or 6-8 on a
                    // 9x9 board, and rows 0-3 or 8-11 on a 12x12 board.
                    if (i <= 2)
                    {
                        if(Random.value > 0.5f)
                        {
                            y = Random.Range(0, sizeY / 3);
                        }
                        else
                        {
                            y = Random.Range( 2 * sizeY / 3, sizeY);
                        }
                    }
                    else
                    {
                        y = Random.Range(0, sizeY);
                    }
                        
                    // Leaves room for the whole word along x. For example, a 5-letter word on 9
                    // columns starts at x = 0..4, so its last letter lands at most on x = 8.
                    x = Random.Range(0, sizeX - length + 1);
                    if (WS.CheckWordSize(x, y, dir, length, rawLetterMatrix))
                    {
                        

                        rawLetterMatrix =  WS.FillMatrix(x, y, dir, wordlist[i], rawLetterMatrix);

                        int w = -1;
                        for(int j = 0; j <wordMatrix.Length;j++)
                        {
                            // Compares the word object's text, with spaces and dots removed, to
                            // the placed word. If two entries share the same text, the last one
                            // gets these positions.
                            if (wordMatrix[j].GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text.Replace(" ", string.Empty).Replace(".", string.Empty).CompareTo(wordlist[i]) == 0)
                            {
                                w = j;
                            }
                            
                        }
                        if(w < 0)
                        {
                            // In this branch, a placed word with no matching word object pauses
                            // the editor player.
                            Debug.Break();
                        }
                        else
                        {
                            wordMatrix[w].GetComponent<WordScript>().positions =  WS.GetMatrixPositions(x, y, dir, wordlist[i]);
                        }
                        encontre = true;
                    }
                    

                }
                else if (dir == 2 || dir == 3)
                {
                    // Same outer-thirds rule as above, applied to columns for words placed along a
                    // column.
                    if (i <= 2)
                    {
                        if (Random.value > 0.5f)
                        {
                            x = Random.Range(0, sizeX / 3);
                        }
                        else
                        {
                            x = Random.Range(2 * sizeX / 3, sizeX);
                        }
                    }
                    else
                    {
                        x = Random.Range(0, sizeX);
                    }
                    y = Random.Range(0, sizeY - length + 1);
                    if (WS.CheckWordSize(x, y, dir, length, rawLetterMatrix))
                    {
                        

                        rawLetterMatrix = WS.FillMatrix(x, y, dir, wordlist[i], rawLetterMatrix);

                        int w = -1;
                        for (int j = 0; j < wordMatrix.Length; j++)
                        {
                            if (wordMatrix[j].GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text.Replace(" ", string.Empty).Replace(".", string.Empty).CompareTo(wordlist[i]) == 0)
                            {
                                w = j;
                            }

                        }
                        if (w >= 0)
                        {
                            wordMatrix[w].GetComponent<WordScript>().positions = WS.GetMatrixPositions(x, y, dir, wordlist[i]);
                        }

                        
                        encontre = true;
                    }
                    

                }
                else if (dir == 4 || dir == 5)
                {
                    // Both ranges leave length cells of room, so this diagonal fits when it grows
                    // toward higher x and y.
                    x = Random.Range(0, sizeX - length + 1);
                    y = Random.Range(0, sizeY - length + 1);
                    if (WS.CheckWordSize(x, y, dir, length, rawLetterMatrix))
                    {
                        
                        

                        rawLetterMatrix = WS.FillMatrix(x, y, dir, wordlist[i], rawLetterMatrix);

                        int w = -1;
                        for (int j = 0; j < wordMatrix.Length; j++)
                        {
                            if (wordMatrix[j].GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text.Replace(" ", string.Empty).Replace(".", string.Empty).CompareTo(wordlist[i]) == 0)
                            {
                                w = j;
                            }

                        }
                        if (w >= 0)
                        {
                            wordMatrix[w].GetComponent<WordScript>().positions = WS.GetMatrixPositions(x, y, dir, wordlist[i]);
                        }
                        
                        encontre = true;
                    }

                }
                else
                {
                    // Here x starts at length - 1 or above, so a word can extend toward lower x.
                    // For example, a 5-letter word on 9 columns starts at x = 4..8.
                    x = Random.Range(length-1, sizeX);
                    y = Random.Range(0, sizeY - length + 1);
                    if (WS.CheckWordSize(x, y, dir, length, rawLetterMatrix))
                    {
                        

                        rawLetterMatrix = WS.FillMatrix(x, y, dir, wordlist[i], rawLetterMatrix);

                        int w = -1;
                        for (int j = 0; j < wordMatrix.Length; j++)
                        {
                            if (wordMatrix[j].GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().text.Replace(" ", string.Empty).Replace(".", string.Empty).CompareTo(wordlist[i]) == 0)
                            {
                                w = j;
                            }

                        }
                        if (w >= 0)
                        {
                            wordMatrix[w].GetComponent<WordScript>().positions = WS.GetMatrixPositions(x, y, dir, wordlist[i]);
                        }
                        
                        encontre = true;
                    }
                }
                // Moves to the next direction, wrapping from 7 to 0, so the retries cycle through
                // all 8 directions.
                dir++;
                if(dir > 7)
                {
                    dir = 0;
                }
            }
            if (breakout)
            {
                // Setting i to 0 lets the loop's i-- take it to -1, which abandons the remaining
                // words.
                i = 0;
            }
           

        }

        if (breakout)
        {
            // Restarts placement from an empty grid.
            BasicFillWords();
        }

        for (int i = 0; i < sizeX; i++)
        {
            for (int j = 0; j < sizeY; j++)
            {
                // Empty cells are those no placed word wrote to, and they get random filler
                // letters.
                if (rawLetterMatrix[i][j] == string.Empty)
                {
                    rawLetterMatrix[i][j] = letters[Random.Range(0, letters.Length)].ToUpper();
                }
            }
        }
    }
    /// <summary>
    /// Counts the restarts and stops at the 100th. In that case the calling FillWords goes on to
    /// fill the empty cells with random letters, and the words it could not place get no new
    /// positions.
    /// </summary>
    void BasicFillWords()
    {
        test += 1;
        if(test == 100)
        {
            return;
        }
        FillWords();
    }
    

    // Update is called once per frame
    void Update () {
        
        // Each time startingIndex advances, it reveals one line of letters and the word at that
        // index. Frames before the interval elapses count as busy. Reveal ends at the first tick
        // that shows nothing: for example, a 9x9 board with 10 words reveals something on ticks
        // 0-9 and stops on tick 10.
        if (starting)
        {
            bool containsSomething = false;
            startingTimer += Time.deltaTime;
            if (startingTimer >= startingTimerInterval)
            {
                if (letterMatrix.Length > startingIndex)
                {
                    // Reads letterMatrix[j][startingIndex] with j bounded by the row length, which
                    // matches the [x][y] layout because both board sizes are square.
                    for (int j = 0; j < letterMatrix[startingIndex].Length; j++)
                    {
                        if (letterMatrix[j][startingIndex] != null)
                        {
                            letterMatrix[j][startingIndex].SetActive(true);
                            letterMatrix[j][startingIndex].GetComponent<Animator>().Play("LetterAnim");
                            containsSomething = true;
                        }
                    }
                }
                if (wordMatrix.Length > startingIndex)
                {
                    if (wordMatrix[startingIndex] != null)
                    {
                        wordMatrix[startingIndex].SetActive(true);
                        wordMatrix[startingIndex].GetComponent<Animator>().Play("LetterAnim");
                        containsSomething = true;
                    }
                }
                startingIndex++;
                startingTimer = 0;
            }
            else
            {
                containsSomething = true;
            }
            if (!containsSomething)
            {
                starting = false;
            }
        }

        

        if (finishing)
        {
            finishingTimer += Time.deltaTime;
            
            // From finishingTimerInit onward, every frame plays the exit animations and lowers the
            // selectors' alpha by deltaTime / finishingTImerMax. For example, with an init of 1 s
            // and a max of 3 s, an opaque selector fades over 2 s down to about 0.33.
            if(finishingTimer >= finishingTimerInit)
            {
                for(int i = 0; i<letterMatrix.Length;i++)
                {
                    for(int j = 0; j < letterMatrix[i].Length;j++)
                    {
                        letterMatrix[i][j].GetComponent<Animator>().Play("LetterOut");
                    }
                }
                if (title != null)
                {
                    title.GetComponent<Animator>().Play("LetterOut");
                }
                for (int i = 0; i < wordMatrix.Length; i++)
                {
                    wordMatrix[i].GetComponent<Animator>().Play("LetterOut");
                }
                for (int i = 0; i < selectorArray.Count;i++)
                {
                    // The fade reads only the start part's colour and then writes the same colour
                    // to all three parts of each selector.
                    Color color = (selectorArray[i] as GameObject).GetComponent<SelectorController>().inicio.GetComponent<Image>().color;
                    color.a -= Time.deltaTime / finishingTImerMax;
                    if (color.a < 0)
                    {
                        color.a = 0;
                    }
                    (selectorArray[i] as GameObject).GetComponent<SelectorController>().inicio.GetComponent<Image>().color = color;
                    (selectorArray[i] as GameObject).GetComponent<SelectorController>().fin.GetComponent<Image>().color = color;
                    (selectorArray[i] as GameObject).GetComponent<SelectorController>().centro.GetComponent<Image>().color = color;
                }
            }
            if(finishingTimer >= finishingTImerMax)
            {


                // next is set before StartBoard so that CheckSize draws a new theme rather than
                // reusing the stored one.
                if (GD.CheckProgress(sizeX))
                {
                    next = true;
                    finishing = false;
                    finishingTimer = 0;
                    popUp.SendMessage("FromGame");
                }
                else
                {
                    next = true;
                    finishing = false;
                    finishingTimer = 0;
                    StartBoard();
                }
            }
        }

        // The board finishes once every existing word object has encontrado set. The Unity object
        // check skips destroyed entries, and an empty wordMatrix never triggers finishing.
        if (!starting && !finishing && wordMatrix.Length > 0)
        {
            bool FoundAll = true;
            for(int i = 0; i< wordMatrix.Length; i++)
            {
                if(wordMatrix[i] )
                {
                    if (!wordMatrix[i].GetComponent<WordScript>().encontrado)
                    {
                        FoundAll = false;
                    }
                }
                
            }

            if (FoundAll && !next)
            {
                finishing = true;
            }
        }
	}

    /// <summary>
    /// Public entry point that ends the current board at once. It returns to the menu through
    /// returnButton when GD.CheckProgress is true for this size, and otherwise builds a board with
    /// a new theme.
    /// </summary>
    public void Continuar()
    {
        if (GD.CheckProgress(sizeX))
        {
            next = true;
            finishing = false;
            finishingTimer = 0;
            returnButton.SendMessage("LoadMenu");
        }
        else
        {
            next = true;
            finishing = false;
            finishingTimer = 0;
            StartBoard();
        }
    }

    /// <summary>
    /// Only the first press sets the anchor. isDown has to be set before ExecuteEnter, which
    /// returns early without it, and passing the anchor highlights just that single cell.
    /// </summary>
    void ExecuteDown(Vector2 position)
    {
        if (!isDown)
        {
            selected = position;
        }

        isDown = true;
        ExecuteEnter(selected);
        

    }
    /// <summary>
    /// Clears every highlight and destroys any unmatched selector. A matched selector was already
    /// moved into selectorArray and currentSelector cleared, so it survives the release.
    /// </summary>
    void ExecuteUp(Vector2 position)
    {
        for (int i = 0; i < sizeX; i++)
        {
            for (int j = 0; j < sizeY; j++)
            {
                letterMatrix[i][j].GetComponent<LetterScript>().noSelected.SetActive(true);
                letterMatrix[i][j].GetComponent<LetterScript>().selected.SetActive(false);

            }
        }
        isDown = false;

        if(currentSelector!=null)
        {
            Destroy(currentSelector);
        }

    }
    /// <summary>
    /// Highlights the line from the anchor to the pointer and checks it against each unfound word.
    /// Pointer cells outside the anchor's row, column or diagonal are ignored, so the last valid
    /// highlight stays in place.
    /// </summary>
    void ExecuteEnter(Vector2 position)
    {
        if (!isDown)
        {
            return;
        }

        if (position.x == selected.x || position.y == selected.y || WS.CalculateDiagonal(selected,position))
        {
            for (int i = 0; i < sizeX; i++)
            {
                for (int j = 0; j < sizeY; j++)
                {
                    letterMatrix[i][j].GetComponent<LetterScript>().noSelected.SetActive(true);
                    letterMatrix[i][j].GetComponent<LetterScript>().selected.SetActive(false);

                }
            }

            Vector2[] matrix;
            // Pointing back at the anchor gives a one-cell selection, so there is no call to
            // CalculateSelectedArray.
            if (selected.x == position.x && position.y == selected.y)
            {
                matrix = new Vector2[1];
                matrix[0].x = selected.x;
                matrix[0].y = selected.y;
            }
            else
            {
               matrix = WS.CalculateSelectedArray(position, selected);
            }
            letterMatrix[(int)selected.x][(int)selected.y].GetComponent<LetterScript>().noSelected.SetActive(false);
            letterMatrix[(int)selected.x][(int)selected.y].GetComponent<LetterScript>().selected.SetActive(true);

            for (int j = 0; j < matrix.Length; j++)
            {
                letterMatrix[(int)matrix[j].x][(int)matrix[j].y].GetComponent<LetterScript>().noSelected.SetActive(false);
                letterMatrix[(int)matrix[j].x][(int)matrix[j].y].GetComponent<LetterScript>().selected.SetActive(true);
            }

            bool corresponde = false;
            
            for (int i = 0; i < wordMatrix.Length; i++)
            {
                bool correcto = true;
                for (int j = 0; j < matrix.Length; j++)
                {

                    // A word can only match when its position count equals the selection length
                    // and it is not already found.
                    if (wordMatrix[i].GetComponent<WordScript>().positions.Length == matrix.Length && !wordMatrix[i].GetComponent<WordScript>().encontrado)
                    {

                        // Each index is compared with the same index of the selection and with its
                        // mirrored index, so a word matches whether it is dragged from its first
                        // letter or from its last.
                        if (wordMatrix[i].GetComponent<WordScript>().positions[j].x != matrix[j].x || wordMatrix[i].GetComponent<WordScript>().positions[j].y != matrix[j].y)
                        {
                            if (wordMatrix[i].GetComponent<WordScript>().positions[j].x != matrix[matrix.Length - j - 1].x || wordMatrix[i].GetComponent<WordScript>().positions[j].y != matrix[matrix.Length - j - 1].y)
                            {
                                correcto = false;
                            }

                        }
                    }
                    else
                    {
                            correcto = false;
                    }

                }
                if (correcto)
                {
                    corresponde = true;
                    wordMatrix[i].GetComponent<WordScript>().encontrado = true;
                    Color color = currentSelector.GetComponent<SelectorController>().inicio.GetComponent<Image>().color;
                    color.a = 1f;
                    wordMatrix[i].GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().color = color;
                    wordMatrix[i].GetComponent<WordScript>().text.GetComponent<TextMeshProUGUI>().fontStyle = FontStyles.Underline;
                    wordMatrix[i].GetComponent<Animator>().Play("LetterCorrecto");

                }
            }
            
            if (currentSelector != null)
            {
                // The rotation is -atan2(dy, dx) in degrees minus 90, with d taken as anchor minus
                // pointer. A pointer 3 cells to the right gives -(180) - 90 = -270 degrees. A
                // pointer 3 cells along +y, which is lower on screen, gives -(-90) - 90 = 0
                // degrees.
                currentSelector.transform.eulerAngles = new Vector3(0,0,Mathf.Atan2(selected.y - position.y, selected.x - position.x) * 180 / Mathf.PI * -1 - 90);
                // cantidad receives the number of selected cells.
                currentSelector.GetComponent<SelectorController>().cantidad = matrix.Length;
                currentSelector.transform.localPosition = letterMatrix[(int)selected.x][(int)selected.y].transform.localPosition;

            }
            else
            {
                currentSelector = Instantiate(selectorPrefab, selectorContainer.transform);
                currentSelector.transform.localPosition = letterMatrix[(int)selected.x][(int)selected.y].transform.localPosition;
                currentSelector.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(selected.y - position.y, selected.x - position.x) * 180 / Mathf.PI * -1 - 90);
                currentSelector.GetComponent<SelectorController>().cantidad = matrix.Length;
                currentSelector.transform.localPosition = letterMatrix[(int)selected.x][(int)selected.y].transform.localPosition;
            }
            // A match keeps the selector, ends the drag by clearing isDown and plays the success
            // animation on the matched letters.
            if (corresponde)
            {
                
                selectorArray.Add(currentSelector);
                currentSelector = null;
                isDown = false;
                for(int j = 0; j < matrix.Length; j++)
                {
                    letterMatrix[(int)matrix[j].x][(int)matrix[j].y].GetComponent<Animator>().Play("LetterCorrecto");
                }
            }

        }

         
    }

    /// <summary>
    /// Draws and keeps a selector from the current anchor to the given cell, with the same geometry
    /// as ExecuteEnter but no word check. StartBoard uses it to outline every placed word.
    /// </summary>
    void Testing(Vector2 position)
    {
        Vector2[] matrix = WS.CalculateSelectedArray(position, selected);
        if (currentSelector != null)
        {
            currentSelector.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(selected.y - position.y, selected.x - position.x) * 180 / Mathf.PI * -1 - 90);
            currentSelector.GetComponent<SelectorController>().cantidad = matrix.Length;
            currentSelector.transform.localPosition = letterMatrix[(int)selected.x][(int)selected.y].transform.localPosition;
        }
        else
        {
            currentSelector = Instantiate(selectorPrefab, selectorContainer.transform);
            currentSelector.transform.localPosition = letterMatrix[(int)selected.x][(int)selected.y].transform.localPosition;
            currentSelector.transform.eulerAngles = new Vector3(0, 0, Mathf.Atan2(selected.y - position.y, selected.x - position.x) * 180 / Mathf.PI * -1 - 90);
            currentSelector.GetComponent<SelectorController>().cantidad = matrix.Length;
            currentSelector.transform.localPosition = letterMatrix[(int)selected.x][(int)selected.y].transform.localPosition;
        }
        selectorArray.Add(currentSelector);
        currentSelector = null;
    }
}
