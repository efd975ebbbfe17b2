using UnityEngine;

/// <summary>
/// Has empty lifecycle methods and no behaviour of its own.
/// </summary>
public class ShoePair : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
