/*
 * Static helpers for a word grid held as a jagged string array indexed [x][y], where an empty
 * string marks a free cell. CheckWordSize, FillMatrix and GetMatrixPositions share one direction
 * code: 0–1 run along +x, 2–3 along +y, 4–5 along +x and +y together, and any other code along −x
 * with +y. FillMatrix writes the word forward for 0, 2, 4 and 6 and reversed otherwise,
 * overwriting cells in place, so CheckWordSize must pass for the same start, code and length
 * first. For a drag between two cells, CalculateDiagonal tests whether a slanted drag is a 45°
 * line, and CalculateSelectedArray lists the cells it covers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using TMPro;
using System;

/// <summary>
/// Holds no state; the matrix passed in is the only shared data, and only FillMatrix changes it.
/// </summary>
public class WS
{
    /// <summary>
    /// For empty word square check out
    /// </summary>
    /// <param name="positionX">The X position of the word.</param>
    /// <param name="positionY">The Y position of the word.</param>
    /// <param name="type">The word direction. 0 and 1 run along X, 2 and 3 along Y, 4 and 5 diagonally down, the others diagonally up.</param>
    /// <param name="lenght">Word lenght.</param>
    /// <param name="rawLetterMatrix">In-game words matrix.</param>
    /// <returns><c>true</c>, if succesful returned <c>false</c> otherwise.</returns>
    public static bool CheckWordSize(int positionX, int positionY, int type, int lenght, string[][] rawLetterMatrix)
    {
        // Each branch only reads cells, so callers must keep the start and length inside the
        // matrix; a run that leaves it throws an index exception rather than returning false.
        if (type == 0 || type == 1)
        {
            for (int i = positionX; i < positionX + lenght; i++)
            {
                //The position is occupied
                if (rawLetterMatrix[i][positionY] != "")
                {
                    // Stops at the first occupied cell; a null cell also differs from the empty
                    // string and counts as occupied.
                    return false;
                }
            }
        }
        else if (type == 2 || type == 3)
        {
            for (int j = positionY; j < positionY + lenght; j++)
            {
                //The position is occupied
                if (rawLetterMatrix[positionX][j] != "")
                {
                    return false;
                }
            }
        }
        else if (type == 4 || type == 5)
        {
            for (int i = 0; i < lenght; i++)
            {
                //The position is occupied
                if (rawLetterMatrix[i + positionX][i + positionY] != "")
                {
                    return false;
                }
            }
        }
        else
        {
            // Covers 6 and every other code, negatives included, walking x down and y up; e.g.
            // start (5,0) with length 3 checks (5,0), (4,1) and (3,2).
            for (int i = 0; i < lenght; i++)
            {
                //The position is occupied
                if (rawLetterMatrix[positionX - i][positionY + i] != "")
                {
                    return false;
                }
            }            
        }

        // True only when every cell of the run is empty; a length of zero or less checks nothing
        // and also returns true.
        return true;
    }

    /// <summary>
    /// Gets the selection array matrix data from the selection zone.
    /// </summary>
    public static Vector2[] CalculateSelectedArray(Vector2 position, Vector2 selected)
    {
        // The list runs from selected back to position, both ends included, and the coordinate
        // tests use exact float equality. If position equals selected, this branch returns that
        // one cell. E.g. position (2,1), selected (2,4): |4−1|+1 = 4 cells with y = 4, 3, 2, 1.
        if (position.x == selected.x)
        {
            Vector2[] positions = new Vector2[(int)System.Math.Abs(selected.y - position.y) + 1];

            for (int i = 0; i < positions.Length; i++)
            {
                positions[i].x = selected.x;

                if (selected.y - position.y > 0)
                {
                    positions[i].y = selected.y - i;                
                }
                else
                {
                    positions[i].y = selected.y + i;
                }
            }

            return positions;
        }
        else if (position.y == selected.y)
        {
             // Horizontal drag, mirrored: position (5,3), selected (2,3) gives x = 2, 3, 4, 5.
             Vector2[] positions = new Vector2[(int)System.Math.Abs(selected.x - position.x) + 1];

            for (int i = 0; i < positions.Length; i++)
            {
                positions[i].y = selected.y;

                if (selected.x - position.x > 0)
                {
                    positions[i].x = selected.x - i;                
                }
                else
                {
                    positions[i].x = selected.x + i;
                }
            }

            return positions;
        }
        else
        {
            // Both coordinates differ here, so one of the four sign branches below always fills
            // the array. The length comes from x alone, so the cells follow the drag only when
            // |dx| equals |dy|, which is what CalculateDiagonal tests.
            Vector2[] positions = new Vector2[(int)System.Math.Abs(selected.x - position.x) + 1];

            if (selected.x - position.x > 0 && selected.y - position.y > 0)
            {
                for (int i = 0; i < positions.Length; i++)
                {
                    positions[i].y = selected.y - i;
                    positions[i].x = selected.x - i;                
                }
            }
            else if (selected.x - position.x < 0 && selected.y - position.y < 0)
            {
                for (int i = 0; i < positions.Length; i++)
                {
                    positions[i].y = selected.y + i;
                    positions[i].x = selected.x + i;                
                }
            }
            else if (selected.x - position.x > 0 && selected.y - position.y < 0)
            {
                // E.g. position (1,5), selected (3,3) gives (3,3), (2,4), (1,5).
                for (int i = 0; i < positions.Length; i++)
                {
                    positions[i].y = selected.y + i;
                    positions[i].x = selected.x - i;                
                }            
            }
            else if (selected.x - position.x < 0 && selected.y - position.y > 0)
            {
                for (int i = 0; i < positions.Length; i++)
                {
                    positions[i].y = selected.y - i;
                    positions[i].x = selected.x + i;                
                }            
            }

            return positions;
        }        
    }

    public static bool CalculateDiagonal(Vector2 start, Vector2 end)
    {        
        // Float division, so a horizontal drag gives infinity and equal points give NaN; neither
        // equals 1, so both return false instead of throwing. E.g. (1,1) to (4,4) gives 3/3 = 1,
        // true; (1,1) to (4,3) gives 1.5, false.
        float xD = System.Math.Abs(start.x - end.x) / System.Math.Abs(start.y - end.y);

        if (xD == 1.0f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes one single-character string per cell into the array passed in and returns that same
    /// array. It overwrites whatever is there, so the run must first pass CheckWordSize and lie
    /// inside the matrix.
    /// </summary>
    public static string[][] FillMatrix(int positionX, int positionY, int type, string word, string[][] rawLetterMatrix)
    {
        if (type == 0 || type == 1)
        {
            if (type == 0)
            {
                for (int i = 0; i < word.Length; i++)
                {
                    rawLetterMatrix[positionX + i][positionY] = "" + word.ToCharArray()[i];
                }
            }
            else
            {
                for (int i = 0; i < word.Length; i++)
                {
                    // Odd codes walk the same cells but read the word backwards: "CAT" with code 1
                    // at (2,0) puts T at (2,0), A at (3,0) and C at (4,0).
                    rawLetterMatrix[positionX + i][positionY] = "" + word.ToCharArray()[word.Length - i - 1];
                }
            }
        }
        else if (type == 2 || type == 3)
        {
            if (type == 2)
            {
                for (int i = 0; i < word.Length; i++)
                {
                    rawLetterMatrix[positionX][positionY + i] = "" + word.ToCharArray()[i];
                }
            }
            else
            {
                for (int i = 0; i < word.Length; i++)
                {
                    rawLetterMatrix[positionX][positionY + i] = "" + word.ToCharArray()[word.Length - i - 1];
                }
            }
        }
        else if (type == 4 || type == 5)
        {
            if (type == 4)
            {
                for (int i = 0; i < word.Length; i++)
                {
                    rawLetterMatrix[i + positionX][positionY + i] = "" + word.ToCharArray()[i];
                }
            }
            else
            {
                for (int i = 0; i < word.Length; i++)
                {
                    rawLetterMatrix[i + positionX][positionY + i] = "" + word.ToCharArray()[word.Length - i - 1];
                }            
            }
        }
        else if (type == 6)
        {
            for (int i = 0; i < word.Length; i++)
            {
                rawLetterMatrix[positionX - i][positionY + i] = "" + word.ToCharArray()[i];
            }          
        }
        else
        {
            // Any code other than 0 to 6 lands here and writes the word reversed along the −x/+y
            // diagonal.
            for (int i = 0; i < word.Length; i++)
            {
                rawLetterMatrix[positionX - i][positionY + i] = "" + word.ToCharArray()[word.Length - i - 1];
            }             
        }

        return rawLetterMatrix;
    }

    /// <summary>
    /// Lists the cells FillMatrix would write for the same arguments, in walking order from the
    /// start cell, using only the word's length. Forward and reversed codes give identical lists,
    /// so for a reversed word positions[i] holds word[Length−1−i]: in the CAT example positions[0]
    /// is (2,0), which holds T.
    /// </summary>
    public static Vector2[] GetMatrixPositions(int positionX, int positionY, int type, string word)
    {
        Vector2[] positions = new Vector2[word.Length];

        if (type == 0 || type == 1)
        {
            if (type == 0)
            {
                for (int i = 0; i < word.Length; i++)
                {
                    positions[i] = new Vector2(positionX + i, positionY);
                }
            }
            else
            {
                for (int i = 0; i < word.Length; i++)
                {
                    positions[i] = new Vector2(positionX + i, positionY);
                }
            }
        }
        else if (type == 2 || type == 3)
        {
            if (type == 2)
            {
                for (int i = 0; i < word.Length; i++)
                {
                    positions[i] = new Vector2(positionX, positionY + i);
                }
            }
            else
            {
                for (int i = 0; i < word.Length; i++)
                {
                    positions[i] = new Vector2(positionX, positionY + i);
                }
            }
        }
        else if (type == 4 || type == 5)
        {
            if (type == 4)
            {
                for (int i = 0; i < word.Length; i++)
                {
                    positions[i] = new Vector2(i + positionX, positionY + i);
                }
            }
            else
            {
                for (int i = 0; i < word.Length; i++)
                {
                    positions[i] = new Vector2(i + positionX, positionY + i);
                }            
            }
        }
		else if (type == 6)
        {
            for (int i = 0; i < word.Length; i++)
            {
                positions[i] = new Vector2(positionX - i, positionY + i);
            }            
        }
		else
        {
            // Same cells as code 6; every other code, negatives included, walks −x/+y here too.
            for (int i = 0; i < word.Length; i++)
            {
                positions[i] = new Vector2(positionX - i, positionY + i);
            }             
        }            

        return positions;
    }
}
