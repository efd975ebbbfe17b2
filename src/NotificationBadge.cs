/*
 * Pulses the badge's scale between 0.75 and 1.25 through a curve read at unscaled time, so the
 * beat keeps going while game time is paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NotificationBadge : MonoBehaviour {

    [SerializeField]
    AnimationCurve curve;

    public void Animate(bool state)
    {
        // The object is activated before StartCoroutine because a coroutine cannot start on an
        // inactive object.
        gameObject.SetActive(true);
        StopAllCoroutines();
        if (!state) {
            gameObject.SetActive(false);
            return;
        }
        StartCoroutine(Beat());
    }

    IEnumerator Beat()
    {
        while (true)
        {
            transform.localScale = Vector3.Lerp(Vector3.one * 0.75f, Vector3.one * 1.25f, curve.Evaluate(Time.unscaledTime));
            yield return new WaitForEndOfFrame();
        }
    }

    void OnEnable()
    {
        Animate(true);
    }
}
