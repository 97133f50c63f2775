/*
 * Holds each location's saved object data for the profile, builds the objects of a location from
 * it, and tracks the live ones so they can be written back as rows. LoadProfileData fills
 * holdObjectsData and the resource counts and must run before Load. BuildLocation creates one
 * object per row entry under a per-location container and registers each one in savingObjects.
 * GetDataLocation turns the registered objects of a built location back into rows. For a location
 * not built yet, it returns the held data as it stands. The static lists are shared by every
 * method, and DeleteContainers clears them for the next profile.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

using _DataLocation;
using _DataWorldObjects;

/*
	Objects of the locations and the profile's save data.
	Save text (GameLoaderData): per location one row per kind of object; the first entry of a row is the kind
	(StateData.GetID = index in gDataPrefabs), the next entries are the objects of that kind (cell index + data).
*/
public class gDataLocations : MonoBehaviour{
	private const string FolderProfiles = "Profiles";
	private const string PathUnits = "Prefabs/Units/";
	private const string TagDelete = "BrameroDelete";
	private const int CountResources = 7;	//size of Player.countResources

	public static gDataLocations Instance{ get; private set; }

	public static bool GameIsLoad = false;
	/// <summary>
	/// False while LoadProfileData writes the resource counts and after DeleteContainers. True once
	/// the counts are written.
	/// </summary>
	public static bool ResourcesIsLoading{ get; private set; }
	public static int ScreenX = -1;
	public static int ScreenY = -1;

	/// <summary>
	/// Read by BuildLocation, and returned unchanged by GetDataLocation for locations that have not
	/// been built since the last DeleteContainers.
	/// </summary>
	public static List<DataLocation> holdObjectsData = new List<DataLocation>();
	/// <summary>
	/// Indexed by location number and grown on demand by Container. A null slot means the location
	/// has no container yet.
	/// </summary>
	public static Transform[] ContainerWorldObjects = new Transform[0];

	/// <summary>
	/// Registered objects of every location. Destroyed entries stay here until the next LiveObjects
	/// call prunes them.
	/// </summary>
	private static List<StateData> savingObjects = new List<StateData>();
	/// <summary>
	/// Decides whether GetDataLocation reads live objects or held data, and whether Load may keep
	/// an existing container.
	/// </summary>
	private static List<int> loadedLocations = new List<int>();
	/// <summary>
	/// Held so that ApplyFishing can run whenever Main is built, whether that happens before or
	/// after FishingInit.
	/// </summary>
	private static pSkills.dataSkill fishingSkill = null;

	public NagScreen scrNagScreen;
	public GameLocation[] gameLocations;	//camera start and bounds, by location
	public BaseLocation[] locations;		//StartLoading/EndLoading, by location

	void Awake(){
		Instance = this;
	}

	#region Profile
	public static string GetSavePath(){
		// The trailing separator lets callers append a file name directly, as LoadProfileData does
		// with profile + ".txt".
		string path = Path.Combine( Application.persistentDataPath, FolderProfiles ) + Path.DirectorySeparatorChar;
		if(!Directory.Exists( path )){
			Directory.CreateDirectory( path );
		}
		return path;
	}

	public void LoadProfileData(string profile){
		string pathFile = GetSavePath() + profile + ".txt";
		string pathBase = GameLoaderData.pathFileLocation( "Base" );
		List<DataLocation> list = null;
		// If neither file exists, list stays null and the profile starts from an empty list, which
		// then receives only the two entries below.
		if( File.Exists( pathFile ) || File.Exists( pathBase ) ){
			list = GameLoaderData.LoadDataLocation( pathFile, pathBase );
		}
		holdObjectsData = list ?? new List<DataLocation>();
		//Player.Save replaces only the held ids 0 and 1: keep them even when the text has no row for them
		for(int id=0;id<2;id++){
			if( holdObjectsData.FindIndex( x => x.id == id ) < 0 ){
				DataLocation empty = new DataLocation();
				empty.id = id;
				holdObjectsData.Add( empty );
			}
		}
		Player.gameLocations.Clear();
		fishingSkill = null;	//the profile's own comes with its skills (Player.LoadSkillsAndParameters)

		ResourcesIsLoading = false;
		// The range check skips None (-1) and Artefact (7). Eat has the same value as Food, so
		// that value is visited twice; on the second visit the count already matches and nothing
		// is written.
		foreach(EntitiesDataPlayer.pResources type in System.Enum.GetValues( typeof(EntitiesDataPlayer.pResources) )){
			int index = (int)type;
			if( index < 0 || index >= CountResources ){continue;}
			int count = BrameroPlayerPrefs.Instance.GetInt( profile + type.ToString(), 0 );
			if( Player.Get( type ) != count ){
				Player.Set( type, count );
			}
		}
		ResourcesIsLoading = true;
		LoadArtefacts( profile );
	}

