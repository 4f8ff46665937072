// Stand-in for TextMeshPro's UI text: it holds the text for the host to print. Not TextMeshPro's
// code.
using UnityEngine;

namespace TMPro;

public class TextMeshProUGUI : Component
{
    public string text = "";

    public void SetText(string text)
    {
        this.text = text;
    }
}
