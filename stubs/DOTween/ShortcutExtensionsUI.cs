// Stand-in for DOTween's UI shortcuts, DG.Tweening.ShortcutExtensions46 (outside code, not rebuilt): tweens of UI components.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Shortcut tweens of UI components; each tween's target is the component it is called on.
    /// </summary>
    public static class ShortcutExtensions46
    {
        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Create(target, () => target.color, v => target.color = v, endValue, duration,
                (a, b, f) => new Color(a.r + (b.r - a.r) * f, a.g + (b.g - a.g) * f, a.b + (b.b - a.b) * f,
                    a.a + (b.a - a.a) * f));
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Create(target, () => target.alpha, v => target.alpha = v, endValue, duration,
                ShortcutExtensions.LerpFloat);
        }

        /// <summary>
        /// Tweens a Slider's value (through the Slider, so it clamps and fires onValueChanged).
        /// </summary>
        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(target, () => target.value, v => target.value = snapping ? Mathf.Round(v) : v,
                endValue, duration, ShortcutExtensions.LerpFloat);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(target, () => target.sizeDelta, v => target.sizeDelta = snapping
                ? new Vector2(Mathf.Round(v.x), Mathf.Round(v.y)) : v, endValue, duration,
                (a, b, f) => new Vector2(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f));
        }

        public static Tweener DOAnchorPos3D(this RectTransform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Create(target, () => target.anchoredPosition3D, v => target.anchoredPosition3D = snapping
                ? new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z)) : v, endValue, duration,
                ShortcutExtensions.LerpVector3);
        }
    }
}
