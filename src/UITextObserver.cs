/*
 * Copies the text delivered on a language change straight into the bound UI Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextObserver : Observer
{
    public Text textHolder;

    public override void OnLanguageChanged(string value)
    {
        textHolder.text = value;
    }
}
