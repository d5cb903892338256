using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message shown over the given screen, such as 金币不足 ("not enough gems"). It goes away
/// after ShowTime seconds.
/// </summary>
public class TextPrompt : MonoBehaviour
{

    public static TextPrompt Instance;

    public Text PromptText;
    public float ShowTime = 1.5f;

    void Awake()
    {
        Instance = this;
    }

    public void ShowText(Transform _parent, string _text)
    {
        transform.parent = _parent;
        PromptText.text = _text;
        Invoke("HideText", ShowTime);
    }

    void HideText()
    {
        PromptText.text = string.Empty;
    }
}
