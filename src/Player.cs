/*
 * Launches the current ball as a projectile using the power and perfect flag captured on each
 * kick. AddForce solves the launch speed for a target distance and shares the predicted peak
 * through Stats. A coroutine then tracks the flight until the ball slows and reports where it came
 * to rest. Swipes push the ball sideways, upgrades reshape the distance range, friction factor and
 * bounce, and reset or home puts the ball back. SetupOnItemChange supplies the body, trail,
 * collision helper and effects, so it must run before AddForce or Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : Singleton<Player> {
	[SerializeField] AnimationCurve curve;
	[SerializeField] float baseValue;
	[SerializeField] float angle;
	[SerializeField] float maxDeflection;

	[SerializeField] float currentFriction;

	[SerializeField] Transform currentBall;
	[SerializeField] ShadowProjector shadowObject;

	[SerializeField] Vector2 distanceLimits;
	[SerializeField] PhysicMaterial bounceMaterial;
	
	[SerializeField] TrailRenderer normalTrail;
	[SerializeField] ParticleSystem explosionEffect;
	[SerializeField] ParticleSystem[] perfectHitVisuals;

	Vector3 initial;
	Rigidbody body;
	DontGoThroughThings collisionHelper;

	bool perfectHit;
	float inputMagnitude;
	
	[Space(10)]
	[Header("Debug Values")]
	[SerializeField] float maxHeight;
	[SerializeField] float maxDistance;
	[SerializeField] float currentHeight;
	[SerializeField] float distanceCovered;
	[SerializeField] Vector3 velocity;

	public event Action<float, float> OnBallInAir;
	public event Action<int, Vector3> OnBallToRest;

	public float Magnitude {
		get {
			return body.velocity.magnitude;
		}
	}

    void Awake() {
        // The inspector angle is in degrees and is in radians after this line. It must lie
        // strictly between 0 and 90 degrees, or the sine of twice the angle in AddForce is zero or
        // negative.
        angle *= Mathf.Deg2Rad;
        initial = Vector3.zero;
    }

    void OnShoot(float magnitude, bool perfect) {
		perfectHit = perfect;
		inputMagnitude = magnitude;
    }

	public void ExplodeAt(Transform target) {
		if(!perfectHit) return;
		explosionEffect.Stop();
		explosionEffect.transform.position = target.position;
		explosionEffect.Play();
	}

    public void AddForce() {
		collisionHelper.Toggle(true);
        // Power 0 aims fully one way, 0.5 straight ahead and 1 fully the other way.
        float deflection = Mathf.Lerp(-maxDeflection, maxDeflection, inputMagnitude);
        maxDistance = Mathf.Lerp(distanceLimits.x, distanceLimits.y, curve.Evaluate(inputMagnitude)) * currentFriction;
		if(perfectHit) {
			// The perfect-hit bonus is added after friction has scaled the distance.
			maxDistance += 50;
			normalTrail.enabled = false;
			foreach (ParticleSystem particle in perfectHitVisuals) {
				particle.Play();
			}
			SoundManager.Instance.PlayOneShot(SFX_TYPE.Perfect);
		} else SoundManager.Instance.PlayOneShot(SFX_TYPE.Kick);
        // Uses the range formula for a flat launch, v = √(R·g / sin 2θ). With R 50, g 9.81 and
        // 45°, v is about 22.15, so y and z are each about 15.66.
        float vel = Mathf.Sqrt(maxDistance * (-Physics.gravity.y / Mathf.Sin(2 * angle)));
        float y = vel * Mathf.Sin(angle);
        float z = vel * Mathf.Cos(angle);
        float sine = Mathf.Sin(angle);
        // Peak height is v²·sin²θ / 2g, which is 12.5 in that example. Follow reads this value
        // from Stats to scale its blend.
        maxHeight = (vel * vel * (sine * sine)) / (2 * -Physics.gravity.y);
		Stats.Instance.MaxHeight = maxHeight;
        body.isKinematic = false;
        body.constraints = RigidbodyConstraints.None;
        // Sideways speed is deflection times the upward speed.
        body.velocity = new Vector3(deflection * y, y, z);
		body.AddTorque(Vector3.right * 500000);
        StartCoroutine(WaitAndCheckForMagnitude());
    }

    IEnumerator WaitAndCheckForMagnitude() {
        yield return new WaitForSeconds(0.15f);
        
        // Tracks the flight until speed falls below 1.5, measuring height and straight-line
        // distance from this object to the ball.
        while(Magnitude >= 1.5f) {
            currentHeight = currentBall.position.y - transform.position.y;
            distanceCovered = Mathf.Abs(Vector3.Distance(currentBall.position, transform.position));
			velocity = body.velocity;
			if(OnBallInAir != null) OnBallInAir(distanceCovered, Stats.Instance.DistanceToCover);
            yield return null;
		}


		
        body.isKinematic = true;
        body.velocity = Vector3.zero;
        body.constraints = RigidbodyConstraints.FreezeAll;
		Stats.Instance.DistanceCovered = distanceCovered;
		foreach (ParticleSystem particle in perfectHitVisuals) {
			particle.Stop();
		}
		// The distance is truncated to a whole number for listeners.
		if(OnBallToRest != null) OnBallToRest((int) distanceCovered, currentBall.position);
    }

	void SwipeToDeflect(int direction, float power) {
		// Each call adds power times direction to sideways speed: 0.5 on each held swipe frame, 2
		// on a quick release, and nothing for direction 0.
		body.velocity += Vector3.right * power * direction;
	}

    IEnumerator DeflectOverTime(int direction) {
        float limit = 0.5f, elapsed = 0;
        float deflection = 0;
        while (elapsed <= limit) {
            elapsed += Time.deltaTime;
            deflection = Mathf.Lerp(0, 2, elapsed / limit);
            body.velocity += Vector3.right * deflection * direction;
            yield return null;
        }
    }

    void Initialize(float ratio) {
		// Resets on each home frame whose ratio is under 0.2.
		if(ratio < 0.2f) Reset();
    }

	public void SetupOnItemChange(Ball ball) {
		currentBall = ball.transform;
		shadowObject.SetTarget(ball.transform);
		body = ball.body;
		normalTrail = ball.trail;
		collisionHelper = ball.collisionHelper;
		perfectHitVisuals = ball.perfectHitVisuals;
	}

    public void Reset() {
		perfectHit = false;
		inputMagnitude = 0f;
		collisionHelper.Toggle(false);
        StopAllCoroutines();
        // Puts the ball back at its parent's origin, still and frozen.
        currentBall.localPosition = initial;
        currentBall.rotation = Quaternion.identity;
        body.isKinematic = true; 
        body.velocity = Vector3.zero;
        body.constraints = RigidbodyConstraints.FreezeAll;
		normalTrail.enabled = true;
		foreach (ParticleSystem particle in perfectHitVisuals) {
			particle.Stop();
		}
    }

	void OnDidUpgrade(Upgradeable strength, Upgradeable friction, Upgradeable bounciness) {
		// Strength is a percentage of baseValue, so base 100 and strength 50 give limits of 115
		// and 150. Friction from 0 to 100 maps the factor from 0.5 to 1. Bounciness is divided by
		// 1000 and clamped, so 300 gives 0.3 and 800 gives 0.65.
		float distance = baseValue * (strength.Value / 100);
		currentFriction = 0.5f + (0.5f * (friction.Value / 100));
		distanceLimits = new Vector2(baseValue + (distance * 0.3f), baseValue + distance);
		bounceMaterial.bounciness = Mathf.Clamp(bounciness.Value / 1000, 0.01f, 0.65f);
	}

	void InitilizeValues(float strength, float friction, float bounciness) {
		// Same mapping as OnDidUpgrade, taking raw values instead of Upgradeable objects.
		float distance = baseValue * (strength / 100);
		currentFriction = 0.5f + (0.5f * (friction / 100));
		distanceLimits = new Vector2(baseValue + (distance * 0.3f), baseValue + distance);
		bounceMaterial.bounciness = Mathf.Clamp(bounciness / 1000, 0.01f, 0.65f);
	}

    void OnEnable() {
        InputController.Instance.OnShoot += OnShoot;
        InputController.Instance.OnSwipe += SwipeToDeflect;
		GameManager.Instance.ResetButtonPressed += Reset;
		GameManager.Instance.HomeButtonPressed += Initialize;
		UpgradeSystem.Instance.OnUpgrade += OnDidUpgrade;
		UpgradeSystem.Instance.OnUpgradeSystemInitialized += InitilizeValues;
    }

    void OnDisable() {
		if(InputController.Instance) {
			InputController.Instance.OnShoot -= OnShoot;
			InputController.Instance.OnSwipe -= SwipeToDeflect;
		}

		if(GameManager.Instance) {
			GameManager.Instance.ResetButtonPressed -= Reset;
			GameManager.Instance.HomeButtonPressed -= Initialize;
		}

		if(UpgradeSystem.Instance) {
			UpgradeSystem.Instance.OnUpgrade -= OnDidUpgrade;
			UpgradeSystem.Instance.OnUpgradeSystemInitialized -= InitilizeValues;
		}
    }
}
