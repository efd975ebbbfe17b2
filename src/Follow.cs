/*
 * Moves this camera rig toward a target plus an offset and aims it at a point above that target,
 * stepping in whichever Unity loop updateIn selects. Play and home events from GameManager switch
 * between primaryTarget and secondaryTarget and blend the look height and offset. After a kick or
 * a reset, a coroutine uses the height of the followed object against Stats' MaxHeight to blend
 * the follow speed and offset. FollowTarget writes verticalDistance each frame and the coroutine
 * only reads it, so following must keep running for the coroutine to advance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Follow : MonoBehaviour {
	public UpdateMode updateIn;

	public AnimationCurve curve;
	public Transform primaryTarget;
	public Transform secondaryTarget;
	public float gamePlayUp;
	public float menuUp;
	public new Camera camera;
	public Color wireColor;
	

	[SerializeField] float baseSpeed;
	[SerializeField] float curentSpeed;
	[SerializeField] Vector2 speedLimits;
	/// <summary>
	/// Indexes 0 and 1 are the low and high in-flight offsets and index 2 is the menu offset, so at
	/// least three entries are needed.
	/// </summary>
	[SerializeField] Vector3[] camOffsets;

	[Space(10)]
	[Header("Debug Values")]
	[SerializeField] float currentUp;
    [SerializeField] private float startingHeight;
    [SerializeField] private float maxHeight;
    [SerializeField] private float verticalDistance;
	[SerializeField] Vector3 currentOffset;
	[SerializeField] Transform currentTarget;
	
    private void Awake() {
        Initialize();
    }

    /// <summary>
    /// Only the callback that matches updateIn runs FollowTarget, so following happens once per
    /// chosen step, and nothing moves while currentTarget is null.
    /// </summary>
    private void Update() {
        if(updateIn != UpdateMode.Update) return;
        if(currentTarget != null) FollowTarget();
    }

    private void FixedUpdate() {
        if(updateIn != UpdateMode.FixedUpdate) return;
        if(currentTarget != null) FollowTarget();
    }

    private void LateUpdate() {
        if(updateIn != UpdateMode.LateUpdate) return;
        if(currentTarget != null) FollowTarget();
    }
	
	/// <summary>
	/// Only replaces the field: startingHeight was taken from primaryTarget in Awake and is not
	/// recomputed here.
	/// </summary>
	public void InitializeTargets(Transform ball) {
		this.primaryTarget = ball;
	}

    private void FollowTarget() {
        Vector3 startPos = currentTarget.position + currentOffset;

        // Each call moves deltaTime times curentSpeed of the remaining gap; for example, 0.02 × 5
        // closes 10% per frame. Lerp clamps that fraction, so a value of 1 or more snaps straight
        // to the goal.
        transform.position = Vector3.Lerp(transform.position, startPos, Time.deltaTime * curentSpeed);
        
        transform.LookAt((currentTarget.position) + Vector3.up * currentUp);

        // Measured from whichever target is current, including secondaryTarget while in the menu.
        verticalDistance = currentTarget.position.y - startingHeight;
    }

    private void OnShoot(float magnitude, bool perfectHit) {
        StopAllCoroutines();
        StartCoroutine(ChangeModifier());
    }

    private void Reset() {
        StopAllCoroutines();
        StartCoroutine(ChangeModifier());
    }

    IEnumerator ChangeModifier() {
        // Waits for the kicked ball to rise above its starting height, so the loop below starts
        // and reads the height that this shot stored.
        while (verticalDistance <= 0) yield return null;

		maxHeight = Stats.Instance.MaxHeight;
		
		// Guards the divisions below against a zero height.
		if(maxHeight == 0) maxHeight = 1;

        while (verticalDistance <= maxHeight && verticalDistance > 0) {

            // Ratio of climb to peak: a climb of 5 out of 10 gives 0.5, which puts speed and
            // offset halfway between their limits. The loop ends once the ball passes maxHeight or
            // drops back to the start, and the last values stay in place.
            curentSpeed = Mathf.Lerp(speedLimits.x, speedLimits.y, Mathf.Clamp01(verticalDistance / maxHeight));

            currentOffset = Vector3.Lerp(camOffsets[0], camOffsets[1], Mathf.Clamp01(verticalDistance / maxHeight));

            yield return null;
        }
    }

    private void MoveCameraToPlayer(float ratio) {
        currentTarget = primaryTarget;
        MoveCamera(ratio, gamePlayUp, camOffsets[0]);
    }

    private void MoveCameraAway(float ratio) {
        currentTarget = secondaryTarget;
        MoveCamera(ratio, menuUp, camOffsets[2]);
    }

    private void MoveCamera(float ratio, float up, Vector3 offset) {
        // ratio comes from GameManager and rises to 1. Each call blends from the current value, so
        // the steps compound and land on the goal once the curve reaches 1.
        currentUp = Mathf.Lerp(currentUp, up, curve.Evaluate(ratio));
        currentOffset = Vector3.Lerp(currentOffset, offset, curve.Evaluate(ratio));
    }

    private void Initialize() {
        currentUp = menuUp;
        currentTarget = secondaryTarget;
        startingHeight = primaryTarget.position.y;
        currentOffset = camOffsets[2];
    }

    private void OnEnable() {
        InputController.Instance.OnShoot += OnShoot;
		GameManager.Instance.ResetButtonPressed += Reset;
		GameManager.Instance.HomeButtonPressed += MoveCameraAway;
		GameManager.Instance.PlayButtonPressed += MoveCameraToPlayer;
    }

    /// <summary>
    /// The bool checks skip a singleton that is already destroyed or missing.
    /// </summary>
    private void OnDisable() {
		if(InputController.Instance) {
			InputController.Instance.OnShoot -= OnShoot;
		}
		
		if(GameManager.Instance) {
			GameManager.Instance.ResetButtonPressed -= Reset;
			GameManager.Instance.HomeButtonPressed -= MoveCameraAway;
			GameManager.Instance.PlayButtonPressed -= MoveCameraToPlayer;
		}
    }

	
	void OnDrawGizmos()
    {
        Gizmos.color = wireColor;
        Matrix4x4 temp = Gizmos.matrix;
        // Draws in this object's position and rotation at unit scale, and the previous matrix is
        // restored at the end.
        Gizmos.matrix = Matrix4x4.TRS( transform.position, transform.rotation, Vector3.one );
        if (camera.orthographic)
        {
            // The box spans near to far and is centered between them; near 0.3 and far 100 give a
            // depth of 99.7 centered at 50.15.
            float spread = camera.farClipPlane - camera.nearClipPlane;
            float center = (camera.farClipPlane + camera.nearClipPlane) * 0.5f;
            Gizmos.DrawWireCube(new Vector3(0,0,center), new Vector3(camera.orthographicSize * 2 * camera.aspect, camera.orthographicSize * 2, spread));
        }
        else
        {
            
            Gizmos.DrawFrustum( Vector3.zero, camera.fieldOfView, camera.farClipPlane, camera.nearClipPlane, camera.aspect );
        }
        Gizmos.matrix = temp;
    }
}