	//the profile's artefacts, in the bag and worn (its skills: Player.LoadSkillsAndParameters)
	private static void LoadArtefacts(string profile){
		Player.ResetSlots();
		Player.LoadArtefacts();
		Player.SetArtefactsToWarrior();
	}

	//the profile's story stage (kept by pStoryLine.Run): it and the stages before it are done but for its dialogues and
	//quests (their unlocks applied and their squads shown again, its gifts were given when it started); its dialogues and
	//quests start again, once the camera is over the location (mMainMenu.LoadMain), so that the camera's coming there is
	//not the player's move
	public static void LoadStoryLine(string profile){
		int etap = BrameroPlayerPrefs.Instance.GetInt( profile + BrameroPlayerPrefs.SaveKey.LastEtap, 0 );
		foreach(GameStoryLine.StoryEvent e in pStoryLine.events){
			// Example with etap 5: every event of stage 3 is finished, and stage 5 events are
			// finished except Story, Quest and Training, which start again. Every event of stage 6
			// is NotStarting.
			bool done = e.etap < etap || ( e.etap == etap && e.type != GameStoryLine.typeEvent.Story && e.type != GameStoryLine.typeEvent.Quest && e.type != GameStoryLine.typeEvent.Training );
			e.State = done ? GameStoryLine.typeState.Finished : GameStoryLine.typeState.NotStarting;
			if( done && e.type == GameStoryLine.typeEvent.UnLock ){
				pUnLock.Apply( e.id );
			}
			if( done && e.type == GameStoryLine.typeEvent.AppearSquad ){
				pAppearSquad.Appear( e.id, e.etap );	//a beaten one removes itself (globalMapFlag.Initiate)
			}
		}
		// In that range, the story is not run at all; only the nag screen is shown.
		if( Survey.Instance.isSurvey && etap > 23 && etap < 200 ){	//the trial ended there (pStoryLine.EventFinish)
			Instance.scrNagScreen.Init();
			return;
		}
		pStoryLine.Run( pStoryLine.ConvertEtapToIndex( etap ) );
	}
	#endregion

	#region Locations
	public static void Load(int location){
		Load( location, true );
	}
	public static void Load(int location, bool focus){
		// Only locations 0 and 1 keep an already built container. Any other location is destroyed
		// and rebuilt on every Load, so Load(2) twice creates its objects twice over, from the
		// held data.
		bool kept = location < 2 && loadedLocations.Contains( location ) && Container( location, false ) != null;
		if(!kept){
			BuildLocation( location );
		}
		if(focus){
			FocusCamera( location );
		}
	}

