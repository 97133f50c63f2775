using UnityEngine;

/// <summary>
/// Battle tuning constants, plus the hero attack data and the absorption curve derived from them.
/// </summary>
public class ConfigBattle  {
    /// <summary>
    /// Шанс выпадения артефакта после которого будет вызыван вызван шаман, после завершения боя на карте
    /// </summary>
    public const float ChanceGetArtefactFinishBattle = .05f;
    /// <summary>
    /// Дополнительное вознаграждение деньгами
    /// </summary>
    public const float AddMoneyFinishBattleK = 2f;
    /// <summary>
    /// Дополнительное вознаграждение опытом
    /// </summary>
    public const float AddExpFinishBattleK = 4f;
    /// <summary>
    /// Понижение вознаграждений предметами, после боя
    /// </summary>
    public const float ReduceAwardsFinishBattleK = .3f;
    /// <summary>
    /// Максимальное количество подвешенных эффектов на юнита
    /// </summary>
    public const int MaxCountHangingEffects = 6;
    /// <summary>
    /// Сколько будет к силе каждого атаковавшего заклинания, для магических атак, присоединённое к урону
    /// </summary>
    public const float SpellPowerK = .25f;  
    /// <summary>
    /// Процент сокращения урона атаки за каждое очко защиты( защита цели минус атака атакующего)
    /// </summary>
    public const float SkillDefenceK = .005f;    
    /// <summary>
    /// процент каждого очка лидерства, добавляемый к шансу критического удара,при атаке.
    /// </summary>
    public const float CriticalSkillChanceK = .0025f;
    /// <summary>
    /// процент каждого очка лидерства, добавляемый к шансу критического удара,при атаке.
    /// </summary>
    public const float CriticalRateK = .005f;
    /// <summary>
    /// Во сколько раз увеличится урон, при критическом ударе
    /// </summary>
    public const float CriticalDamage = 2f;
    /// <summary>
    /// Во сколько раз увеличится урон, при критическом ударе, если лидерство проходит
    /// </summary>
    public const float CriticalSkillDamage = 2f;
    /// <summary>
    /// Шанс нанести максимальный урон = удаче
    /// Процент каждого очка удачи добавляемый к шансу увеличения урона атаки.
    /// </summary>
    public const float ChanceMaxDamage = 0.01f;
    /// <summary>
    /// процент каждого очка удачи, добавляемый к шансу уклонения от атаки.
    /// </summary>
    public const float EvasionK = 0.001f;
    /// <summary>
    /// Процент каждого очка власти, добавляемый к максимальному урону.     
    /// А так же процент от каждого очка (атаки минус защиты) добавляемый к максимальному урону. 
    /// Минимальный = максимальный урон*(constMinimumDamageK 
    /// + Damage constMinimumDamageAttackK)
    /// </summary>
    public const float MinimumDamageAttackK = .1f;  
    /// <summary>
    /// Максимальное накопленное количество ослабления защиты
    /// </summary>
    public const float MaximumSkillDefence = .75f;
    /// <summary>
    /// При уклонении, процент от урона, который создания баланса получают
    /// </summary>
    public const float EvasionDamage = .25f;
    public const char GUIId = 'X';
    /// <summary>
    /// Скороть атаки. При 1.25 и таймскейле в 1.25 анимации проигрываются всегда со скоростью 1 (обычной), если отличается то накапливается рассинхрон.
    /// </summary>
	public readonly static float timeScaleAutoStep = 1.25f;
    /// <summary>
    /// Глобальная скорость игры в бою
    /// </summary>
    public readonly static float timeScale = 1.25f;  
     
     /// <summary>
    /// Минимальный, и максимальный урон персонажа.
    /// </summary>
    public readonly static float HeroMinDamage = 1f;
    public readonly static float HeroMaxDamage = 3f;  
    /// <summary>
    /// Минимальный, и максимальный урон временного персонажа.
    /// </summary>
    public readonly static float HeroAttackMinDamage = 1f;
    public readonly static float HeroAttackMaxDamage = 2f;    
    /// <summary>
    /// Процент от максимального урона, минимального урона временного героя.
    /// </summary>
    public readonly static float HeroMinDamageAttackK = .1f; 
    /// <summary>
    /// Атака персонажа
    /// </summary>
    public readonly static EntitiesDataBattle.HeroAttack HeroDataAttack    = new EntitiesDataBattle.HeroAttack( 12, 36, 1, 2, 2, 1, 0 );
    /// <summary>
    /// Атака временного врага-героя
    /// </summary>
    public readonly static EntitiesDataBattle.HeroAttack HeroEnemyDataAttack = new EntitiesDataBattle.HeroAttack( 0, 0, 0, 0, 0, 0, 0 );   

    /// <summary>
    /// Временный враг
    /// </summary>
    public readonly static bool EnabledEnemyHero = false;  
        /// <summary>
        /// Поглощение числа %, для урона, если он превышает защиту и атаку
        /// </summary>
        /// <param name='defenceMinusattack'>
        /// Defence minusattack. Если тут 0, то вернётся 0
        /// </param>
        public static float absorption( float defenceMinusattack )
        {               
                // Shifted by one so that a difference of 0 becomes log(1) and falls into the zero
                // branch. Any input of 0 or below returns 0.
                defenceMinusattack++;
                // Log base 1.063 of (d + 1) times 0.01. For d = 1: ln 2 / ln 1.063 ≈ 11.34, so the
                // result is about 0.113.
                float result = defenceMinusattack > 1? ( Mathf.Log( defenceMinusattack, 1.063f ) ) * ChanceMaxDamage: 0;
                // Clamped to a fraction of 1. This is reached at about d = 449, where 1.063^100 ≈
                // 450.
                if( result > 1 )
                {
                    result = 1;
                }
                return result;
               
        }
   
		
	
    
}
