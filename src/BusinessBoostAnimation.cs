/*
 * Plays the child particle systems while the business booster power-up is active and stops them
 * otherwise, following the power-up activation and deactivation events.
 */
using UnityEngine;
using Core.Model;
using Core.Event;

public class BusinessBoostAnimation : MonoBehaviour {
	ParticleSystem[] particles;
	
	void Awake() {
		particles = GetComponentsInChildren<ParticleSystem>();
		Stop();
	}

	void Start() {
		EventDispatcher.PowerUpActivated += OnPowerupActivated;
		EventDispatcher.PowerUpDeactivated += OnPowerUpDeactivated;

		// Covers a booster that was already running before this component subscribed to the
		// events.
		if (PowerUpManager.Instance.IsBusinessBoosterActive) {
			Play();
		}
	}

	void OnDestroy() {
		EventDispatcher.PowerUpActivated -= OnPowerupActivated;
		EventDispatcher.PowerUpDeactivated -= OnPowerUpDeactivated;
	}

	void OnPowerupActivated(PowerUpType powerUpType) {
		if (powerUpType == PowerUpType.BusinessBooster) {
			Play();
		}
	}

	void OnPowerUpDeactivated(PowerUpType powerUpType) {
		if (powerUpType == PowerUpType.BusinessBooster) {
			Stop();
		}
	}

	void Stop() {
		foreach (var ps in particles) {
			ps.Stop();
		}
	}

	void Play() {
		foreach (var ps in particles) {
			ps.Play();
		}
	}
}
