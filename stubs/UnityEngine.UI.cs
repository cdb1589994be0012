// Stand-in for Unity's UI types (UnityEngine.UI and TextMesh Pro's TMPro): only the members that the
// scripts and the start use.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    public class Button : Selectable { }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
    }
}

namespace TMPro
{
    using UnityEngine;
    using UnityEngine.UI;

    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text = string.Empty;
        public Color color = Color.black;
    }

    public class TMP_InputField : Selectable
    {
        public string text = string.Empty;
    }
}
