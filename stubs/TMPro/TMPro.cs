// Stand-in for TextMesh Pro's text label and input field: each only holds its text. Not its code.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text = "";
    }

    public class TMP_InputField : Component
    {
        public string text = "";
    }
}
