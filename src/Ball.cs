using UnityEngine;
/// <summary>
/// wrapper for all ball's components
/// </summary>
public class Ball : MonoBehaviour
{
    public Rigidbody body;
    public TrailRenderer trail;
    public DontGoThroughThings collisionHelper;
    public ParticleSystem[] perfectHitVisuals;
}
