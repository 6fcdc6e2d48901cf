using UnityEngine;
using Core.Event;
using System.Collections.Generic;

namespace Core.Model
{
    /// <summary>
    /// Combines a boss's config, its save data and its drop deck, and applies damage, kill
    /// bookkeeping and drops.
    /// </summary>
    [System.Serializable]
    public class Boss
    {
        #region public properties that will be accessible in the inspector for variable debugging
        // the config from the database for this boss
        public BossConfig config;

        // the save data for this boss
        public BossSaveData data;

        // full item deck this boss can drop
        public ItemDeck DropItemDeck;

        // a list of the items that have been crafted by killing a boss
        public List<Item> CraftedItems;
        #endregion





        #region constructor
        public Boss(int bossNumber)
        {
            config = BossConfigFactory.ByBossNumber(bossNumber);
            // With an unknown boss number, config is null and RefreshData is skipped, so data and
            // DropItemDeck stay null.
            if(config != null) {
                RefreshData();
            }
        }
        #endregion




        #region public functions
        // refresh from save database object
        public void RefreshData()
        {
            data = BossSaveDataFactory.ByBossNumber(config.bossNumber);
            DropItemDeck = ItemDeckFactory.ByDeckId(config.itemDeckId);

            int currentBossNumber = BossManager.Instance.CurrentBossNumber;
            // True for bosses with a lower number than the current one, which the player has
            // already passed.
            bool isNotCurrent = currentBossNumber > config.bossNumber;

            // initialize the health to max only if the boss has not been attacked,  we don't
            // because we don't want to overwrite the damage state with max health
            if(!data.hasAttacked) {
                data.hp = maxHp;
            }


            // if the health is greater than the max health, then this is because it increased 
            // since last attack, so reset to max force
            if(isNotCurrent == false && data.hp > maxHp) {
                // Only the current and later bosses are capped; passed bosses keep their saved hp.
                data.hp = maxHp;
            }
        }
        #endregion




        #region convenience properties
        // passthroughs
        public string id {
            get { return config.id; }
        }

        // passthroughs
        public int bossNumber {
            get { return config.bossNumber; }
        }
        #endregion




        #region combat functions
        public class HitWithBulletResult
        {
            public bool didKill; // whether the result killed the boss
            public string itemIdDropped; // if the boss dropped an item, then this will be set
        }


