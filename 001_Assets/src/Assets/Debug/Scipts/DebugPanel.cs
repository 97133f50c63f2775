/*
 * Debug overlay that lets testers change Time.timeScale, watch a colour-coded FPS readout, grant
 * resources, jump between locations and start traders. Awake publishes the component as Instance,
 * and Start destroys the whole object when BrameroDebug reports a Reliase build. Update refreshes
 * the scale label every frame and the FPS label once per updateInterval, keeping accum, frames and
 * timeleft as running state across frames.
 */
using UnityEngine;
using UnityEngine.UI;


public class DebugPanel : MonoBehaviour
{
	[SerializeField] private GameObject    panel;
	[SerializeField] private InputField    inputField;
	public                   Text          Scaletext;
	[SerializeField] private Text          txt_fps;
	/// <summary>
	/// Toggle i stands for the pResources value i, and BtnAddResource passes count to Player.Add
	/// for every toggle that is on.
	/// </summary>
	[SerializeField] private Toggle[]      resourcesToggle    = new Toggle[ 6 ];
	[SerializeField] private GameObject[]  panels             = new GameObject[ 3 ];
	[SerializeField] private GameObject[]  arButtons          = new GameObject[ 4 ];
	/// <summary>
	/// Seconds between FPS refreshes; timeleft starts at 0, so the first Update refreshes the label
	/// at once.
	/// </summary>
	public                   float updateInterval        = 0.5f;
	                         private float accum;                     // FPS accumulated over the interval
	                         private int   frames;                    // Frames drawn over the interval
	                         private float timeleft;                  // Left time for current interval

	public static DebugPanel Instance{ get; private set; }

    public void ActivePanel( int index )
    {
	    panels[ index ].SetActive( !panels[ index ].activeSelf );
    }

    private void Awake()
    {
	    Instance = this;
    }

    private void Start()
    {
	    if ( BrameroDebug.Instance.BuildType == BuildType.Reliase ) Destroy( gameObject );
    }

    public void AddScale()
    {
	    Time.timeScale += 1;
    }

    public void DelScale()
    {
	    Time.timeScale -= 1;
	    // Clamps at 1, so repeated presses go 3, 2, 1, 1 and never reach a pause or slow motion.
	    if ( Time.timeScale < 1 ) Time.timeScale = 1;
    }

    public void StandartScale()
    {
	    Time.timeScale = 1;
    }
    private void Update()
     {
    if ( Scaletext != null ) Scaletext.text = Time.timeScale.ToString();


    // Update fps
		timeleft -= Time.deltaTime;
		// Each frame adds timeScale divided by the frame time: at scale 1 and 0.02 s that is 50,
		// so averaging over frames gives frames per second multiplied by the game speed.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			txt_fps.text = System.String.Format(  "{0:F2} FPS",fps );

			// Below 20 is red, from 20 up to under 50 is yellow, and 50 or more is green.
			if(fps < 20) {
				txt_fps.color = Color.red; 
			} else 
				if(fps < 50){
				txt_fps.color = Color.yellow; 
			}else
				{
				txt_fps.color = Color.green; 
			}
			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
    }

    public void BtnAddResource()
    {
	    int count;
	    // Text that is not a number leaves count at 0.
	    int.TryParse( inputField.text, out count );
	    for ( int i = resourcesToggle.Length; i > 0; )
	    {
		    if ( resourcesToggle[ --i ].isOn ) Player.Add( ( EntitiesDataPlayer.pResources )i, count, false );
	    }
    }

    public void BtnToCave()
     {
        Manager.Load( _DataLocation.TypeLocation.Additional, _DataLocation.ListLocation.Additional_CaveEntry );
     }

    public void BtnToMain()
     {
        Manager.Load( _DataLocation.TypeLocation.Main, _DataLocation.ListLocation.Main );
     }

    public void BtnToMap()
     {
        Manager.Load( _DataLocation.TypeLocation.Map, _DataLocation.ListLocation.Map );
     }

    public void BtnRunTrader()
     {
        ManagerTrade.InitiateTraders(Player.Level);
     }

    public void BtnToBattle()
     {
        worldBattle.isDebug = true;
        Manager.Load( _DataLocation.TypeLocation.Battle, _DataLocation.ListLocation.Battle1 );
     }
}
