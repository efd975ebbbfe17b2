using UnityEngine;

public class VisualizeBounds : MonoBehaviour {

    [SerializeField]
    Mesh mesh;

    [SerializeField]
    SkinnedMeshRenderer rend;

    void Awake()
    {
        rend = GetComponent<SkinnedMeshRenderer>();
        mesh = rend.sharedMesh;
    }

    //Unity Functions
    void OnDrawGizmos()
    {
        // OnDrawGizmos also runs in the editor without Awake, so references are fetched here on
        // first draw.
        if (rend == null) {
            rend = GetComponent<SkinnedMeshRenderer>();
            mesh = rend.sharedMesh;
        }
       
        // Blue shows the mesh's own bounds, white the renderer's local bounds, both placed by this
        // object's transform.
        Gizmos.matrix = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
        Gizmos.color = Color.blue;
        Gizmos.DrawWireCube(mesh.bounds.center, mesh.bounds.size);
        Gizmos.color = Color.white;
        Gizmos.DrawWireCube(rend.localBounds.center, rend.localBounds.size);
    }
}
