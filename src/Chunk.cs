/*
 * Marks a map chunk whose last child is a back boundary that starts hidden. Resetting the chunk
 * hides the boundary again and asks MapManager to reposition the chunk.
 */
using UnityEngine;

[SelectionBase]
public class Chunk : MonoBehaviour
{
    // ================================================== PRIVATE FIELDS ================================================== //
    [SerializeField]
    private GameObject backBoundry;

    // ================================================== UNITY FUNCTIONS ================================================== //
    private void Awake()
    {
        // The last child always overrides the serialized field, so the child order decides which
        // object is the boundary.
        backBoundry = transform.GetChild(transform.childCount - 1).gameObject;
        ToggleBackBoundry(false);
    }

    // ================================================== PUBLIC FUNCTIONS ================================================== //
    public void Reset()
    {
        ToggleBackBoundry(false);
        MapManager.Instance.RepositionChunk(this);
    }

    public void ToggleBackBoundry(bool state)
    {
        backBoundry.SetActive(state);
    }
}
