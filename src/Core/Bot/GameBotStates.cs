/*
 * Lists every state a game bot can be in, from setup and choosing a task to buying, collecting,
 * fighting, waiting and finishing.
 */
using System;


namespace Core.Bot
{
	[Serializable]
	public enum  GameBotStates
	{
		/// <summary>
		/// Init is the zero value, so an unset field of this type reads as Init.
		/// </summary>
		Init,
		PickThingToDo,
		StartSession,
		EndSession,
		CollectRandomDrop,
		Fight,
		Tap,
		BuyBusiness,
		BuyUpgrade,
		BuySkillUpgrade,
		LevelUpBusiness,
		CashIn,
		ExecFinished,
		Stalled,
		UnlimitedAmmoPowerup,
		CollectDropCrate,
		CollectWeaponCrate,
		CollectBossKillCrate,
		CollectSkillCrate,
		ActivateBusinessBoost,
		ActivatePowerUp,
		CraftItem,
		CollectAchievement,
		WatchAd,
		PurchaseAmmoWithGems,
		Wait
	}
}
