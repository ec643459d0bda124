/*
 * Passes this cell's grid position to the object two levels up in the hierarchy, through
 * SendMessage, on pointer down, up and enter.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetterScript : MonoBehaviour
{
    /// <summary>
    /// The position is the only data sent with each message, so it must be set for each cell.
    /// </summary>
    public Vector2 position;
    public GameObject selected;
    public GameObject noSelected;
    public GameObject text;
    
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void ExecuteDown()
    {
        transform.parent.parent.SendMessage("ExecuteDown", position);
    }

    void ExecuteUp()
    {
        transform.parent.parent.SendMessage("ExecuteUp", position);
    }
    void ExecuteEnter()
    {
        transform.parent.parent.SendMessage("ExecuteEnter", position);
    }



    
}
