using UnityEngine;

/// <summary>
/// Catches rigidbodies that move more than their smallest collider extent in one physics step by
/// raycasting the skipped path, so walls and triggers in between still register.
/// </summary>
public class DontGoThroughThings : MonoBehaviour {

    public bool sendTriggerMessage = false;

    //The size of the smallest collider on the object: sphere radius/box's smallest extent, cannot be 0
    [HideInInspector]
    private float minimumExtent;

    //The size of the extent with the skin width subtracted, cannot be 0
    [HideInInspector]
    private float partialExtent;

    //minimumExtent * minimumExtent
    [HideInInspector]
    private float sqrMinimumExtent;

    //The previous step position
    [HideInInspector]
    private Vector3 previousPosition;

    [HideInInspector]
    private Rigidbody myRigidbody;

    [HideInInspector]
    private Collider myCollider;

    //The mask determining which things are walls
    public LayerMask layerMask = -1; //Set to everything

    public float skinWidth = 0.1f; //Probably doesn't need to be changed

    /// Cached references
    private Trigger trigger;

    void Start()
    {
        trigger = GetComponent<Trigger>();

        //Assign the references
        myRigidbody = GetComponent<Rigidbody>();
        myCollider = GetComponent<Collider>();

        //Set the initial position
        previousPosition = myRigidbody.position;
    
        // Smallest half-size of the world-space bounds; extents (0.5, 0.2, 0.3) give 0.2, so any
        // step longer than 0.2 units gets a raycast.
        minimumExtent = Mathf.Min(Mathf.Min(myCollider.bounds.extents.x, myCollider.bounds.extents.y), myCollider.bounds.extents.z);
        partialExtent = minimumExtent * (1.0f - skinWidth);
        // Squared so the per-step check compares squared lengths and skips the square root in the
        // common slow case.
        sqrMinimumExtent = minimumExtent * minimumExtent;
    }

    void FixedUpdate() {

        //Find the vector
        Vector3 movementThisStep = myRigidbody.position - previousPosition;
        float movementSqrMagnitude = movementThisStep.sqrMagnitude;

        //If the distance travelled since the last update is greater than our smallest collider extent
        //we do ray checking
        if (movementSqrMagnitude > sqrMinimumExtent) {

            float movementMagnitude = Mathf.Sqrt(movementSqrMagnitude);

            RaycastHit hitInfo;

            //Check for obstructions we might have missed
            if (Physics.Raycast(previousPosition, movementThisStep, out hitInfo, movementMagnitude, layerMask.value))
            {
                if (!hitInfo.collider)
                    return;
                
                // A trigger hit requires a Trigger component on this object to forward to.
                if (hitInfo.collider.isTrigger)
                    trigger.OnTriggerEnter(hitInfo.collider);
                // A wall stops the body just short of the hit point, by the skin-reduced extent.
                else
                    myRigidbody.position = hitInfo.point - (movementThisStep / movementMagnitude) * partialExtent;
            }
        }

        // Updated every step, raycast or not, so the next check measures a single step's movement.
        previousPosition = myRigidbody.position;
    }

    void OnCollisionEnter(Collision target) {
        SoundManager.Instance.PlayOneShot(SFX_TYPE.Kick);
    }

    public void Toggle(bool on) {
        enabled = on;
        // Resetting here keeps movement made while disabled from being read as one step's jump.
        previousPosition = myRigidbody.position;
    }
}
