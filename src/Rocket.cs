/*
 * A bullet that flies to a random point on the boss along a cubic Bezier curve, turning to face
 * its path, and explodes there. TargetBoss sets up the curve, the flight time and the tail
 * effects. Update advances along the curve, reports the hit to the boss manager on arrival, swaps
 * the tail for the explosion and returns itself to the pool half a second later.
 */
using UnityEngine;

public class Rocket : Bullet
{
	public float curveMagnitude;

	public ParticleSystem[] tailParticleSystems;
	public ParticleSystem explosionParticleSys;

	private bool hasTarget;
	private float t;
	private float duration;
	private Vector3 p0, p1, p2, p3;

	private void Awake()
	{
		stopParticles();
	}

	public override void TargetBoss(BossCharacter boss)
	{
		targetPosition = boss.RandomBulletTarget;
		startPositionWorld = transform.position;
		Vector3 worldTargetPoint = transform.parent.TransformPoint(targetPosition);
		directionVector = (targetPosition - transform.localPosition).normalized;
		hasTarget = true;
		// Shifts the start 150 units back against the direction of travel before p0 is taken, so
		// the curve begins behind the launch point.
		transform.position += directionVector * -150f;
		bulletImage.enabled = true;
		explosionParticleSys.Stop(true);
		explosionParticleSys.SetParticles(new ParticleSystem.Particle[0], 0);
		foreach (ParticleSystem sys in tailParticleSystems)
		{
			sys.Play(true);
		}

		p0 = transform.position;
		p3 = worldTargetPoint;


		// Crossing the straight path with the forward axis gives the sideways direction in the XY
		// plane for bending the curve.
		Vector3 directionOfAttack = Vector3.Cross(p3 - p0, Vector3.forward).normalized;

		int dir1 = Random.Range(0f, 100f) > 50f ? -1 : 1;
		// dir2 is -1 only when dir1 is +1 and a second roll passes 50, so the pairs are (-1, +1),
		// (+1, +1) or (+1, -1), never both -1.
		int dir2 = dir1 > 0 && Random.Range(0f, 100f) > 50f ? -1 : 1;
		// Control points sit at 30 and 60 percent of the straight line, pushed sideways by
		// curveMagnitude.
		p1 = Vector3.Lerp(p0, p3, 0.3f) + (curveMagnitude * directionOfAttack * dir1);
		p2 = Vector3.Lerp(p0, p3, 0.6f) + (curveMagnitude * directionOfAttack * dir2);
		// Example: a 600 unit path at speed 300 takes 2; speed zero or less falls back to 1.
		duration = speed > 0 ? (p3 - p0).magnitude / speed : 1;
	}

	override protected void Update()
	{
		if (!hasTarget)
		{
			return;
		}

		//Move towards target!
		t += Time.deltaTime;
		// t counts elapsed time and curvePointAtT divides it by duration, so the rocket reaches p3
		// when t reaches duration.
		if (t >= duration)
		{
			BossManager.Instance.OnBulletHit(this);
			t = 0;
			hasTarget = false;
			foreach (ParticleSystem sys in tailParticleSystems)
			{
				sys.Stop(true);
			}
			explosionParticleSys.Play(true);
			bulletImage.enabled = false;
			AudioHelper.Play("attack_critical");
			// The half-second delay lets the explosion play before the particles are cleared and
			// the rocket goes back to the pool.
			CoroutineManager.DoLater(() => { stopParticles(); pool.Release(this); }, 0.5f);


		}
		else
		{
			transform.position = curvePointAtT(t);
			// Faces the point the rocket will reach 0.1 later, keeping its nose along the curve.
			pointTowards(curvePointAtT(t + 0.1f));
		}
	}

	private Vector3 curvePointAtT(float t0)
	{
		return BezierCurve.GetCubicCurvePoint(p0, p1, p2, p3, t0 / duration);
	}

	private void pointTowards(Vector3 pos)
	{
		Vector3 vectorToTarget = pos - transform.position;
		float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
		transform.rotation = q;
	}

	private void stopParticles()
	{
		explosionParticleSys.Stop(true);
		explosionParticleSys.SetParticles(new ParticleSystem.Particle[0], 0);
		foreach (ParticleSystem sys in tailParticleSystems)
		{
			sys.Stop(true);
		}
	}
}
