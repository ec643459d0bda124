/*
 * A dictionary that maps a string to a list of strings; its constructor adds no entries.
 */
using System.Collections.Generic;


public class Palabras : Dictionary<string, List<string>>
{
    public Palabras()

    {
        
        

        
        
        
    }




}
