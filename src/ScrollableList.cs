/*
 * Turns left or right mouse swipes into stepwise scrolling of an item row. Each accepted swipe
 * moves itemsRoot one difference step along x, tweened over half a second. previousTarget holds
 * the last accepted destination, so a new swipe first snaps any unfinished tween to it before
 * stepping again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScrollableList : Singleton<ScrollableList> {

    Vector2 mouseEnd;
    Vector2 mouseStart;

    [SerializeField]
    float difference;

    [SerializeField]
    float swipeDeadZone;

    [SerializeField]
    Transform itemsRoot;

    public Vector2 scrollLimits;

    Vector3 previousTarget;

    //Test
    public Vector3 targetPosition2;

    void Awake()
    {
        previousTarget = itemsRoot.position;
    }

    void Start()
    {
        scrollLimits.x = 0;
        // Example: four children with difference 2 give limits of 0 and -6, so the row can rest at
        // x 0, -2, -4 or -6.
        scrollLimits.y = (itemsRoot.childCount - 1) * -difference;
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            mouseStart = Input.mousePosition;
        }
        if (Input.GetMouseButtonUp(0))
        {
            mouseEnd = Input.mousePosition;
            Swipe direction = SwipeHelper.GetSwipeDirection(mouseStart, mouseEnd, swipeDeadZone);
            int value = direction == Swipe.Left ? -1 : (direction == Swipe.Right ? 1 : 0);
            if (value != 0)
                Scrolled(value);
        }
    }

    void Scrolled(int direction)
    {
        SoundManager.Instance.PlayOneShot(SFX_TYPE.Swipe);
        itemsRoot.position = previousTarget;
        Vector3 targetPosition = itemsRoot.position + Vector3.right * (direction * difference);
        
        targetPosition2 = targetPosition;

        // The limits are absolute world x values, so a step is dropped unless its target x lies
        // between scrollLimits.y and 0.
        if (targetPosition.x > scrollLimits.x || targetPosition.x < scrollLimits.y) {
            return;
        }

        StopAllCoroutines();

        StartCoroutine(ScrollOverTime(targetPosition));
        previousTarget = targetPosition;
    }

    IEnumerator ScrollOverTime (Vector3 targetPosition)
    {
        float ratio = 0;
        float limit = 0.5f;
        float elapsed = 0;

        while (elapsed <= limit)
        {
            elapsed += Time.deltaTime;
            ratio = Mathf.Clamp01(elapsed / limit);
            itemsRoot.position = Vector3.Lerp(itemsRoot.position, targetPosition, ratio);
            yield return null;
        }
    }
}
public enum Swipe
{
    None,
    Up,
    Down,
    Left,
    Right
}
