using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI动画: timed moves, scales and counts, run as coroutines on GameContext.
/// </summary>
public class UIAnimation : Single<UIAnimation>
{
    public void TransformPosition(Transform target, Vector3 from, Vector3 to, float time, float delay)
    {
        Play(target, t => target.position = Vector3.Lerp(from, to, t), time, delay);
    }

    public void TransformScale(Transform target, Vector3 from, Vector3 to, float time, float delay)
    {
        Play(target, t => target.localScale = Vector3.Lerp(from, to, t), time, delay);
    }

    public void TransFontSize(Text text, int from, int to, float time, float delay)
    {
        Play(text, t => text.fontSize = (int)Mathf.Lerp(from, to, t), time, delay);
    }

    /// <summary>
    /// Counts the shown number up from one value to the other.
    /// </summary>
    public void TransFontNum(Text text, int from, int to, float time, float delay)
    {
        Play(text, t => text.text = ((int)Mathf.Lerp(from, to, t)).ToString(), time, delay);
    }

    /// <summary>
    /// Pops the tip in from nothing to its full size.
    /// </summary>
    public void TipViewAni(RectTransform rect)
    {
        TransformScale(rect, Vector3.zero, Vector3.one, 0.2f, 0);
    }

    /// <summary>
    /// Shakes the target about its place, then puts it back.
    /// </summary>
    public void StartShake(Transform target, float time, float delay)
    {
        GameContext.gameContext.StartCoroutine(Shake(target, time, delay));
    }

    IEnumerator Shake(Transform target, float time, float delay)
    {
        yield return new WaitForSeconds(delay);
        Vector3 origin = target.localPosition;
        for (float t = 0; t < time && target; t += Time.deltaTime)
        {
            target.localPosition = origin + new Vector3(UnityEngine.Random.Range(-0.1f, 0.1f), UnityEngine.Random.Range(-0.1f, 0.1f), 0);
            yield return null;
        }
        if (target)
        {
            target.localPosition = origin;
        }
    }

    void Play(Component target, Action<float> step, float time, float delay)
    {
        GameContext.gameContext.StartCoroutine(Tween(target, step, time, delay));
    }

    IEnumerator Tween(Component target, Action<float> step, float time, float delay)
    {
        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }
        for (float t = 0; t < time; t += Time.deltaTime)
        {
            if (!target)
            {
                yield break;
            }
            step(t / time);
            yield return null;
        }
        if (target)
        {
            step(1);
        }
    }
}
