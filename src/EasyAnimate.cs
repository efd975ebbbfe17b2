/*
 * Animates a UI RectTransform by sliding it in or out from one edge or by scaling it, with
 * coroutines driven by unscaled time. Animate looks up the action for the chosen AnimationType in
 * a dictionary built in Awake. Slides, and scales unless dontRepeat is set, flip playedOnce so the
 * next call plays the opposite direction. Slides first trigger a related panel, and listed
 * children are animated one frame end later. Slide distances come from the rect size read in
 * Start, and an optional blur material's size follows the slide progress.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EasyAnimate : MonoBehaviour
{
    [SerializeField] private Material blur;
    [SerializeField] [Depender("relatedPanel")] private AnimationType type;
    [SerializeField] [Depender("childs")] private bool animateChilds;
    [SerializeField] private bool dontRepeat;
    [SerializeField] private bool useBlur;
    [SerializeField] private bool startInReverse;
    [SerializeField] private bool animateOnStart;
    [SerializeField] private EasyAnimate relatedPanel;
    [SerializeField] private Vector2 scaleLimits;
    [SerializeField] private AnimationCurve curveIn;
    [SerializeField] private AnimationCurve curveOut;
    [SerializeField] [Dependee("animateChilds")] private EasyAnimate[] childs;

    [SerializeField] private float timelimit = 1;

    private Vector2 blurLimits = new Vector2(0, 4);
    private Vector3[] corners = new Vector3[4];

    [Space(10)]
    [Header("Debug Values")]
    [Space(2)]
    public float width;
    public float height;

    private bool playedOnce;

    private RectTransform rect;

    private Dictionary<AnimationType, Action> animations = new Dictionary<AnimationType, Action>();

    private void Awake()
    {
        rect = GetComponent<RectTransform>();
        // Starting with playedOnce true makes the first Animate play the out direction, either a
        // slide out or a reversed scale.
        this.playedOnce = startInReverse;
        rect.GetLocalCorners(corners);
        SetupDictionary();
    }

    private void Start()
    {
        // Sizes read in Start become the slide distances: a panel 300 tall slides in from below
        // starting at y = -300.
        this.width = rect.rect.width;
        this.height = rect.rect.height;
        if(animateOnStart)
            Animate();
    }

    void SetupDictionary()
    {
        // Actions are paired with enum values by position, and Enum.GetValues returns them in
        // ascending value order, so the list order must match the enum's.
        animations = new Dictionary<AnimationType, Action>();
        var array = Enum.GetValues(typeof(AnimationType));
        var actions = new List<Action>
        {
            SlideInFromBelow,
            SlideInFromAbove,
            SlideInFromLeft,
            SlideInFromRight,
            Scale,
            Linear,
        };

        int i = 0;
        foreach (var item in array)
        {
            animations[(AnimationType)item] = actions[i]; i++;
        }
    }

    IEnumerator GetDimensionsSilently()
    {
        yield return new WaitForEndOfFrame();
        this.width = rect.rect.width;
        this.height = rect.rect.height;
    }

    /// <summary>
    ///   Waits for availability of class referent to the animation before calling it, it may be called before initialization.
    /// </summary>
    public void Animate()
    {
        // When the type has no entry yet, the dictionary is rebuilt and a coroutine retries the
        // call at each frame end until an entry exists.
        if (!animations.ContainsKey(type))
        {
            SetupDictionary();
            StartCoroutine(WaitForInitializtionAndAnimate());
        }
        else {
            // Stopping running coroutines first keeps an earlier slide or scale from still moving
            // the transform alongside the new one.
            StopAllCoroutines();
            animations[type].Invoke();
            if(animateChilds)
                StartCoroutine(AnimateChilds());
        }
    }

    IEnumerator WaitForInitializtionAndAnimate()
    {
        while(!animations.ContainsKey(type))
        yield return new WaitForEndOfFrame();
        Animate();
    }

    IEnumerator AnimateChilds()
    {
        // Children start one frame end after this panel, each through its own Animate.
        yield return new WaitForEndOfFrame();
        if (childs.Length > 0)
        foreach (var item in childs)
        {
            item.Animate();
        }
    }

    #region Animations
    private void SlideInFromBelow()
    {
        // The related panel gets its own Animate call before this one starts, whichever direction
        // this one plays.
        if (relatedPanel != null) relatedPanel.Animate();
        if (!playedOnce)
            StartCoroutine(SlideInOverTime(true));
        else
            StartCoroutine(SlideOutOverTime(true));
    }
    private void SlideInFromAbove()
    {
        if (relatedPanel != null) relatedPanel.Animate();
        if (!playedOnce)
            StartCoroutine(SlideInOverTime(false));
        else
            StartCoroutine(SlideOutOverTime(false));
    }
    private void SlideInFromLeft()
    {
        if (relatedPanel != null) relatedPanel.Animate();
        if (!playedOnce)
            StartCoroutine(SlideInFromSideOverTime(true));
        else
            StartCoroutine(SlideOutFromSideOverTime(true));
    }
    private void SlideInFromRight()
    {
        if (relatedPanel != null) relatedPanel.Animate();
        if (!playedOnce)
            StartCoroutine(SlideInFromSideOverTime(false));
        else
            StartCoroutine(SlideOutFromSideOverTime(false));
    }
    private void Scale()
    {
        StartCoroutine(ScaleOverTime());
    }
    
    private void Linear()
    {
        // Linear only logs its name and moves nothing.
        print("Linear");
    }
    #endregion

    #region Couroutines
    IEnumerator ScaleOverTime()
    {
        float elapsed = 0;

        var baseScale = transform.localScale;

        // Example: limits (0.5, 1) scale from 0.5 to 1 on the first play and from 1 to 0.5 on the
        // next, as playedOnce flips.
        var limits = playedOnce ? new Vector2(scaleLimits.y, scaleLimits.x) : new Vector2(scaleLimits.x, scaleLimits.y);

        // dontRepeat fixes the direction at scaleLimits.x to scaleLimits.y and leaves playedOnce
        // unchanged.
        if (dontRepeat)
        {
            limits = scaleLimits;
        }
        else
            playedOnce = !playedOnce;

        while (elapsed <= timelimit)
        {
            // Unscaled time keeps the animation running while Time.timeScale is 0, and the last
            // pass clamps the ratio to 1 so the curve's end value is applied.
            elapsed += Time.unscaledDeltaTime;

            // LerpUnclamped lets curve values outside 0..1 overshoot the limits.
            transform.localScale = Vector3.LerpUnclamped(
               Vector3.one * limits.x,
               Vector3.one * limits.y,
               curveIn.Evaluate(Mathf.Clamp01(elapsed / timelimit)));
            yield return null;
        }
    }

    IEnumerator SlideInOverTime(bool fromBelow)
    {
        float ratio = 0;
        float elapsed = 0;
        Vector3 startingPosition = fromBelow ? Vector3.down * height : Vector3.up * height;
        Vector3 finalPosition = Vector3.zero;
        // This is set at the start, so an Animate call made mid-slide picks the slide out.
        playedOnce = true;
        while (elapsed <= timelimit)
        {
            elapsed += Time.unscaledDeltaTime;
            ratio = Mathf.Clamp01(elapsed / timelimit);
            rect.anchoredPosition3D = Vector3.LerpUnclamped(
                startingPosition, finalPosition, curveIn.Evaluate(ratio));

            if (useBlur)
            {
                // Blur uses ratio * 2 with a clamped Lerp, so it peaks halfway: with timelimit 1,
                // elapsed 0.25 gives size 2 and elapsed 0.5 gives 4.
                blur.SetFloat("_Size", Mathf.Lerp(blurLimits.x, blurLimits.y, ratio * 2));
            }
            yield return null;
        }
    }

    IEnumerator SlideOutOverTime(bool fromBelow)
    {
        float ratio = 0;
        float elapsed = 0;
        Vector3 startingPosition = Vector3.zero;
        Vector3 finalPosition = !fromBelow ? Vector3.up * height : Vector3.down * height;
        playedOnce = false;
        // The loop stops once elapsed passes timelimit / 2 while ratio still divides by timelimit,
        // so ratio ends near 0.5 and curveOut is sampled over about its first half only, as blur
        // falls from 4 to about 0.
        while (elapsed <= timelimit / 2)
        {
            elapsed += Time.unscaledDeltaTime;
            ratio = Mathf.Clamp01(elapsed / timelimit);
            rect.anchoredPosition3D = Vector3.LerpUnclamped(
                startingPosition, finalPosition, curveOut.Evaluate(Mathf.Clamp01(ratio)));

            if (useBlur)
            {
                blur.SetFloat("_Size", Mathf.Lerp(blurLimits.y, blurLimits.x, ratio * 2));
            }

            yield return null;
        }
    }

    IEnumerator SlideInFromSideOverTime(bool fromLeft)
    {
        float ratio = 0;
        float elapsed = 0;
        // Horizontal slides use width the same way vertical slides use height.
        Vector3 startingPosition = fromLeft ? Vector3.left * width : Vector3.right * width;
        Vector3 finalPosition = Vector3.zero;
        playedOnce = true;
        while (elapsed <= timelimit)
        {
            elapsed += Time.unscaledDeltaTime;
            ratio = Mathf.Clamp01(elapsed / timelimit);
            rect.anchoredPosition3D = Vector3.LerpUnclamped(
                startingPosition, finalPosition, curveIn.Evaluate(ratio));
            if (useBlur)
            {
                blur.SetFloat("_Size", Mathf.Lerp(blurLimits.x, blurLimits.y, ratio * 2));
            }
            yield return null;
        }
    }


    IEnumerator SlideOutFromSideOverTime(bool fromLeft)
    {
        float ratio = 0;
        float elapsed = 0;
        Vector3 startingPosition = Vector3.zero;
        Vector3 finalPosition = fromLeft ? Vector3.left * width : Vector3.right * width;
        playedOnce = false;
        // This uses the same half-time loop as SlideOutOverTime, so ratio stops near 0.5.
        while (elapsed <= timelimit/2)
        {
            elapsed += Time.unscaledDeltaTime;
            ratio = Mathf.Clamp01(elapsed / timelimit);
            rect.anchoredPosition3D = Vector3.LerpUnclamped(
                startingPosition, finalPosition, curveOut.Evaluate(ratio));
            if (useBlur)
            {
                blur.SetFloat("_Size", Mathf.Lerp(blurLimits.y, blurLimits.x, ratio * 2));
            }
            yield return null;
        }
    }
    #endregion
}
