using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a coin reward as "+coins" on the Text of its object for a while.
/// </summary>
[RequireComponent(typeof(Text))]
public class VideoRewardAnimation : Singleton<VideoRewardAnimation>
{
    public void ShowAnimation(int coins, float seconds)
    {
        StartCoroutine(Show(coins, seconds));
    }

    private IEnumerator Show(int coins, float seconds)
    {
        Text text = GetComponent<Text>();
        text.text = "+" + coins;
        yield return new WaitForSeconds(seconds);
        text.text = "";
    }
}
