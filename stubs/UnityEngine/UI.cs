// Stands in for the Unity engine's UI (UnityEngine.UI: Graphic, Image, Text), UnityEngine.Events (UnityAction)
// and UnityEngine.SceneManagement (SceneManager.LoadScene).
using UnityEngine;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class Image : Graphic
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        // Sizes the image to its sprite; the art is missing, so there is no size to take.
        public void SetNativeSize()
        {
        }
    }

    public class Text : Graphic
    {
        [SerializeField]
        private string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }
}

namespace UnityEngine.Events
{
    // Nothing uses it; WarningWidget's `using UnityEngine.Events;` needs the namespace.
    public delegate void UnityAction();
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loads at the end of the frame, from the host's scene table (EngineHost.Scenes).
        public static void LoadScene(string sceneName)
        {
            World.PendingScene = sceneName;
        }
    }
}
