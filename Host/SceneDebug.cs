// The developer's tools (job 17): the debug panel (gone in a release build), the debug settings, the cell-grid viewer,
// the test scripts as they sit in their scenes, and the editor tools that fill cell grids (reached with `call`).
using UnityEngine;
using UnityEngine.UI;

namespace Host {
	public static partial class Scene {
		/// <summary>A release build (Host's --release): BrameroDebug.BuildType = Reliase, and the debug panel removes itself.</summary>
		public static bool Release;

		static void BuildDebug() {
			BrameroDebug settings = (BrameroDebug)singles[typeof(BrameroDebug)];
			if (Release) settings.BuildType = BuildType.Reliase;
			Add<LanveriaDebug>(settings.gameObject);

			DebugPanel panel = Put<DebugPanel>(Root("DebugPanel"));
			foreach (GameObject p in Get<GameObject[]>(panel, "panels")) p.SetActive(false);   // opened by ActivePanel

			// the grid viewer: one renderer a cell, children named by the cell index (a 10×10 patch of the grid)
			GameObject grid = Root("Coverage");
			acDataCoverage viewer = Add<acDataCoverage>(grid);
			viewer.count = 100;
			for (int i = 0; i < viewer.count; i++) Add<MeshRenderer>(Child(grid, i.ToString()));
			viewer.CollectData();   // the editor's "Собрать данные", as the saved scene holds it

			GameObject tests = Root("_TestScripts");
			Add<U5TestGameObject>(Child(tests, "U5TestGameObject"));
			Put<exquaternionTested>(Child(tests, "exquaternionTested")).rotateOffset.localRotation = Quaternion.Euler(0, 10, 0);
			Add<tLoaderResources>(Child(tests, "tLoaderResources"));
			Add<TestGameLoader>(Child(tests, "TestGameLoader"));

			GameObject tools = Root("_EditorTools");
			GameObject cell = new GameObject("Cell");
			EngineLoop.MarkAsPrefab(cell);
			Add<aGUICell>(cell).colliderCell = Child(cell, "collider").AddComponent<BoxCollider>();
			GameObject cells = Child(tools, "FillingCells");
			Add<aGUIWindow>(cells);
			FillingCells fillCells = Add<FillingCells>(cells);
			fillCells.prefabCell = cell;
			fillCells.Parent = Child(cells, "Cells").transform;
			fillCells.sizeX = 3; fillCells.sizeY = 2;
			FillingItems fillItems = Add<FillingItems>(Child(tools, "FillingItems"));
			Set(fillItems, "prefabItem", cell);
			Set(fillItems, "root", Child(fillItems.gameObject, "Items").transform);
			fillItems.width = 3; fillItems.heigth = 2;
		}
	}
}
