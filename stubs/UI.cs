// A stand-in for Unity UI, TextMeshPro and the scene manager. Not Unity: nothing is drawn and no scene is loaded.
using System;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace TMPro
{
    using UnityEngine;

    public enum FontStyles
    {
        Normal,
        Underline
    }

    public class TextMeshProUGUI : Component
    {
        public string text;
        public float fontSize;
        public Color color = Color.white;
        public FontStyles fontStyle;
    }
}

namespace UnityEngine.SceneManagement
{
    // The scenes are not written: the scene asked for is printed.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Console.WriteLine("Scene asked for: " + sceneName);
        }

        public static void LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
        }
    }
}
