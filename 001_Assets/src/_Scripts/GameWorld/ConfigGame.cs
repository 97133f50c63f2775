/*
 * Global tuning values read directly by other classes, kept as static arrays and compile-time
 * constants. The arrays of artefacts and skills start empty.
 */
using UnityEngine;

public class ConfigGame : MonoBehaviour {
    /// <summary>
    /// These are static, so they are shared by every instance and outlive any single scene object.
    /// Nothing in this class fills them.
    /// </summary>
    public static  pArtefacts.pIdArtefact[] usedArtefacts = new pArtefacts.pIdArtefact[] { };
    public static pArtefacts.pIdArtefact[] availablePlayerArtefacts = new pArtefacts.pIdArtefact[] {
    };

    public static pSkills.pID[] availablePlayerSkills = new pSkills.pID[] { };
    

    public const float speedFlyWorldIcon = 1.8f;
    public const float speedFlyWorldArrow = 10f;
    public const float speedFlyGUIArrow = 45f;
    public const float delayAppearTooltip = 0.6f;
    public const bool isDebugMode = true;
    public const bool availableAllPlayerSkills = false;
    public const bool availableAllPlayerArtefacts = false;
    public const float intervalUpdateAutoBehaviorWorker = 33;
    public const float chanceGetArtefact = 0.005f;

    
}
