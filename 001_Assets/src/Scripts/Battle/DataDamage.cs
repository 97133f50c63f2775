/*
 * Holds the figures for a single hit and predicts how it changes a stack of creatures in which
 * only the top creature carries partial health. CalculateApplyDamage fills afterApply, and
 * afterApplyMin and afterApplyMax when full is set, by passing damage, minDamage and maxDamage
 * through CalculateKilledCreatures. Healing does the opposite: it fills the top creature and
 * raises extra ones up to a cap. Multy and the multiplication operator scale the damage range.
 */
using UnityEngine;
namespace EntitiesDataBattle
{
	public struct DataDamage
	{
        /// <summary>
        /// Result of applying a value to a stack: creatures affected, health of the new top
        /// creature, creatures left, and whether the stack is wiped out.
        /// </summary>
        public struct AfterApplyDamage
        {
            public bool isDeadVictim;
            public float currentHealth;
            public int countCreatures;
            public int balanceCountCreatures;
            /// <summary>
            /// countCreatures starts at zero and balanceCountCreatures at the current stack size;
            /// the calculations then adjust both.
            /// </summary>
            public AfterApplyDamage(float _currentHealth, int _currentCountCreatures)
            {
                isDeadVictim =false;
                currentHealth = _currentHealth;
                balanceCountCreatures = _currentCountCreatures;
                countCreatures = 0;
            }
            public override string ToString()
            {
                return "Count Killed: " + countCreatures + "Is Dead: " + isDeadVictim +" Balance Creatures: " + balanceCountCreatures ;
            }
        }

        public bool isRetaliationVictim;
        public float chanceEvasion;
        public float chanceMaxDamage;
        public float chanceCritical;
        public string whoAttackName;
        public string whoVictimName;
        public string magicName;
        public AfterApplyDamage afterApplyMin;
        public AfterApplyDamage afterApplyMax;
        public AfterApplyDamage afterApply;
        public FXBattle.FX fx;
        public bool isNewHitEffect;
        public float damage;
        public float minDamage;
        public float maxDamage;
        public string initiateInfo;
        public bool isCritical;
        public bool isLuck;
        public bool isEvasion;
        public bool isHitMagic;
       

