/*
 * Opens the tweet intent page with the text escaped as a URL query value.
 */
using UnityEngine;

/// <summary>
/// ツイート画面を開いてスコアを共有する
/// </summary>
public class ShareController : MonoBehaviour
{
    public void Share(string text, string imagePath)
    {
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + System.Uri.EscapeDataString(text));
    }
}
