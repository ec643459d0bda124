/*
 * Keeps a list of word keys in PlayerPrefs, with the count under "cantidad9" or "cantidad12" and
 * each key under "key9_" or "key12_" followed by its zero-based index. CheckWords loads
 * WordsContainer and seeds each list from the board keys only when its stored count is zero, so a
 * list is written once until its count is cleared. Refine9 and Refine12 overwrite the count and
 * rewrite keys from index 0. CheckProgress compares the full board key count with the stored count
 * against the number of bought packs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GD
{
    public GD()
    {

    }

    public static void CheckWords()
    {
         WordsContainer.LoadWords();
        // A count of zero means no list has been stored yet, either on first run or after
        // PlayerPrefs was cleared, so every board key is written.
        int cantidad = PlayerPrefs.GetInt("cantidad9", 0);
        if (cantidad == 0)
        {
            PlayerPrefs.SetInt("cantidad9", WordsContainer.tablero9.Keys.Count);
            int counter = 0;
            foreach (var x in WordsContainer.tablero9.Keys)
            {
                PlayerPrefs.SetString("key9_" + counter, x);
                counter += 1;
            }

        }

        cantidad = PlayerPrefs.GetInt("cantidad12", 0);
        if (cantidad == 0)
        {

            PlayerPrefs.SetInt("cantidad12", WordsContainer.tablero12.Keys.Count);
            int counter = 0;
            foreach (var x in WordsContainer.tablero12.Keys)
            {
                PlayerPrefs.SetString("key12_" + counter, x);
                counter += 1;
            }
        }
            
    }

    public static void Refine9(string[] key9)
    {
        // The count becomes the new array length. Keys are rewritten from index 0, so with an
        // empty array only the count changes, to zero.
        PlayerPrefs.SetInt("cantidad9", key9.Length);
        int counter = 0;
        foreach (var x in key9)
        {
            PlayerPrefs.SetString("key9_" + counter, x);
            counter += 1;
        }


    }  

    public static void Refine12(string[] key12)
    {

        PlayerPrefs.SetInt("cantidad12", key12.Length);
        int counter = 0;
        foreach (var x in key12)
        {
            PlayerPrefs.SetString("key12_" + counter, x);
            counter += 1;
        }
    }

    /// <summary>
    /// Returns true when the board key count minus the stored count reaches 100 for each pack
    /// level. Example: with 250 keys, 150 stored and nothing bought, 250 - 150 = 100 &gt;= (0 + 1)
    /// * 100, so it returns true. Any size other than 9 or 12 leaves monto at 0.
    /// </summary>
    public static bool CheckProgress(int size)
    {
        int monto = 0;
        if(size == 9)
        {
            monto = WordsContainer.tablero9.Keys.Count;
        }
        else if(size == 12)
        {
            monto = WordsContainer.tablero12.Keys.Count;
        }
        if (monto - PlayerPrefs.GetInt("cantidad" + size, 0) >= (PlayerPrefs.GetInt("comprado" + size + "x" + size, 0) + 1) * 100)
        {
            return true;
        }
        return false;
    }

       
}