	private static void BuildLocation(int location){
		Transform old = Container( location, false );
		if( old != null ){
			Destroy( old.gameObject );
			ContainerWorldObjects[location] = null;
		}
		// Registry entries of the old objects are dropped before the new ones are created, so a
		// rebuild never leaves duplicates for GetDataLocation.
		savingObjects.RemoveAll( x => x.GetLocation == location );
		if(!loadedLocations.Contains( location )){
			loadedLocations.Add( location );
		}

		BaseLocation scriptLocation = Get( Instance != null ? Instance.locations : null, location );
		if( scriptLocation != null ){
			scriptLocation.StartLoading();
		}

		Transform container = Container( location, true );
		List<StateData> created = new List<StateData>();
		DataLocation data = HeldData( location );
		int countRows = ( data.data != null ) ? data.data.Length : 0;
		for(int i=0;i<countRows;i++){
			WorldObjectData[] row = data.data[i];
			// A row with fewer than two entries holds only its kind and no objects.
			if( row == null || row.Length < 2 ){continue;}
			GameObject prefab = PrefabById( row[0].index );
			if( prefab == null ){
				Debug.LogWarning( "gDataLocations: no prefab with id " + row[0].index + " (location " + location + ")" );
				continue;
			}
			for(int j=1;j<row.Length;j++){
				WorldObjectData objectData = row[j];
				// The location is written into each entry before the entry becomes the new
				// object's DataSaving.
				objectData.indexLocation = location;
				StateData state = Create( prefab, prefab.name, (ListLocation)location, objectData.index, container );
				if( state != null ){
					state.DataSaving = objectData;
					created.Add( state );
				}
			}
		}
		// Save data is applied in a second pass, once every object of the location exists and is
		// registered.
		for(int i=0;i<created.Count;i++){
			created[i].ApplySaveData();
		}

		if( scriptLocation != null ){
			scriptLocation.EndLoading();
		}
		// A rebuilt Main has fresh Fishing objects, so a fishing skill that was already received
		// is applied to them again.
		if( location == (int)ListLocation.Main && fishingSkill != null ){
			ApplyFishing();
		}
	}

	private static void FocusCamera(int location){
		GameLocation gameLocation = Get( Instance != null ? Instance.gameLocations : null, location );
		if( gameLocation == null ){return;}
		// A zero start position counts as unset, and the camera stays where it is.
		if( Camera.main != null && gameLocation.startPositionCamera != Vector3.zero ){
			Camera.main.transform.position = gameLocation.startPositionCamera;
		}
		if( gameLocation.mainAspect != null && worldCamera.Instance != null ){
			WindowedAspects.UpdateWindowedAspect( gameLocation.mainAspect );
		}
	}

	/// <summary>
	/// Rows are grouped by GetID in the order each kind is first met. Each row begins with a marker
	/// entry that carries the kind. Example: live objects with ids 4, 7, 4 (a, b, c) give rows [4,
	/// a, c] and [7, b]. An unbuilt location returns the very object held in holdObjectsData.
	/// </summary>
	public static DataLocation GetDataLocation(int location){
		if(!loadedLocations.Contains( location )){
			return HeldData( location );
		}
		List<int> kinds = new List<int>();
		List<List<WorldObjectData>> rows = new List<List<WorldObjectData>>();
		foreach(StateData state in LiveObjects( location )){
			int kind = kinds.IndexOf( state.GetID );
			if( kind < 0 ){
				kind = kinds.Count;
				kinds.Add( state.GetID );
				rows.Add( new List<WorldObjectData>{ new WorldObjectData( state.GetID, null, false, false ) } );
			}
			rows[kind].Add( state.DataSaving );
		}
		DataLocation dataLocation = new DataLocation();
		dataLocation.id = location;
		dataLocation.data = new WorldObjectData[rows.Count][];
		for(int i=0;i<rows.Count;i++){
			dataLocation.data[i] = rows[i].ToArray();
		}
		return dataLocation;
	}

	/// <summary>
	/// A location with no held entry gets a new empty DataLocation, which is not added to
	/// holdObjectsData.
	/// </summary>
	private static DataLocation HeldData(int location){
		int index = holdObjectsData.FindIndex( x => x.id == location );
		if( index > -1 ){
			return holdObjectsData[index];
		}
		DataLocation empty = new DataLocation();
		empty.id = location;
		return empty;
	}
	#endregion

