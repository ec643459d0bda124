/*
 * Checks the game's rules without a scene. WS methods are called on small grids, GD methods on
 * cleared PlayerPrefs, and WordsContainer lists are checked for size and spelling. Parallel runs
 * are turned off for the whole assembly because these tests and JobsTests share static
 * PlayerPrefs, console and word lists.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class WSTests
{
    /// <summary>
    /// Builds size rows of size empty strings, indexed [x][y] as the assertions read them.
    /// </summary>
    static string[][] Empty(int size)
    {
        return Enumerable.Range(0, size).Select(i => Enumerable.Repeat("", size).ToArray()).ToArray();
    }

    /// <summary>
    /// A single letter at (4,4). Each direction code is tried with one run that should pass and one
    /// that should hit the letter.
    /// </summary>
    [Fact]
    public void CheckWordSizeSeesOccupiedSquaresInEachDirection()
    {
        string[][] matrix = Empty(9);
        matrix[4][4] = "A";
        Assert.True(WS.CheckWordSize(0, 0, 0, 9, matrix));
        Assert.False(WS.CheckWordSize(2, 4, 1, 3, matrix));
        Assert.True(WS.CheckWordSize(3, 0, 2, 9, matrix));
        Assert.False(WS.CheckWordSize(4, 0, 3, 5, matrix));
        Assert.True(WS.CheckWordSize(0, 1, 4, 8, matrix));
        Assert.False(WS.CheckWordSize(1, 1, 5, 4, matrix));
        Assert.True(WS.CheckWordSize(8, 1, 6, 8, matrix));
        Assert.False(WS.CheckWordSize(6, 2, 7, 3, matrix));
    }

    /// <summary>
    /// Each word is read back in grid order, so a code that writes in reverse shows it backwards.
    /// MAR reads R, A, M from [0][1].
    /// </summary>
    [Fact]
    public void FillMatrixWritesWordsForwardAndReversed()
    {
        string[][] matrix = WS.FillMatrix(0, 0, 0, "SOL", Empty(9));
        matrix = WS.FillMatrix(0, 1, 3, "MAR", matrix);
        matrix = WS.FillMatrix(8, 0, 6, "PAN", matrix);
        matrix = WS.FillMatrix(2, 2, 5, "OLA", matrix);
        Assert.Equal(new[] { "S", "O", "L" }, new[] { matrix[0][0], matrix[1][0], matrix[2][0] });
        Assert.Equal(new[] { "R", "A", "M" }, new[] { matrix[0][1], matrix[0][2], matrix[0][3] });
        Assert.Equal(new[] { "P", "A", "N" }, new[] { matrix[8][0], matrix[7][1], matrix[6][2] });
        Assert.Equal(new[] { "A", "L", "O" }, new[] { matrix[2][2], matrix[3][3], matrix[4][4] });
    }

    /// <summary>
    /// Each expected array starts at the second argument and steps one square at a time to the
    /// first. Here (2,2) and (4,2) give (4,2),(3,2),(2,2).
    /// </summary>
    [Fact]
    public void CalculateSelectedArrayRunsFromTheSelectedLetterToThePointer()
    {
        Assert.Equal(new[] { (4f, 2f), (3f, 2f), (2f, 2f) }, Pairs(WS.CalculateSelectedArray(new Vector2(2, 2), new Vector2(4, 2))));
        Assert.Equal(new[] { (1f, 0f), (1f, 1f), (1f, 2f) }, Pairs(WS.CalculateSelectedArray(new Vector2(1, 2), new Vector2(1, 0))));
        Assert.Equal(new[] { (0f, 0f), (1f, 1f), (2f, 2f) }, Pairs(WS.CalculateSelectedArray(new Vector2(2, 2), new Vector2(0, 0))));
        Assert.Equal(new[] { (3f, 0f), (2f, 1f), (1f, 2f) }, Pairs(WS.CalculateSelectedArray(new Vector2(1, 2), new Vector2(3, 0))));
        Assert.Equal(new[] { (1f, 2f), (2f, 1f), (3f, 0f) }, Pairs(WS.CalculateSelectedArray(new Vector2(3, 0), new Vector2(1, 2))));
    }

    /// <summary>
    /// Turns vectors into tuples so xUnit compares coordinates by value.
    /// </summary>
    static (float, float)[] Pairs(Vector2[] positions)
    {
        return positions.Select(p => (p.x, p.y)).ToArray();
    }

    /// <summary>
    /// Only equal x and y distances count as diagonal: (1,1) to (4,4) moves 3 each way, while (0,0)
    /// to (1,2) moves 1 and 2.
    /// </summary>
    [Fact]
    public void CalculateDiagonalAcceptsOnlyFortyFiveDegrees()
    {
        Assert.True(WS.CalculateDiagonal(new Vector2(1, 1), new Vector2(4, 4)));
        Assert.True(WS.CalculateDiagonal(new Vector2(5, 1), new Vector2(2, 4)));
        Assert.False(WS.CalculateDiagonal(new Vector2(0, 0), new Vector2(1, 2)));
    }
}

public class GDTests
{
    /// <summary>
    /// These tests read and write PlayerPrefs directly, so each starts with it cleared.
    /// </summary>
    public GDTests()
    {
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void CheckWordsSavesTheThemesOnceAndKeepsSavedProgress()
    {
        // The first call on empty prefs stores every theme of both sizes. After Refine9 leaves two
        // themes, a second call keeps those two instead of restoring the full list.
        GD.CheckWords();
        Assert.Equal(WordsContainer.tablero9.Count, PlayerPrefs.GetInt("cantidad9", 0));
        Assert.Equal(WordsContainer.tablero12.Keys.Last(), PlayerPrefs.GetString("key12_" + (WordsContainer.tablero12.Count - 1), ""));
        GD.Refine9(new[] { "Frutas", "Colores" });
        GD.CheckWords();
        Assert.Equal(2, PlayerPrefs.GetInt("cantidad9", 0));
        Assert.Equal("Colores", PlayerPrefs.GetString("key9_1", ""));
    }

    [Fact]
    public void RefineSavesTheUnplayedThemesOfEachSize()
    {
        // Each size is saved under its own keys, in the order given, so the third 12x12 theme is
        // key12_2.
        GD.Refine9(new[] { "Frutas" });
        GD.Refine12(new[] { "Flores", "Aves", "Ciudad" });
        Assert.Equal(1, PlayerPrefs.GetInt("cantidad9", 0));
        Assert.Equal(3, PlayerPrefs.GetInt("cantidad12", 0));
        Assert.Equal("Ciudad", PlayerPrefs.GetString("key12_2", ""));
    }

    [Fact]
    public void CheckProgressLocksAfterAHundredBoardsUntilAPackIsBought()
    {
        // The lists are loaded first because the counts below come from them.
        WordsContainer.LoadWords();
        int count = WordsContainer.tablero9.Count;
        // With 99 themes played the size is open, and with 100 it locks. A 12x12 list with nothing
        // played stays open, and a bought 9x9 pack reopens 9x9.
        PlayerPrefs.SetInt("cantidad9", count - 99);
        Assert.False(GD.CheckProgress(9));
        PlayerPrefs.SetInt("cantidad9", count - 100);
        Assert.True(GD.CheckProgress(9));
        PlayerPrefs.SetInt("cantidad12", WordsContainer.tablero12.Count);
        Assert.False(GD.CheckProgress(12));
        PlayerPrefs.SetInt("comprado9x9", 1);
        Assert.False(GD.CheckProgress(9));
    }
}

public class WordListTests
{
    [Theory]
    [InlineData(9)]
    [InlineData(12)]
    public void EveryThemeFitsItsBoard(int size)
    {
        WordsContainer.LoadWords();
        Palabras tablero = size == 9 ? WordsContainer.GetTablero9() : WordsContainer.tablero12;
        // Each size needs more than 100 themes so the 100-board limit can be reached.
        Assert.True(tablero.Count > 100);
        foreach (var tema in tablero)
        {
            // 9x9 themes hold 6 to 8 words and 12x12 themes 8 to 10, with no word repeated.
            Assert.InRange(tema.Value.Count, size == 9 ? 6 : 8, size == 9 ? 8 : 10);
            Assert.Equal(tema.Value.Count, tema.Value.Distinct().Count());
            foreach (string word in tema.Value)
            {
                // Only lower-case letters, ñ and spaces are allowed. Without spaces a word has 2
                // to size letters, so it fits in a single line of the board.
                Assert.Matches("^[a-zñ ]+$", word);
                Assert.InRange(word.Replace(" ", "").Length, 2, size);
            }
        }
    }
}
