using UnityEngine;
using UnityEngine.UI;

public class ContainerData : MonoBehaviour
{
    public GameObject background;

    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
