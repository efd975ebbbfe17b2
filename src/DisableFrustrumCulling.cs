using UnityEngine;

/// <summary>
/// class to disable the camera frustrum culling
/// </summary>
public class DisableFrustrumCulling : MonoBehaviour
{
    Camera cam;

    void Start()
    {
        cam = GetComponent<Camera>();
    }

    void OnPreCull()
    {
        // Swaps in a huge orthographic box so objects stay drawn when outside the view.
        cam.cullingMatrix = Matrix4x4.Ortho(-1000, 1000, -1000, 1000, 0.001f, 99) * Matrix4x4.Translate(Vector3.forward * -10 / 2f) * cam.worldToCameraMatrix;
    }

    void OnDisable()
    {
        // Gives the camera back its own frustum culling.
        cam.ResetCullingMatrix();
    }
}
