/*
 * Turns a needle to show the input power raised by InputController.
 */
using System;
using UnityEngine;

public class Meter : MonoBehaviour {
    [SerializeField] AnimationCurve curve;
    [SerializeField, Range(0, 1)] float startFrom;
    [SerializeField] Transform needle;
    [SerializeField] Vector2 limits;
    [SerializeField] Vector3 axisToRotate;
    float elapsed;

    void Awake() {
        print("Rotation: " + needle.rotation);
        print("Eulers: " + needle.localEulerAngles);
    }

    void MoveNeedle(float magnitude) {
        // The Euler angles blend between axisToRotate scaled by each limit; axis (0,0,1), limits
        // -90 and 90 and a curve value of 0.5 give z 0.
        needle.localEulerAngles = Vector3.Lerp(axisToRotate * limits.x, axisToRotate * limits.y, curve.Evaluate(magnitude));
    }

    void OnEnable() {
        InputController.Instance.OnInputRecieved += MoveNeedle;
    }

    void OnDisable() {
        if(InputController.Instance)
            InputController.Instance.OnInputRecieved -= MoveNeedle;
    }
}
