/*
 * Moves the object back and forth between its starting local position and a serialized target by
 * sampling a curve against game time. It can also spin the object every frame. A separate
 * coroutine eases its scale toward half size or toward zero.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// this class animates all the stuff in our mainmenu and gameplay
/// </summary>
public class AnimatePosition : MonoBehaviour
{
    #region private
    [SerializeField] AnimationCurve curve;
    [SerializeField] Vector3 to;
    Vector3 from;
    [SerializeField] float rotationPerFrame;
    #endregion
    private void Awake()
    {
        // PingPong post-wrap keeps Evaluate(Time.time) bouncing back and forth past the curve's
        // last key instead of holding its end value.
        curve.postWrapMode = WrapMode.PingPong;
        from = transform.localPosition;
    }
    private void Update()
    {
        if (rotationPerFrame > 0)
            transform.rotation *= Quaternion.Euler(Vector3.up * rotationPerFrame);
        // LerpUnclamped lets curve values outside 0..1 overshoot beyond from or to.
        transform.localPosition = Vector3.LerpUnclamped(from, to, curve.Evaluate(Time.time));
    }
    public void ToggleLock(bool enable)
    {
        // Stopping earlier coroutines keeps two scale animations from fighting over localScale.
        StopAllCoroutines();
        StartCoroutine(ToggleLockOverTime(enable));
    }
    IEnumerator ToggleLockOverTime(bool enable)
    {
        float limit = 0.75f;
        float elapsed = 0;
        float fraction = enable ? 0.5f : 0;
        while(elapsed <= limit)
        {
            elapsed += Time.deltaTime;
            // Each frame lerps from the current scale, giving an ease-out. Once elapsed reaches
            // 0.75s the ratio clamps to 1 and the scale lands exactly on the target.
            transform.localScale = Vector3.LerpUnclamped(transform.localScale, Vector3.one * fraction, Mathf.Clamp01(elapsed / limit));
            yield return null;
        }
    }

}
