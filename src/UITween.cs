using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named piece of UI shown or hidden by name. Like the other hidden parts of the game it is
/// hidden by a scale of zero, so it keeps running. Each UITween registers when it wakes; the
/// static calls act on every live one with that name.
/// </summary>
public class UITween : MonoBehaviour
{
    public string tweenName;
    private static List<UITween> tweens = new List<UITween>();

    void Awake()
    {
        tweens.Add(this);
    }

    public static void ShowTween(string name)
    {
        SetScale(name, Vector3.one);
    }

    public static void HideTween(string name)
    {
        SetScale(name, Vector3.zero);
    }

    /// <summary>
    /// Puts the tween in its hidden state, ready to be shown. With no animation to play, this is
    /// the state that HideTween ends in.
    /// </summary>
    public static void SetTweenHide(string name)
    {
        HideTween(name);
    }

    private static void SetScale(string name, Vector3 scale)
    {
        tweens.RemoveAll(tween => tween == null);
        foreach (UITween tween in tweens)
        {
            if (tween.tweenName == name)
            {
                tween.transform.localScale = scale;
            }
        }
    }
}
