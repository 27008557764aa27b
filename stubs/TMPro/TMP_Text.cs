// Stand-in for TextMesh Pro (TMPro): a text graphic that keeps its text like UnityEngine.UI.Text.
// Not abstract here, so a serialized TMP_Text field can be filled and GetComponent can add one.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        string value = "";
        public virtual string text { get { return value; } set { this.value = value ?? ""; } }
    }
}
