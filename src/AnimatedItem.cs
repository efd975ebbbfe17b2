/*
 * Switches a shop item between its resting slot and an open, centered state. Each tap flips a flag
 * and restarts a coroutine that moves the item, scales and rotates its wings, and fades a shared
 * blur material over unscaled time. It also toggles a blocking layer whose button closes the item.
 * Time can optionally freeze while the item is open. Disabling the item snaps everything back to
 * the closed state.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// class that animates our shop items when you clicked them
/// </summary>
public class AnimatedItem : MonoBehaviour
{
    #region private
    [SerializeField] float timeLimit = 1;
    [SerializeField] bool flipTime;
    [SerializeField] bool scaleRoot;
    [SerializeField] Material blur;
    [SerializeField] CanvasGroup blockingLayer;
    /// <summary>
    /// True means closed. It starts true so the first tap opens the item.
    /// </summary>
    bool flipped = true;
    int siblingIndex;
    [SerializeField] float centerOffset;
    [SerializeField] Vector2 rootScaleLimits;
    [SerializeField] Vector2 scaleLimits;
    [SerializeField] Vector2 rotationLimits;
    [SerializeField] Transform[] wings;
    Button cancelButton;
    Transform parent;
    Vector3 startPosition;
    RectTransform rectTransform;
    #endregion
    private void Awake()
    {
        //in case someone wants me back at my original parent
        parent = transform.parent;
        // Saved so closing can restore the draw order that SetAsLastSibling changes.
        siblingIndex = transform.GetSiblingIndex();
        rectTransform = GetComponent<RectTransform>();
        startPosition = rectTransform.localPosition;
        cancelButton = blockingLayer.GetComponent<Button>();
    }
    public void OnButtonTap()
    {
        print("Button Tapped On: " + gameObject.name);
        flipped = !flipped;
        StopAllCoroutines();
        StartCoroutine(MoveAndAnimate());
        transform.SetAsLastSibling(); 
        blockingLayer.blocksRaycasts = !flipped;
        blockingLayer.interactable = !flipped;
        if (!flipped)
        {
            // The listener is added on open and removed on close, so a tap on the blocking layer
            // runs the close path of this same item.
            cancelButton.onClick.AddListener(OnButtonTap);
        }
        else
        {
            cancelButton.onClick.RemoveListener(OnButtonTap);
        }
        if (flipTime)
        {
            // With timeScale at 0 the coroutine still runs, because it measures time with
            // unscaledTime.
            Time.timeScale = (flipped) ? 1 : 0;
        }
         //return us to our original place.
        if(flipped)
        {
            transform.SetSiblingIndex(siblingIndex);            
        }
    }
    public float seconds;
    /// <summary>
    /// the actual item animator
    /// </summary>
    /// <returns></returns>
    IEnumerator MoveAndAnimate()
    {
        float ratio = 0;
        float elapsed = 0;
        // Opening fades blur size from 0 to 4, and closing fades it from 4 to 0.
        Vector2 blurTo = new Vector2((flipped) ? 4 : 0, (flipped) ? 0 : 4);
        float scaleTo = flipped ? scaleLimits[0] : scaleLimits[1];
        float rotateTo = flipped ? rotationLimits[0] : rotationLimits[1];
        // When opening, the item centers on its parent's local origin, shifted along x by
        // centerOffset.
        Vector3 destination = flipped ? startPosition : Vector3.zero + Vector3.right * centerOffset;
        float timePrevious = Time.unscaledTime;
        while (elapsed <= timeLimit)
        {
            elapsed = Time.unscaledTime - timePrevious;
            ratio = Mathf.Clamp01(elapsed / timeLimit);
            // Lerps from the current position with a ratio that keeps growing, which eases out.
            // The ratio reaches 1 at timeLimit, so the item ends exactly at the destination.
            rectTransform.localPosition = Vector3.Lerp(rectTransform.localPosition, destination, ratio);
            foreach (Transform wing in wings)
            {
                Vector3 angles = new Vector3(wing.rotation.eulerAngles.y, 0, rotateTo);
                wing.rotation = Quaternion.Slerp(wing.rotation, Quaternion.Euler(angles), ratio);
                wing.localScale = Vector3.Lerp(wing.localScale, Vector3.one * scaleTo, ratio);
            }
            if (scaleRoot)
                transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * ((!flipped) ? rootScaleLimits.x : rootScaleLimits.y), ratio);
            // The ratio is doubled and Mathf.Lerp clamps it, so the blur finishes halfway through.
            // For example, with timeLimit 1 the size is at its target by 0.5s.
            blur.SetFloat("_Size", Mathf.Lerp(blurTo.x, blurTo.y, ratio * 2));
            yield return null;
        }
    }

    void OnDisable()
    {
        // Forces the closed state without animating, so re-enabling starts closed. It also
        // restores timeScale if flipTime paused it.
        flipped = true;
        blockingLayer.blocksRaycasts = false;
        blockingLayer.interactable = false;
        cancelButton.onClick.RemoveListener(OnButtonTap);
        if(wings.Length > 0)
        {
            foreach (Transform wing in wings)
            {
                Vector3 angles = new Vector3(wing.rotation.eulerAngles.y, 0, rotationLimits[0]);
                wing.rotation = Quaternion.Euler(angles);
                wing.localScale = Vector3.zero;
            }
        }
        transform.SetSiblingIndex(siblingIndex);
        rectTransform.localPosition = startPosition;
        blur.SetFloat("_Size", 0);
        if(flipTime)
            Time.timeScale = 1;
        if (scaleRoot)
            transform.localScale = Vector3.one * rootScaleLimits.y;
    }
}
