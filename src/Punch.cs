/*
 * A bullet that hits on the spot: targeting a boss plays the effect particles, reports the hit to
 * the boss manager at once, and after the particle system's duration clears the hit fields and
 * returns itself to the pool.
 */
using UnityEngine;

public class Punch : Bullet
{
	public ParticleSystem fxParticleSys;

	private void Awake()
	{
		isFromPunch = true;
		stopParticles();
	}

	private void stopParticles()
	{
		fxParticleSys.Stop(true);
	}

	private void playParticles()
	{
		fxParticleSys.Play();
	}

	public override void TargetBoss(BossCharacter boss)
	{
		playParticles();
		base.TargetBoss(boss);               
		BossManager.Instance.OnBulletHit(this);
		CoroutineManager.DoLater(Release, fxParticleSys.duration);
	}

	private void Release()
	{
		this.isFromAutoAttack = this.isCritical = false;
		this.attackMultiplier = this.attackStrength = 0;
		this.targetPosition = Vector3.zero;
		this.bossHitResult = null;
		pool.Release(this);
	}

	/// <summary>
	/// Overridden to do nothing, so the base bullet's Update logic never runs for a punch.
	/// </summary>
	override protected void Update()
	{
		return;
	}
}
