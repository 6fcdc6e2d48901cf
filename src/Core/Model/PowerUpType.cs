/*
 * Defines the power-up kinds and the fields that report the outcome of activating one.
 */
namespace Core.Model
{
	public struct ActivatePowerupResult
	{
		public bool success;
		public string message;
		public PowerUpType powerUpType;
		public double cashDropped;
	}
	public enum  PowerUpType
	{
		AutoAttack,
		BusinessBooster,
		AmmoBooster
	}
}
