/*
 * Loads battle warrior prefabs from Resources on demand and positions the on-field target cursor.
 * Start stores the scene instance in the static use field and sizes the prefab cache to the tags
 * array, so every static Get or SetCursor call depends on Start having run first. Get(string)
 * finds the tag's index, Get(int) loads that prefab once and caches it, and Get<T> does the raw
 * Resources.Load. SetCursor hides every cursor and then shows the first one whose action matches.
 */
using UnityEngine;
using System.Linq;


public class DataBattle : MonoBehaviour {
	private const string pathPrefabs = "Prefabs/Battle/Warriors/";
	   public static SkillsBattleUnits.WarriorDataSkills defaultSpecificSkills;
    [SerializeField]
    string[] tags = new string[0];
    static int count = 0;
    private static DataBattle use;
	private static GameObject[] listPrefabs = new GameObject[0];
    
	
    #region CURSOR
    /// <summary>
    /// One entry per cursor action type, set in the inspector; SetCursor picks an entry by its
    /// action field.
    /// </summary>
    [SerializeField]
    CursorGameObject[] cursors = new CursorGameObject[3];
    [System.Serializable]
    public class CursorGameObject
    { 
        public Transform transform;
        public Renderer renderer;
        public ParticleSystem effect;
        public Rotate rotate;
        public typeAction action = typeAction.Attack;
		public CursorGameObject()
		{}
		
        public CursorGameObject( typeAction _action , Transform _transform, Renderer _renderer)
        {
               
        }
        public void Initiate(Vector3 position, Vector3 rotate)
        {
            transform.position = position;
            transform.localEulerAngles = rotate;
        }
        public bool Show
        {
            set
            {
                // The body runs only when the state actually changes, so setting Show to the same
                // value twice does not restart or clear the particle effect.
                if ( this.renderer.enabled != value )
                {
                    this.renderer.enabled = value;
                    if (value && effect != null)
                    {
                        effect.Play(true);
                    }
                    else if (effect != null)
                    {
                        effect.Stop(true);
                        effect.Clear(true);
                    }
                   
                    this.rotate.enabled = value;
                }

            }
        }
    }

    public static void SetCursor( bool show, Vector3 target, Vector3 fromAttack, typeAction actionCursor)
    {
        
        // All cursors are hidden first, so at most one cursor is visible after a call.
        foreach (CursorGameObject c in use.cursors )
        {
            c.Show = false;
        }
        if( !show )
        {
            return;
        }
        // At least one cursor must carry the requested action, because First throws
        // InvalidOperationException on an empty result.
        CursorGameObject cursorChoice = (from c in use.cursors
                                         where c.action == actionCursor
                                         select c).First();

        // Only the Y rotation is set, from pMath.Angle of the X and Z differences between target
        // and attacker; height is ignored.
        Vector3 rotate = new Vector3(0, pMath.Angle(target.x - fromAttack.x, target.z - fromAttack.z), 0);
        
        cursorChoice.Initiate(target, rotate);
        cursorChoice.Show = true;
    }


    #endregion

    void Start()
	{
		DataBattle.use = this;
		DataBattle.count = tags.Length;
		DataBattle.listPrefabs = new GameObject[DataBattle.count];
	}
    public static GameObject Get(string id)
    {
        // The id must be one of the inspector tags; IndexPrefab returns -1 when no tag matches.
        return Get(use.IndexPrefab(id));
    }
	public static GameObject Get( int index )
	{
		// An empty cache slot is null, so each prefab is loaded from Resources only on first
		// request and then reused.
		if(!DataBattle.listPrefabs[index])
		{
            listPrefabs[index] = DataBattle.Get<GameObject>(use.tags[index]);
		}
		return DataBattle.listPrefabs[index];
	}
    public static T Get<T>(string name) where T : Object
	{		
		// The lookup path is the fixed warriors folder plus the name; the as cast yields null when
		// nothing is found or the asset is of another type.
		return Resources.Load(DataBattle.pathPrefabs + name, typeof(T)) as T;
	}
    private int IndexPrefab(string id)
    {
        // Linear search bounded by the count that Start copies from tags.Length.
        for (int i = 0; i < count; i++)
        {
            if (id.Equals(tags[i]))
            {
                return i;
            }
        }
        return -1;
    }

}
