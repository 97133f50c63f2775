/*
 * Drives the hero's on-field actions through the static unit and current references, which must be
 * set before use. PlayAttack is a coroutine that turns toward the victim, plays the attack
 * animation and waits for the firing delay. It then flies a bullet to the victim's body, deletes
 * the bullet and applies damage. CastSkill plays the cast animation, both particle effects and a
 * sound.
 */
using System.Collections;
using UnityEngine;

public class HeroBattle : MonoBehaviour
{
    public static Unit unit;
    public static HeroBattle current;
    [SerializeField] private pAnimation myAnim;
    private Unit currentVictim;
    public static Vector3 positionCastEffect 
    { 
        get { return current.pointCast.position; } 
    }
	public Transform pointSpear;
    public Transform pointCast;
    /// <summary>
    /// Recomputed for each attack in PlayAttack; ToDealDamageVictim applies whichever value was
    /// computed last.
    /// </summary>
    private EntitiesDataBattle.DataDamage damage = new EntitiesDataBattle.DataDamage();

    [SerializeField] private ParticleSystem[] effects = new ParticleSystem[2];

    /// <summary>
    /// Hits the victim stored by the latest PlayAttack, so it needs a PlayAttack call first.
    /// </summary>
    public void ToDealDamageVictim()
    {
        currentVictim.ToDamage(damage);
    }

    public IEnumerator PlayAttack(Unit victim)
    {
        if (victim == null)
            yield break;
        SoundManager.StartSound(130, false, SoundManager.SoundType.GameEvent, 0f);
        currentVictim = victim;
        damage = ExUnitBattle.GetDataDamage(unit, currentVictim);
        Vector3 targetDirection = currentVictim.targetBullet.position - transform.position;
        // Flattening y makes the hero turn only about the vertical axis.
        targetDirection.y = 0;

        transform.rotation = Quaternion.LookRotation(targetDirection.normalized);
		myAnim.Play(Unit.AnimationAttack);
		yield return new WaitForSeconds(unit.main.settings.delayFiring);
        
		IBullet spear = Creator.InstantiateGetInterface<IBullet>(unit.prefabBullet, pointSpear.position);
		// Waits for the bullet's own Run coroutine to finish before deleting it and dealing
		// damage.
		yield return StartCoroutine(spear.Run(currentVictim.body, unit.main.settings.speedBullet));
		spear.Delete();
		ToDealDamageVictim();
    }

    public static void CastSkill()
    {
        current.myAnim.Play("Cast");
        // Requires both entries of the effects array to be assigned.
        current.effects[0].Play(true);
        current.effects[1].Play(true); 
        SoundManager.StartSound(137, false, SoundManager.SoundType.GameEvent, 0f);
    }
}
