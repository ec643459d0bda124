/*
 * Toggles a drop-down of two images. Execute flips activado. Update then moves hexa and hexaworld
 * along y by 250 * 4 = 1000 units per second and changes alpha by 4 per second, so a full fade
 * takes 0.25 s. Each clamp limit is shifted down by offset. Positions are written from vec and
 * vec2, which are cached in Start and changed only here, so any other change to these positions is
 * overwritten.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGames : MonoBehaviour
{
    public GameObject hexa;
    public GameObject hexaworld;
    public Sprite presionado;
    public Sprite sinpresionar;
    public Vector2 vec;
    public Color col;
    public Vector2 vec2;
    public Color col2;
    public bool activado;
    public int offset;
    void Start()
    {
        // Positions and colours are read once here; later motion builds on these cached values.
        activado = false;
        vec = hexa.GetComponent<RectTransform>().anchoredPosition;
        col = hexa.GetComponent<Image>().color;
        vec2 = hexaworld.GetComponent<RectTransform>().anchoredPosition;
        col2 = hexaworld.GetComponent<Image>().color;
    }

    // Update is called once per frame
    void Update()
    {
        if (activado)
        {
            // hexaworld is switched on once hexa drops to 41 - offset. With offset 0 and hexa
            // starting at 338, that is after 297 units, or about 0.3 s.
            if(hexa.GetComponent<RectTransform>().anchoredPosition.y <= 41-offset)
            {
                hexaworld.SetActive(true);
            }
            // The first check clamps hexa at -162 - offset with full alpha. The second check after
            // the step stops an overshoot within the same frame.
            if ( hexa.GetComponent<RectTransform>().anchoredPosition.y <= -162 - offset)
            {
                vec.y = -162 - offset; hexa.GetComponent<RectTransform>().anchoredPosition = vec;
                col.a = 1f; hexa.GetComponent<Image>().color = col;
            }
            else
            {
                // Example at 60 fps: each frame moves hexa down about 16.7 units, so it goes from
                // 338 to -162 in about 0.5 s.
                vec.y -= 250 * Time.deltaTime * 4; hexa.GetComponent<RectTransform>().anchoredPosition = vec;
                col.a += 1f * Time.deltaTime * 4; hexa.GetComponent<Image>().color = col;
                if (hexa.GetComponent<RectTransform>().anchoredPosition.y <= -162-offset)
                {
                    vec.y = -162 - offset; hexa.GetComponent<RectTransform>().anchoredPosition = vec;
                    col.a = 1f; hexa.GetComponent<Image>().color = col;
                }
            }
            
            // hexaworld moves only while active. It settles at 133 - offset, above hexa's resting
            // point of -162 - offset.
            if(hexaworld.activeSelf)
            {
                if (hexaworld.GetComponent<RectTransform>().anchoredPosition.y <= 133 - offset)
                {
                    vec2.y = 133 - offset; hexaworld.GetComponent<RectTransform>().anchoredPosition = vec2;
                    col2.a = 1f; hexaworld.GetComponent<Image>().color = col2;
                }
                else
                {
                    vec2.y -= 250 * Time.deltaTime * 4; hexaworld.GetComponent<RectTransform>().anchoredPosition = vec2;
                    col2.a += 1f * Time.deltaTime * 4; hexaworld.GetComponent<Image>().color = col2;
                    
                }
                if (hexaworld.GetComponent<RectTransform>().anchoredPosition.y <= 133 - offset)
                {
                    vec2.y = 133 - offset; hexaworld.GetComponent<RectTransform>().anchoredPosition = vec2;
                    col2.a = 1f; hexaworld.GetComponent<Image>().color = col2;
                }
            }

        }
        else
        {
            // When off, hexa rises to 338 - offset and fades, then is clamped there with alpha set
            // to 1 and deactivated.
            if (hexa.GetComponent<RectTransform>().anchoredPosition.y >= 338 - offset)
            {
                vec.y = 338 - offset; hexa.GetComponent<RectTransform>().anchoredPosition = vec;
                col.a = 1f; hexa.GetComponent<Image>().color = col;
                hexa.SetActive(false);
            }
            else
            {
                vec.y += 250 * Time.deltaTime * 4; hexa.GetComponent<RectTransform>().anchoredPosition = vec;
                col.a -= 1f * Time.deltaTime * 4; hexa.GetComponent<Image>().color = col;
            }

            // hexaworld follows the same upward path and is deactivated at the same limit.
            if (hexaworld.activeSelf)
            {
                if (hexaworld.GetComponent<RectTransform>().anchoredPosition.y >= 338 - offset)
                {
                    vec2.y = 338 - offset; hexaworld.GetComponent<RectTransform>().anchoredPosition = vec2;
                    col2.a = 1f; hexaworld.GetComponent<Image>().color = col2;
                    hexaworld.SetActive(false);
                }
                else
                {
                    vec2.y += 250 * Time.deltaTime * 4; hexaworld.GetComponent<RectTransform>().anchoredPosition = vec2;
                    col2.a -= 1f * Time.deltaTime * 4; hexaworld.GetComponent<Image>().color = col2;
                }
            }
        }
    }

    void Execute()
    {
        // Only the button sprite and the flag change here; Update does all the motion.
        if (activado)
        {
            this.gameObject.GetComponent<Image>().sprite = sinpresionar;
            activado = false;
            
        }
        else
        {
            // hexa must be active again before Update can move it down.
            hexa.SetActive(true);
            this.gameObject.GetComponent<Image>().sprite = presionado;
            activado = true;

        }
            
    }

    
}
