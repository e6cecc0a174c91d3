/*
 * Passes log messages to Unity's console and gives UI text the game font, loading it once into a
 * shared static and applying it to the Text components under an object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
    public class Utility
    {
        private const string FONT_PATH = "Fonts/GameFont";

        private static Font gameFont;

        public static void ShowDebugLog(object message)
        {
            Debug.Log(message);
        }

        public static void ShowErrorLog(object message)
        {
            Debug.LogError(message);
        }

        /// <summary>
        /// Gives every Text under the object the game font; without a font asset nothing changes.
        /// </summary>
        public static void ChangeFrontInObject(GameObject obj)
        {
            if (gameFont == null)
            {
                gameFont = Resources.Load(FONT_PATH, typeof(Font)) as Font;
            }
            if (gameFont == null || obj == null)
            {
                return;
            }
            // GetComponentsInChildren skips inactive objects here, so hidden Texts keep their
            // font.
            foreach (Text text in obj.GetComponentsInChildren<Text>())
            {
                text.font = gameFont;
            }
        }
    }
}

namespace Utility.UI
{
}

namespace Utility.Json.Extension
{
}
