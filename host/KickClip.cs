using UnityEngine;

/// <summary>
/// Stands for the character's kick clip and its animation event: once the Animator's Kick flag
/// is set, the clip reaches its event after EventTime seconds of scaled time and sends OnKick.
/// </summary>
public class KickClip : MonoBehaviour
{
    public const float EventTime = 1f;
    Animator animator;
    float elapsed;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (!animator.GetBool("Kick"))
        {
            elapsed = 0;
            return;
        }
        elapsed += Time.deltaTime;
        if (elapsed >= EventTime)
        {
            elapsed = 0;
            GetComponent<CharacterModel>().OnKick();
        }
    }
}
