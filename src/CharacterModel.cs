/*
 * Drives the player character's looks and kick animation. A shop selection swaps which shoe pair,
 * uniform material and ball are shown, then hands the new ball to the player and the follow
 * camera. A shoot input starts the kick animation and, on a perfect hit, a coroutine that slows
 * the game through Time.timeScale. OnKick and the home button stop that coroutine and restore
 * normal speed. The handlers are attached in OnEnable and detached in OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterModel : MonoBehaviour
{
    // ================================================== PRIVATE FIELDS ================================================== //
    [SerializeField]
    private Player player;
    [SerializeField]
    private Follow followCam;
    [SerializeField]
    private ParticleSystem perfectText;
    [SerializeField]
    private List<Pair> shoePairs;
    [SerializeField]
    private List<Material> uniforms;
    [SerializeField]
    private List<GameObject> balls;
    private Animator animator;
    private new Renderer renderer;

    // ================================================== UNITY FUNCTIONS ================================================== //
    private void Awake()
    {
        // These are cached once here, and ChangeCosmetics, Kick and OnKick rely on them, so those
        // calls must come after Awake.
        animator = GetComponent<Animator>();
        // Takes the first Renderer found on this object or its children, and only that one
        // receives the uniform material.
        renderer = GetComponentInChildren<Renderer>();
    }

    // ================================================== INITIALIZATION ================================================== //
    public void ChangeCosmetics(int shoeIndex, int uniformIndex, int ballIndex)
    {
        // Everything is hidden first, so only the chosen shoe pair and ball are visible
        // afterwards, whatever was shown before.
        foreach (var pair in shoePairs)
        {
            pair.Toggle(false);
        }

        foreach (var ball in balls)
        {
            ball.SetActive(false);
        }

        // The indices go straight into the lists with no range check. An out-of-range index throws
        // here, after everything has already been hidden.
        var activeBall = balls[ballIndex];
        activeBall.SetActive(true);
        shoePairs[shoeIndex].Toggle(true);
        renderer.material = uniforms[uniformIndex];

        // The player and camera are pointed at the newly shown ball, because the previous ball
        // object is now inactive.
        player.SetupOnItemChange(activeBall.GetComponent<Ball>());
        followCam.InitializeTargets(activeBall.transform);
    }

    // ================================================== INPUT EVENT HANDLERS ================================================== //
    public void OnKick()
    {
        // Stops AnimatePerfect before the time scale is reset, because otherwise its next frame
        // would lower it again.
        StopAllCoroutines();
        Time.timeScale = 1f;

        // Force is applied through the Player singleton, not through the serialized player field.
        Player.Instance.AddForce();
        animator.SetBool("Kick", false);
    }

    /// <summary>
    /// Handles InputController.OnShoot by starting the kick animation only; the force is applied
    /// later in OnKick.
    /// </summary>
    private void Kick(float magnitude, bool perfectHit)
    {
        animator.SetBool("Kick", true);

        if (perfectHit)
        {
            StartCoroutine(AnimatePerfect());
        }
    }

    private IEnumerator AnimatePerfect()
    {
        perfectText.Play();
        float limit = 1.5f;
        float elapsed = 0f;
        // WaitForSeconds counts scaled time, so this 0.7 s delay runs at whatever time scale is
        // current.
        yield return new WaitForSeconds(0.7f);

        // When the loop ends, timeScale stays at 0.5. Only OnKick or Home sets it back to 1.
        while (elapsed <= limit)
        {
            // Unscaled time keeps the 1.5 s ramp in real seconds while timeScale is lowered. For
            // example, at 0.75 s the ratio is 0.5, so timeScale becomes Lerp(0.2, 0.5, 0.5) =
            // 0.35.
            elapsed += Time.unscaledDeltaTime;
            Time.timeScale = Mathf.Lerp(0.2f, 0.5f, Mathf.Clamp01(elapsed / limit));
            yield return null;
        }
    }
    // ================================================== GAME EVENT HANDLERS ================================================== //
    private void OnHomeButtonPressed(float ratio)
    {
        // Cancels any slow-motion still running and restores normal speed, as OnKick does.
        StopAllCoroutines();
        Time.timeScale = 1f;
        animator.SetBool("Kick", false);
    }

    // ================================================== EVENT REGISTRATIONS ================================================== //
    private void OnEnable()
    {
        // Assumes all three singletons already exist when this component is enabled.
        InputController.Instance.OnShoot += Kick;
        Shop.Instance.OnItemSelected += ChangeCosmetics;
        GameManager.Instance.HomeButtonPressed += OnHomeButtonPressed;
    }

    private void OnDisable()
    {
        // Each singleton is tested first because it may already be destroyed, for example while
        // the scene unloads. Unity's bool check treats a destroyed object as false.
        if (Shop.Instance)
        {
            Shop.Instance.OnItemSelected -= ChangeCosmetics;
        }

        if (InputController.Instance)
        {
            InputController.Instance.OnShoot -= Kick;
        }

        if (GameManager.Instance)
        {
            GameManager.Instance.HomeButtonPressed -= OnHomeButtonPressed;
        }
    }
}

/// <summary>
/// Shows or hides a left and a right shoe object together as one unit.
/// </summary>
[System.Serializable]
public class Pair
{
    // ================================================== PUBLIC FIELDS ================================================== //
    public GameObject left;
    public GameObject right;

    // ================================================== PUBLIC FUNCTIONS ================================================== //
    public void Toggle(bool state)
    {
        left.SetActive(state);
        right.SetActive(state);
    }
}
