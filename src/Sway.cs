/*
 * Moves the object back and forth along world x between the offsets limits.x and limits.y from its
 * start, driven by a curve read at unscaled time.
 */
using UnityEngine;

public class Sway : MonoBehaviour {
    
    [SerializeField]
    Vector2 limits;

    [SerializeField]
    AnimationCurve curve;

    Vector3 initialPosition;
    Vector3 finalPosition;

    void Awake()
    {
        initialPosition = transform.position + Vector3.right * limits.x;
        finalPosition = transform.position + Vector3.right * limits.y;
    }

    void Update()
    {
        transform.position = Vector3.Lerp(initialPosition, finalPosition, curve.Evaluate(Time.unscaledTime));
    }
}
