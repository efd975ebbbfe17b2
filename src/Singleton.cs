using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance is found in the scene on first access and cached, as
/// Fader.Instance does; it stays null while no T exists.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }
}
