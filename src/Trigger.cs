using UnityEngine;

/// <summary>
/// Detects level chunk colliders by tag as the player moves.
/// </summary>
public class Trigger : MonoBehaviour {

    public void OnTriggerEnter(Collider target)
    {
        // Kick in spawner
        if(target.CompareTag("Trigger"))
        {
            // The Chunk component sits on a parent of the tagged collider.
            target.GetComponentInParent<Chunk>().Reset();
        }

        // Kick out the chunk below the player 
        if (target.CompareTag("Bounds"))
        {
            target.GetComponentInParent<Chunk>().ToggleBackBoundry(true);
        }
    }
}
