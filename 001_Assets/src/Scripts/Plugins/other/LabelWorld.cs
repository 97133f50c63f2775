/*
 * Floating world-space text: Show clones a shared template at a position, styles the copy and
 * schedules its destruction, and Update lifts each flying copy upward.
 */
using UnityEngine;

public class LabelWorld : MonoBehaviour {

    private static LabelWorld use;

    public TextMesh textMesh;
    public Renderer renderer_;
    public Transform transform_;

    public bool isFly = false;
    public float speed = 10;

    public static void Show(string text, Vector3 position, Color color, float scale, float timeDestroy)
    {
        // The template is loaded once and parked far below the scene; later calls clone that
        // template.
        if (!use) use = Creator.InstantiateGet<LabelWorld>(Resources.Load<GameObject>("Prefabs/Parts/prefabTextW"), new Vector3(0 ,-5000, 0));

        LabelWorld lw = Creator.Instantiate<LabelWorld>(use, position, Quaternion.identity);
        lw.textMesh.text = text;
        lw.GetComponent<Renderer>().material.color = color;
        lw.transform.localScale = new Vector3(scale, scale, scale);
       
        lw.speed = 10;
        lw.isFly = true;

        Destroy(lw.gameObject, timeDestroy);
    }
	
	void Update () {
	
        if(!isFly) return;

        // Moves speed units per second in world space; Update reads transform_, so the prefab must
        // have it assigned.
        transform_.Translate(Vector3.up * Time.smoothDeltaTime * speed, Space.World);
	
	}
}