	#region Objects
	public static List<T> GetObjects<T>(){
		return GetObjects<T>( (int)Manager.currentLocation );
	}
	public static List<T> GetObjects<T>(int location){
		List<T> list = new List<T>();
		foreach(StateData state in LiveObjects( location )){
			if( state is T ){ list.Add( (T)state ); }
		}
		return list;
	}
	/// <summary>
	/// Searches every location and matches either the StateData name or the GameObject name.
	/// </summary>
	public static List<T> GetGameObjects<T>(string name){
		List<T> list = new List<T>();
		foreach(StateData state in LiveObjects( -1 )){
			if( state is T && ( state.GetName == name || ((Component)state).name == name ) ){
				list.Add( (T)state );
			}
		}
		return list;
	}
	public static List<T> GetObjectsNames<T>(string[] names){
		List<T> list = new List<T>();
		if( names == null ){return list;}
		foreach(StateData state in LiveObjects( -1 )){
			if( state is T && System.Array.IndexOf( names, state.GetName ) > -1 ){
				list.Add( (T)state );
			}
		}
		return list;
	}
	public static int[] CountObjects(params string[] names){
		// There is one slot per name. A null or empty names array gives a single slot holding 0.
		// Duplicate names count only in the first matching slot. Example: names ("A", "B") with
		// three A objects give [3, 0].
		int[] counts = new int[ ( names != null && names.Length > 0 ) ? names.Length : 1 ];
		if( names == null ){return counts;}
		foreach(StateData state in LiveObjects( -1 )){
			int index = System.Array.IndexOf( names, state.GetName );
			if( index > -1 ){ counts[index]++; }
		}
		return counts;
	}

	//live registered objects of a location (-1 = every location)
	private static List<StateData> LiveObjects(int location){
		// Unity's overloaded == on Component is true for destroyed objects, so this removes
		// destroyed objects and any entry that is not a Component.
		savingObjects.RemoveAll( x => (x as Component) == null );
		if( location < 0 ){
			// A copy is returned, so DeleteBrameroObjects can remove registry entries while it
			// iterates the result.
			return new List<StateData>( savingObjects );
		}
		return savingObjects.FindAll( x => x.GetLocation == location );
	}

	/// <summary>
	/// Each unit gets fresh save data for its cell and applies it at once. The location is not
	/// marked as built.
	/// </summary>
	public static void AddUnit(ListLocation location, string prefabName, int[] cells){
		GameObject prefab = Resources.Load( PathUnits + prefabName, typeof(GameObject) ) as GameObject;
		if( prefab == null ){
			Debug.LogWarning( "gDataLocations: no prefab " + PathUnits + prefabName );
			return;
		}
		Transform container = Container( (int)location, true );
		for(int i=0;i<cells.Length;i++){
			StateData state = Create( prefab, prefabName, location, cells[i], container );
			if( state != null ){
				state.DataSaving = new WorldObjectData( cells[i], (int)location );
				state.ApplySaveData();
			}
		}
	}

	public static void AddRandomUnit(ListLocation location, string prefabName, int count){
		acCoverage coverage = debugCoverage.GetCoverage( location );
		List<int> free = ( coverage != null && coverage.cells != null ) ? coverage.AllWalkCell() : new List<int>();
		int[] cells = new int[count];
		for(int i=0;i<count;i++){
			// Cells are picked without repeats. When the free cells run out, the remaining units
			// go to cell 0. Example: count 3 with 2 walkable cells puts the third unit on cell 0.
			if( free.Count < 1 ){ cells[i] = 0; continue; }
			int pick = Random.Range( 0, free.Count );
			cells[i] = free[pick];
			free.RemoveAt( pick );
		}
		AddUnit( location, prefabName, cells );
	}

	private static StateData Create(GameObject prefab, string name, ListLocation location, int cell, Transform container){
		// The clone is placed at the world position of the cell in the given location's grid and
		// uses the prefab's rotation.
		GameObject clone = Instantiate( prefab, debugCoverage.positionCell( location, cell ), prefab.transform.rotation );
		clone.name = name;
		clone.transform.parent = container;
		StateData state = clone.GetComponent( typeof(StateData) ) as StateData;
		if( state == null ){
			Debug.LogWarning( "gDataLocations: " + name + " has no StateData" );
			return null;
		}
		// Only a clone with StateData is registered, and so saved.
		savingObjects.Add( state );
		return state;
	}

	private static GameObject PrefabById(int id){
		try{
			return gDataPrefabs.Get( id );
		}catch(System.Exception){
			return null;
		}
	}

