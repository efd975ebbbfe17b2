/*
 * Turns taps into a kick and swipes into steering. While armed, a ping-pong curve sampled on game
 * time sets a power value each frame and reports it to listeners. Kick freezes that value, flags
 * whether it fell in the perfect range, raises OnShoot and switches to swipe input until the next
 * reset.
 */
using System;
using UnityEngine;

public class InputController : Singleton<InputController> {
    [SerializeField] AnimationCurve curve;
    [SerializeField] float swipeDeadZone;
    [SerializeField] float inputMagnitude;
    [SerializeField] Vector2 perfectHitRange;
    bool perfect, canSwipe; 
    bool shallTakeInput;
    float swipeDuration;
    #region Mouse Input For Swipes
    Vector2 mouseEnd;
    Vector2 mouseStart;
    Swipe swipe;
    public event Action<int, float> OnSwipe;
    #endregion
    public event Action<float, bool> OnShoot;
    public event Action<float> OnInputRecieved;

    void Awake() {
        shallTakeInput = false;
        // PingPong makes the curve run back and forth past its last key, so the power keeps
        // oscillating with Time.time.
        curve.postWrapMode = WrapMode.PingPong;
    }

    void Update() {
        if (shallTakeInput) TakeInput();
        if (canSwipe) SwipeToMove();
    }

    void SwipeToMove() {
        if (Input.GetMouseButtonDown(0)) {
            swipeDuration = 0;
            mouseStart = Input.mousePosition;
        }
        if (Input.GetMouseButton(0)) {
            swipeDuration += Time.deltaTime;
            mouseEnd = Input.mousePosition;
            swipe = SwipeHelper.GetSwipeDirection(mouseStart, mouseEnd, swipeDeadZone);
            // Left maps to -1, Right to 1 and any other swipe result to 0.
            int direction = swipe == Swipe.Left ? -1 : swipe == Swipe.Right ? 1 : 0;
            // Raised on every held frame with a small push of 0.5.
            if (OnSwipe != null) OnSwipe(direction, 0.5f);
        }

        if (Input.GetMouseButtonUp(0)) {
            // Only a release within a quarter second adds the stronger push of 2.
            if (swipeDuration > 0.25f) return;
            int direction = swipe == Swipe.Left ? -1 : swipe == Swipe.Right ? 1 : 0;
            if (OnSwipe != null) OnSwipe(direction, 2);
        }
    }

    void TakeInput() {
        inputMagnitude = Mathf.Lerp(0, 1, curve.Evaluate(Time.time));
        if (OnInputRecieved != null) OnInputRecieved(inputMagnitude);
    }

    public void GetRready(float ratio) {
        // Arms input near the end of the play transition, once the ratio is 0.9 or above.
        shallTakeInput = ratio >= 0.9f;
    }

    public void Kick() {
        // Kick works once per arming, because it disarms input here.
        if(!shallTakeInput) return;
        canSwipe = true;
        shallTakeInput = false;
        perfect = inputMagnitude >= perfectHitRange.x && inputMagnitude <= perfectHitRange.y;
        if(OnShoot != null) OnShoot(inputMagnitude, perfect);
    }

    void Reset() {
        canSwipe = false;
        inputMagnitude = 0;
        shallTakeInput = true;
    }

    void OnEnable() {
        GameManager.Instance.PlayButtonPressed += GetRready;
        GameManager.Instance.ResetButtonPressed += Reset;
    }

    void OnDisable() {
		if(GameManager.Instance)
			GameManager.Instance.PlayButtonPressed -= GetRready;
		if(GameManager.Instance)
			GameManager.Instance.ResetButtonPressed -= Reset;
    }
}
