/*
 * Spawns collectable bonus icons in the world and gives other code access to the number and
 * resource meshes through the static instance set in Start. BonusWorld may add a random artefact
 * to the rewards, asks myTools.InstantMoney for flight paths, and creates one wIconResource per
 * path, passing it the reward, its path and a staggered start delay. Start also builds the shared
 * mesh table that wNumber draws from. The static methods use that instance, so Start must have run
 * before they are called.
 */
using UnityEngine;

public class myAwards : MonoBehaviour {

	[SerializeField]
	private Mesh[] numbersMesh;
    /// <summary>
    /// Массив мешей для ресурсов иконка ресурса (4)
    /// </summary>
    [SerializeField]
    private Mesh[] resourcesMesh;
    /// <summary>
    /// Номер резус/еда/прокачка/кристалл
    /// </summary>
    public static cResource noneResource { get { return new cResource(EntitiesDataPlayer.pResources.None); } }

	public static myAwards use = null;

	private static readonly Quaternion myRotateBonus = Quaternion.Euler (315,0,0);
	private static readonly Quaternion myRotateBonusArtefact = Quaternion.Euler (45,180,0);

	public GameObject prefabBonus;
	public GameObject prefabBonusArtefact;
	public GameObject prefabNumber;

	void Start() {
		use = this;

        // wNumber reads this combined table with digits at 0 to 9, signs from 10 and resource
        // icons from 13, so numbersMesh must hold exactly 13 meshes for resourcesMesh to line up
        // with those offsets.
        System.Collections.Generic.List<Mesh> listMeshes = new System.Collections.Generic.List<Mesh>();
        listMeshes.AddRange(numbersMesh);
        listMeshes.AddRange(resourcesMesh);

        wNumber.listMeshes = listMeshes.ToArray();

        listMeshes.Clear();
	}

    public static void BonusWorld(cResource[] bonus, Vector3 positionCentrWorld)
    {
        // A chance of zero skips the artefact roll entirely.
        BonusWorld(bonus, positionCentrWorld, 0f, 6f);
    }

    public static void BonusWorld(cResource[] bonus, Vector3 positionCentrWorld, float chanceGetArtefact, float Radius)
    {
        if (bonus != null && bonus.Length > -1)
        {
            int countBonus = bonus.Length;

            // The caller's chance only switches the roll on. Once the stored stage value exceeds
            // 9, the real chance is 0.005 plus the ArtefactsDrop skill value, so a skill value of
            // 0.01 gives a 1.5 percent roll.
            if (chanceGetArtefact > 0 && BrameroPlayerPrefs.Instance.GetInt(Player.ProfileName + BrameroPlayerPrefs.SaveKey.LastEtap, 0, true) > 9)
            {
                chanceGetArtefact = 0.005f;
                pSkills.dataSkill skillDrop = Player.GetSkill(pSkills.pID.ArtefactsDrop);
                if (skillDrop != null)
                {
                    chanceGetArtefact += skillDrop.value;
                }

                if (UnityEngine.Random.value < chanceGetArtefact)
                {
                    pArtefacts.pIdArtefact idRes = pDataArtefacts.GetRandomArtefacts(Player.Level);

                    if (idRes != pArtefacts.pIdArtefact.None)
                    {
                        SoundManager.StartSound(25, false, SoundManager.SoundType.GameEvent);
                        cResource res = new cResource(EntitiesDataPlayer.pResources.Artefact, 1);
                        res.id = (int)idRes;
                        // Resize gives the local parameter a new, longer array; the caller's array
                        // keeps its original length.
                        System.Array.Resize<cResource>(ref bonus, countBonus + 1);
                        bonus[countBonus] = res;
                        countBonus++;
                    }
                }
            }


            System.Collections.Generic.HashSet<Vector3[]> flightPaths = myTools.InstantMoney(positionCentrWorld, Radius, countBonus);

            float delay = 0;
            int count = 0;
            // Each path is paired with the reward at the same position in enumeration order, so
            // the set must not yield more paths than there are rewards.
            foreach (Vector3[] linePoints in flightPaths)
            {


                // Artefacts use their own prefab and a different facing rotation.
                wIconResource icon = bonus[count].type != EntitiesDataPlayer.pResources.Artefact ? Creator.InstantiateGet<wIconResource>(use.prefabBonus, linePoints[0], myRotateBonus) : Creator.InstantiateGet<wIconResource>(use.prefabBonusArtefact, linePoints[0], myRotateBonusArtefact);

                icon.ApplyData(bonus[count], linePoints, delay);

                ++count;
                // Each icon starts 0.15 seconds after the previous one, so the third waits 0.3
                // seconds.
                delay += 0.15f;
            }
        }
    }

	public static Mesh GetMeshNumber(int index)
    {
		return use.numbersMesh [index];
	}

    public static Mesh GetMeshResource(int index)
    {
        // A negative index yields null. Icons use the resource type's integer value as the index,
        // so the order of resourcesMesh must follow that enum.
        return index > -1? use.resourcesMesh[index]: null;
    }
}
