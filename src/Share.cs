using System;
using UnityEngine;

/// <summary>
/// Shares a score through a tweet-intent link, with the store URL that the Rate button opens.
/// </summary>
public class Share : MonoBehaviour
{
    public void ShareThis(int score)
    {
        string text = "My best score: " + score + " https://play.google.com/store/apps/details?id=lannera.crosswalk";
        Application.OpenURL("https://twitter.com/intent/tweet?text=" + Uri.EscapeDataString(text));
    }
}
