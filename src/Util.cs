using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers of the level scene: a shared zero vector and DOTween fades of a whole object.
/// </summary>
public static class Util
{
    public static readonly Vector3 Vector3Zero = Vector3.zero;

    /// <summary>
    /// Kills the tweens of every component of go; complete runs them to their end first.
    /// </summary>
    public static void DoTweenKill(GameObject go, bool complete)
    {
        foreach (Component component in go.GetComponents<Component>())
        {
            component.DOKill(complete);
        }
    }

    /// <summary>
    /// Sets the object's alpha to from and fades it to to over time seconds, through its
    /// CanvasGroup, Graphic or TextMesh. onComplete runs when the fade ends, at once if the object
    /// has nothing to fade.
    /// </summary>
    public static void AlphaTo(GameObject go, float from, float to, float time, Action onComplete)
    {
        Tween tween = null;
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        Graphic graphic = go.GetComponent<Graphic>();
        TextMesh textMesh = go.GetComponent<TextMesh>();
        if (group != null)
        {
            group.alpha = from;
            tween = group.DOFade(to, time);
        }
        else if (graphic != null)
        {
            graphic.color = WithAlpha(graphic.color, from);
            tween = graphic.DOColor(WithAlpha(graphic.color, to), time);
        }
        else if (textMesh != null)
        {
            textMesh.color = WithAlpha(textMesh.color, from);
            tween = DOTween.To(() => textMesh.color.a, a => textMesh.color = WithAlpha(textMesh.color, a), to, time)
                .SetTarget(textMesh);
        }

        if (tween == null)
        {
            if (onComplete != null)
            {
                onComplete();
            }
            return;
        }
        if (onComplete != null)
        {
            tween.OnComplete(() => onComplete());
        }
    }

    static Color WithAlpha(Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
}