	public static void AddSavingObject(StateData state){
		if( state == null ){return;}
		if(!savingObjects.Contains( state )){
			savingObjects.Add( state );
		}
		// The object is re-parented to its location's container on every call, even when it is
		// already registered.
		ToContainer( state.GetTransform, state.GetLocation );
	}

	public static void DeleteSavingObject(StateData state, bool destroy){
		if( state == null ){return;}
		savingObjects.Remove( state );
		Component component = state as Component;
		// With destroy false, the object stays in the scene but is no longer saved.
		if( destroy && component != null ){
			Destroy( component.gameObject );
		}
	}
	#endregion

	#region Containers
	public static void ToContainer(Transform tr, int location){
		if( tr == null ){return;}
		tr.parent = Container( location, true );
	}

	private static Transform Container(int location, bool create){
		// A negative location has no container. Without create, a location past the array end also
		// returns null. With create, the array grows to location + 1.
		if( location < 0 ){return null;}
		if( location >= ContainerWorldObjects.Length ){
			if(!create){return null;}
			System.Array.Resize( ref ContainerWorldObjects, location+1 );
		}
		Transform container = ContainerWorldObjects[location];
		if( container == null && create ){
			container = new GameObject( ((ListLocation)location).ToString() ).transform;
			ContainerWorldObjects[location] = container;
		}
		return ( container == null ) ? null : container;
	}

	public static void DeleteBrameroObjects(string id){
		// Objects tagged TagDelete are destroyed on every call. A given id also destroys objects
		// tagged with it and deletes registered objects whose tag or name equals it.
		DestroyWithTag( TagDelete );
		if( !string.IsNullOrEmpty( id ) && id != TagDelete ){
			DestroyWithTag( id );
			foreach(StateData state in LiveObjects( -1 )){
				if( state.GetTag == id || state.GetName == id ){
					DeleteSavingObject( state, true );
				}
			}
		}
	}

	private static void DestroyWithTag(string tag){
		GameObject[] found = null;
		try{
			found = GameObject.FindGameObjectsWithTag( tag );
		}catch(System.Exception){
			return;	//undefined tag
		}
		for(int i=0;found != null && i<found.Length;i++){
			Destroy( found[i] );
		}
	}

	public static void DeleteContainers(){
		for(int i=0;i<ContainerWorldObjects.Length;i++){
			if( ContainerWorldObjects[i] != null ){
				Destroy( ContainerWorldObjects[i].gameObject );
			}
			ContainerWorldObjects[i] = null;
		}
		// Clearing loadedLocations makes GetDataLocation fall back to held data until locations
		// are built again.
		savingObjects.Clear();
		loadedLocations.Clear();
		ResourcesIsLoading = false;
	}
	#endregion

	#region Skills
	//FishBonus: each level opens one more fishing place of the home location (Fishing.activateFishing)
	public void FishingInit(pSkills.dataSkill skill){
		fishingSkill = skill;
		// If Main is not built yet, BuildLocation applies the skill when it builds Main.
		if( loadedLocations.Contains( (int)ListLocation.Main ) ){
			ApplyFishing();
		}
	}

	private static void ApplyFishing(){
		// Level n opens the first n + 1 names in Fishing.activateFishing, capped at the array
		// length. Example: level 0 opens one place; level 5 with three names opens all three.
		int count = Mathf.Min( fishingSkill.levelCurrent + 1, Fishing.activateFishing.Length );
		for(int i=0;i<count;i++){
			foreach(Fishing place in GetGameObjects<Fishing>( Fishing.activateFishing[i] )){
				if(!place.gameObject.activeSelf){
					place.gameObject.SetActive( true );
				}
				// UnLocked runs only once per place; an already unlocked place is left as it is.
				if(!place.isUnLock){
					place.isUnLock = true;
					place.UnLocked();
				}
			}
		}
	}
	#endregion

	private static T Get<T>(T[] array, int index) where T : class{
		// Returns null for a null array or an out-of-range index, so callers do not need bounds
		// checks.
		return ( array != null && index > -1 && index < array.Length ) ? array[index] : null;
	}
}
