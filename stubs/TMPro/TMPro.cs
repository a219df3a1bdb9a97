// Stand-in for TextMeshPro's UI text component. Plain state.
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        public string text = "";
        public float fontSize = 36f;
    }
}
