/*
 * Pins the object to the world position and local rotation captured in Awake, and reapplies them
 * every frame.
 */
using UnityEngine;

public class FreezeRotation : MonoBehaviour
{
    Vector3 initialPosition;
    Quaternion initialRotation;

    void Awake()
    {
        initialPosition = transform.position;
        initialRotation = transform.localRotation;
    }

    void Update()
    {
        transform.position = initialPosition;
        transform.localRotation = initialRotation;
    }
}
