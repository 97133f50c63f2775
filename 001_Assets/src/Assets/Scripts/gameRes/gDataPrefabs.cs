/*
 * Holds the serialized prefab registry that units are created from, and the player's experience
 * table. Start publishes the table to Player.LevelTable and stores this component for the static
 * Get. The editor menu rebuilds the table through CalculateLevelsTable. Regestration keeps each
 * entry's Id, its position in the list and the prefab's worldObject.Id equal, so one index finds
 * the prefab from either side.
 */
using UnityEngine;

public class gDataPrefabs : MonoBehaviour {

    [SerializeField]
    private DataPrefabs[] list;    

    // Рассчетная таблица опыта для игрока.
    public int[] editLevelTablePlayer;

    /// <summary>
    /// Set only in Start, so the static Get works only after this component has started.
    /// </summary>
    private static gDataPrefabs Instance;

    void Start() {
        Instance = this; 
        // Player reads the table set in the inspector, so a table rebuilt after Start reaches
        // Player only on the next Start.
        Player.LevelTable = editLevelTablePlayer;
    }
    
    //Возвращает префаб для создания юнита
    public GameObject GetPrefab(int index) {
       return list[index].prefab;
    }

    [ContextMenu ("Обновить таблицу опыта") ]
    void UpdateLevelsTable () {
        CalculateLevelsTable(99, 3000, 400);
    }

    /// <summary>
    /// Below 3 levels the existing table is kept unchanged. The array has maxLevel + 1 slots so a
    /// level can be used directly as the index; levels 0 and 1 need 0 experience.
    /// </summary>
    public void CalculateLevelsTable(int maxLevel, int start, int next)
    {
        if (maxLevel < 3) return;

        editLevelTablePlayer = new int[maxLevel+1];
        editLevelTablePlayer[0] = 0;
        editLevelTablePlayer[1] = 0;

        for (int i = 2; i < editLevelTablePlayer.Length; i++)
        {
            // Sum of an arithmetic series: i - 1 terms starting at start and growing by next. With
            // start 3000 and next 400, level 2 is 3000, level 3 is (6000 + 400) / 2 * 2 = 6400,
            // and level 4 is 3400 * 3 = 10200.
            editLevelTablePlayer[i] = ((2 * start + (i - 2) * next) / 2) * (i - 1);
        }       

    }

    /// <summary>
    /// newPrefab == false (обновление префаба)
    /// </summary>
    public void Regestration (GameObject prefab, bool newPrefab) {
       // Entries with a null prefab are skipped. A new prefab whose name is already listed is
       // rejected with an error. Otherwise the surviving entries have their name and both Ids
       // reset to their index, and the prefab is appended. An update finds the entry whose index
       // equals the prefab's worldObject.Id, and the prefab needs that component.
       int countPrefab = list == null || list.Length == 0 ? 0 : list.Length;

        for (int i = 0; i < countPrefab; i++) {
            if (list[i].prefab != null) {
                if (newPrefab) {
                    if (list[i].name.Equals(prefab.name)) {
                        Debug.LogError ( "Объект уже был зарегестрирован: " + prefab.name);
                        return;
                    }
                    //Если по каким то причинам есть среди регистрации пустой префаб, то исправляется индекс
                    if (list[i].prefab != null){
                        list[i].name = list[i].prefab.name;
                        list[i].Id = i;
                        list[i].prefab.GetComponent<worldObject>().Id = i;
                    }
                }else{
                    if (!newPrefab && i == prefab.GetComponent<worldObject>().Id) {
                        list[i].name = prefab.name;
                        list[i].prefab.GetComponent<worldObject>().Id = i;
                        list[i].Id = i;
                        return;
                    }
                }
            }
        }

        // The new prefab takes the last index. That index is written into the prefab's worldObject
        // so later updates can find its entry.
        if (newPrefab) {
            System.Array.Resize(ref list, countPrefab + 1);
            list[countPrefab] = new DataPrefabs();
            list[countPrefab].prefab = prefab;
            list[countPrefab].name = prefab.name;
            prefab.GetComponent<worldObject>().Id = countPrefab;
            list[countPrefab].Id = countPrefab;            
            Save();
        }
    }

    public static void Save() {
    }

    public static GameObject Get(int index) {
        return Instance.list[index].prefab;
    }

    [System.Serializable]
    public class DataPrefabs {
        public int Id;
        public string name = string.Empty;
        public string pathLoading = string.Empty;
        public GameObject prefab;
    }
}
