/*
 * Start calls the "TestUser" profile load and ignores the result.
 */
using UnityEngine;
using _DataGameLoader;
public class TestGameLoader : MonoBehaviour {
	private void Start () {
		GameLoaderData.LoadProfile ("TestUser");
	}
}