		/// <summary>
		/// minDamage, maxDamage and the three chances all start at 1; the default constructor of
		/// AfterApplyDamage zeroes every field.
		/// </summary>
		public DataDamage( float _value)
		{
			this.damage = _value;
            this.fx = new FXBattle.FX();
            isNewHitEffect = false;
			this.minDamage = 1;
			this.maxDamage = 1;
            magicName = string.Empty;
			this.isHitMagic = false;
			this.initiateInfo = string.Empty;
            isCritical = false;
            isEvasion = false;
            isLuck = false;
            whoVictimName = string.Empty;
            whoAttackName = string.Empty;
            chanceEvasion = 1;
            chanceMaxDamage = 1;
            chanceCritical = 1;
            afterApplyMin = new AfterApplyDamage( );
            afterApplyMax = new AfterApplyDamage( );
            afterApply = new AfterApplyDamage();
            isRetaliationVictim = false;
            
		}
		/// <summary>
		/// Setting the effect also raises isNewHitEffect, so code reading this struct can tell that
		/// an effect was assigned after construction.
		/// </summary>
		public FXBattle.FX HitEffect
		{
			set
			{
				isNewHitEffect = true;
				fx = value;
			}
		}				
		public override string ToString ()
		{
			return initiateInfo + " Damage: " + Mathf.Round( damage ) + ",Is Reatalition: " + isRetaliationVictim + 
                ",Is Evasion: " + isEvasion + ",Is Critical: " + isCritical + ",Is Luck: " + isLuck
                + "\n" + "After Apply Damage: " + afterApply.ToString() ;
		}
        public void CalculateApplyDamage( float currentHealth, float healthCreature, int currentCountCreature, bool full = false)
        {
            // The min and max outcomes are computed only on request; otherwise they keep their
            // earlier values.
            if (full)
            {
                afterApplyMin = CalculateKilledCreatures(minDamage, currentHealth, healthCreature, currentCountCreature);
                afterApplyMax = CalculateKilledCreatures(maxDamage, currentHealth, healthCreature, currentCountCreature);
            }
            afterApply = CalculateKilledCreatures(damage, currentHealth, healthCreature, currentCountCreature );            
        }
        public void Healing(float addHealth, float currentHealth, float healthCreature, int currentCountCreature, int maxCountCreatures)
        {            
            afterApply = new AfterApplyDamage( currentHealth,currentCountCreature );
            // Healing first fills the top creature. For example, addHealth 150, currentHealth 40,
            // healthCreature 100, 3 creatures, max 5: balance = 150 - 60 = 90.
            float balance = addHealth - (healthCreature - currentHealth);
            if (balance >= 0)
            {
                // Continuing the example: countCreatures = floor(0.9) + 1 = 1, the leftover is 90,
                // and the new top creature starts from 0 and ends at 90 health, giving 4
                // creatures.
                afterApply.countCreatures = (Mathf.FloorToInt(balance / healthCreature)) + 1;

                addHealth = Mathf.Abs(balance - (afterApply.countCreatures - 1) * healthCreature);

                afterApply.currentHealth = 0;
            }
            afterApply.currentHealth += addHealth;

            if (afterApply.countCreatures > 0)
            {
                afterApply.balanceCountCreatures += afterApply.countCreatures;
                // The stack never grows past maxCountCreatures; on reaching the cap the top
                // creature is set to full health.
                if (afterApply.balanceCountCreatures >= maxCountCreatures)
                {
                    afterApply.currentHealth = healthCreature;
                    afterApply.balanceCountCreatures = maxCountCreatures;
                }
            }            
        }
		/// <summary>
		/// Calculates the killed creatures.
		/// </summary>
		/// <returns>
		/// Сколько creature убито
		/// </returns>
        /// <param name='valueDamage'>Урон с учетом всех показателей</param>
        private AfterApplyDamage CalculateKilledCreatures(float valueDamage, float currentHealth, float healthCreature, int currentCountCreature)
        {
            // Example: damage 250, currentHealth 40, healthCreature 100, 5 creatures. Here 210 is
            // left after the top creature dies, so floor(2.1) + 1 = 3 die, 10 damage remains, and
            // the new top creature ends at 100 - 10 = 90 with 2 creatures left.
            AfterApplyDamage result = new AfterApplyDamage(currentHealth,currentCountCreature);
            float balanceDamage = valueDamage - currentHealth;
            // If the damage is less than the top creature's health, no creature dies here, and the
            // whole value is subtracted from currentHealth below.
            if( balanceDamage >= 0 )
            {

                result.countCreatures = (Mathf.FloorToInt(balanceDamage / healthCreature ))+ 1;

                valueDamage = Mathf.Abs(balanceDamage - (result.countCreatures - 1)* healthCreature);

                result.currentHealth = healthCreature;
            }

            result.currentHealth -= valueDamage;
            // A remainder under 1 health counts as one more death; the next creature starts at
            // full health if any are left, otherwise at 0.
            if (result.currentHealth  < 1)
            {
                result.countCreatures++;
                result.currentHealth = result.balanceCountCreatures > result.countCreatures ? healthCreature : 0;
            }          
            if (result.countCreatures > 0)
            {
                result.balanceCountCreatures -= result.countCreatures;
                // When nothing is left, the victim is marked dead and countCreatures is set to the
                // whole stack size, so the kill count never exceeds the creatures that existed.
                if (result.balanceCountCreatures < 1)
                {
                    result.balanceCountCreatures = 0;
                    result.isDeadVictim = true;

                    result.countCreatures = currentCountCreature;
                }
            }
            return result;
        }
        /// <summary>
        /// Scales only the range; unlike the operator below, it leaves damage unchanged.
        /// </summary>
        public void Multy( float kef )
        {
            minDamage *= kef;
            maxDamage *= kef;
        }

        /// <summary>
        /// The struct arrives as a copy, so the caller's original is unchanged, and damage,
        /// minDamage and maxDamage are all scaled in the result.
        /// </summary>
        public static DataDamage operator *(DataDamage data, float value)
        {
            data.minDamage *= value;
            data.maxDamage *= value;
         
            data.damage *= value;
         
            return data;
        }
	}
		
   
}
