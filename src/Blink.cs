/*
 * Pulses the scale between two multiples of the scale captured in Awake, following a curve over
 * one-second cycles. OnEnable restarts the cycle each time the object is enabled.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// simple class to animate our soft blink effect
/// </summary>
public class Blink : MonoBehaviour
{
    #region public
    [SerializeField] Vector2 scaleLimits;
    [SerializeField] AnimationCurve curve;
    Vector3 baseScale;
    private void Awake()
    {
        baseScale = transform.localScale;
    }
    private void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(BlinkOverTime());
    }
    IEnumerator BlinkOverTime()
    {
        float limit = 1f;
        float elapsed = 0;
        while (elapsed <= limit)
        {
            elapsed += Time.deltaTime;
            // On the last frame elapsed/limit can slightly exceed 1, so the curve gets sampled
            // just past its end.
            transform.localScale = Vector3.Lerp(baseScale * scaleLimits.x, baseScale * scaleLimits.y, curve.Evaluate(elapsed / limit));
            yield return null;
        }
        // Starting a new coroutine from inside the old one makes the pulse loop forever while the
        // object stays active.
        if (gameObject.activeSelf)
            StartCoroutine(BlinkOverTime());
    }
    #endregion
}
