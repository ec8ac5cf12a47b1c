// Small working replacement of DOTween: linear tweens from the current value, run by the frame loop.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening;

public static class ShortcutExtensions
{
    public static void DORotate(this Transform t, Vector3 to, float duration) =>
        To(t, "rotation", duration, t.eulerAngles, to, v => t.eulerAngles = v);

    public static void DOLocalRotate(this Transform t, Vector3 to, float duration) =>
        To(t, "rotation", duration, t.localEulerAngles, to, v => t.localEulerAngles = v);

    public static void DOLocalMoveY(this Transform t, float to, float duration) =>
        To(t, "y", duration, t.localPosition.y, to, y => t.localPosition = t.localPosition with { y = y });

    public static void DOFade(this AudioSource source, float to, float duration) =>
        To(source, "fade", duration, source.volume, to, v => source.volume = v);

    public static void DOFade(this SpriteRenderer sprite, float to, float duration) =>
        To(sprite, "fade", duration, sprite.color.a, to, a => sprite.color = sprite.color with { a = a });

    public static void DOFade(this CanvasGroup group, float to, float duration) =>
        To(group, "fade", duration, group.alpha, to, a => group.alpha = a);

    static void To(Component target, string value, float duration, float from, float to, Action<float> set) =>
        To(target, value, duration, Vector3.up * from, Vector3.up * to, v => set(v.y));

    static void To(Component target, string value, float duration, Vector3 from, Vector3 to, Action<Vector3> set) =>
        Engine.Run(target.gameObject, Steps(duration, k => set(from + (to - from) * k)), (target, value));

    static IEnumerator Steps(float duration, Action<float> set)
    {
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            set(t / duration);
            yield return null;
        }
        set(1);
    }
}

public class DOTweenAnimation : MonoBehaviour
{
    Coroutine bob;

    /// <summary>
    /// This component always bobs 0.2 units on a sine wave, whereas DOTween's component plays
    /// whatever tween its inspector sets.
    /// </summary>
    void Start() => bob = StartCoroutine(Bob(transform.localPosition));

    IEnumerator Bob(Vector3 start)
    {
        for (float t = 0; ; t += Time.deltaTime)
        {
            transform.localPosition = start + Vector3.up * (0.2f * MathF.Sin(t * 4));
            yield return null;
        }
    }

    public void DOKill() => StopCoroutine(bob);
}