        public HitWithBulletResult HitWithBullet(Bullet bullet)
        {
            HitWithBulletResult result = new HitWithBulletResult();

            // always take damage from the hit
            data.hp -= bullet.attackStrength;

            // mark that the boss has been attacked, which means its health won't be reset
            // when loading the boss next time.   The other way, it was a problem if the
            // player killed a boss without it ever being set to loaded and saved
            data.hasAttacked = true;

            // count the damage, both for this cycle and since the player started playing
            GameDataManager.Instance.Data.FightSaveData.TotalAttackDamage += bullet.attackStrength;
            GameDataManager.Instance.Data.FightSaveData.AttackDamageThisCycle += bullet.attackStrength;
            GameDataManager.Instance.Data.FightSaveData.AttackDamageThisSession += bullet.attackStrength;

            // enough damage to kill boss?
            if(data.hp <= 0) {
                result.didKill = true;
                // Cleared on kill so that the next RefreshData restores full health for this boss.
                data.hasAttacked = false;
                
                // stage bookkeeping
                GameDataManager.Instance.Data.FightSaveData.BossesKilledThisCycle += 1;
                GameDataManager.Instance.Data.FightSaveData.BossesKilledThisSession += 1;
                GameDataManager.Instance.Data.FightSaveData.TotalBossesKilled += 1;
                // The boss number is advanced before the record check, so HighestBossReached
                // stores the boss to fight next, not the one just killed.
                GameDataManager.Instance.Data.CurrentBossNumber += 1;

                bool isNewHighestBoss = false;

                // see if we have a new record breaking phor this game
                if(GameDataManager.Instance.Data.CurrentBossNumber > GameDataManager.Instance.Data.HighestBossReached) {
                    GameDataManager.Instance.Data.HighestBossReached = GameDataManager.Instance.Data.CurrentBossNumber;
                    isNewHighestBoss = true;
                }

                // add bosses to stats
                if(FightDataManager.Instance.fightGameData.HighestBossNumberKilled < data.bossNumber) {
                    FightDataManager.Instance.fightGameData.HighestBossNumberKilled = data.bossNumber;
                }

                // add to main boss number count (not henchmen)
                if(!isHenchman && FightDataManager.Instance.fightGameData.HighestMainBossNumberKilled < data.bossNumber) {
                    FightDataManager.Instance.fightGameData.HighestMainBossNumberKilled = data.bossNumber;
                }


                // play the boss death sound,  except if the boss 
                // is an interval boss, like 20, 30, 40, 50, 60, etc
                // play the death sound for the interval boss
                if(!isHenchman) {
                    // Main bosses play final_boss_killed; henchmen play boss_death.
                    AudioHelper.Play("final_boss_killed");
                }
                else {
                    AudioHelper.Play("boss_death");
                }




                // give out the reward for defeating the boss
                string itemIdDeck = DropItemDeck.PickItem();

                // we have some weird holes in the drop items,  some bosses have no item drop,
                // and some number (like 5) don't even exist....so just go through it quiety
                // without a drop if it looks like there is no drop
                if(!string.IsNullOrEmpty(itemIdDeck) && itemIdDeck != "blank") {
                    result.itemIdDropped = itemIdDeck;
                    DropManager.Instance.DropWeaonCrate(result.itemIdDropped);
                    // The event carries the boss id, not the dropped item id.
                    EventDispatcher.TriggerItemDropped(id);
                }
                else {
                    Debug.LogWarning("were no items to choose from for boss drop!  boss #" + bossNumber + ", id: " + id);
                }



                // check for the interval crate on a new highest main boss
                if(isNewHighestBoss && !isHenchman) {
                    // The interval crate drops only on the first kill that sets a new highest
                    // boss, and only for a main boss.
                    DropManager.Instance.DropBossKillCrate(bossNumber);
                }


                // check for skill point crate, which drops on main bosses, not henchmen
                if(!isHenchman) {
                    // The skill point crate drops on every main boss kill, including repeat kills.
                    DropManager.Instance.DropSkillPointCrate();
                }


                EventDispatcher.TriggerBossKilled(this);
            }

            return result;
        }
        #endregion




        #region convenience calculations
        public double playerStrength {
            get { return FightDataManager.Instance.PlayerStrength; }
        }

        public double maxHp {
            get { return config.baseHealth; }
        }

        public Sprite SpriteIcon {
            get {
                // The sprite is loaded once and cached; a null result is loaded again on the next
                // access.
                if(_spriteIcon == null) {
                    _spriteIcon = ResourceDataManager.LoadSprite(config.imageName);
                }

                return _spriteIcon;            
            }
        }

        // how much money the player should get from a base attack on a boss
        public double BaseCashDropPerAttack {
            get {
                double playerCashFlowPerMinute = IdleIncomeManager.Instance.ProfitPerMinute;
                // Example: 600 per minute is 10 per second; with cashDropPerAttack 3 that is 30.
                // Against a minimum of 1000 at profit multiplier 1, with strength 200, the drop is
                // 1200.
                double bossBasedIncome = (playerCashFlowPerMinute/60) * config.cashDropPerAttack;

                // Especially in early game, the player cashflow will be very low, so a powerup will
                // have very small effect....so we should compare it to the minimum boss dropk
                // and choose the max of them
                double minBossDrop = GameConstants.Instance.GetDouble("minPerAttackIncome", 1000) * GameCycleManager.Instance.ProfitMultiplier;


                // when we are below a certain amount of attacks, gve them some easy cash...
                if(GameDataManager.Instance.Data.FightSaveData.TotalStaminaSpent < 10) {
                    // While fewer than 10 stamina has been spent, this fixed amount replaces the
                    // whole formula, strength included.
                    return GameConstants.Instance.GetDouble("cashDropFirst10Shots", 50);
                }

                // add players current power, any powerups won't count because those are added
                // to the power directly (power is dependant on income)
                return playerStrength + System.Math.Max(bossBasedIncome, minBossDrop);
            }
        }


        public bool isHenchman {
            get {
                // Example: 20 is a main boss and 25 is a henchman. Boss 0 also counts as a main
                // boss.
                return (bossNumber % 10) != 0;
            }
        }
        #endregion

        #region privates
        private UnityEngine.Sprite _spriteIcon;
        #endregion
    }
}
