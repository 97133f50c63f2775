// Trading (job 9): the river path the traders' boats sail (PathTrader: its start and mooring end), the boat prefabs
// Prefabs/Trade/TradeBoat_lvl0..3 that ManagerTrade loads, each with one offer stand (InterfaceTrader) for each offer its
// level brings (the goods and the price as floating numbers, the artefact shown in 3D with its tooltip), and the HUD's
// boat icon (Ico_Boat) that blinks when a boat moors at the village.
using UnityEngine;

namespace Host {
	public static partial class Scene {
		const int LayerClickable = 17;

		static void BuildTrade() {
			GameObject river = Root("TradePath");
			PathTrader path = Add<PathTrader>(river);
			Transform start = Child(river, "start").transform, end = Child(river, "end").transform;
			start.position = new Vector3(-90, 0, -20);
			end.position = new Vector3(-60, 0, -20);
			Set(path, "start", start);
			Set(path, "end", end);

			for (int level = 0; level < ConfigTrade.settingsTraiders.Length; level++)
				Resources.Register("Prefabs/Trade/TradeBoat_lvl" + level, Boat(level, ConfigTrade.settingsTraiders[level].countOffering));

			GameObject icon = Child(singles[typeof(myWin)].gameObject, "Ico_Boat");
			Add<UISprite>(icon).spriteName = "Ico_Boat";
			Add<Ico_Boat>(icon);
		}

		/// <summary>A trader's boat: its collider (hover shows the time left), its offer stands side by side above the deck.</summary>
		static GameObject Boat(int level, int offers) {
			GameObject go = new GameObject("TradeBoat_lvl" + level);
			EngineLoop.MarkAsPrefab(go);
			go.layer = LayerClickable;
			go.AddComponent<BoxCollider>().size = new Vector3(8, 4, 16);
			Trader trader = go.AddComponent<Trader>();
			InterfaceTrader[] stands = new InterfaceTrader[offers];
			for (int i = 0; i < offers; i++) {
				GameObject stand = Child(go, "Offer" + i);
				stand.transform.localPosition = new Vector3((i - (offers - 1) / 2f) * 10, 15, 0);
				stand.AddComponent<BoxCollider>().size = new Vector3(8, 8, 1);
				stands[i] = stand.AddComponent<InterfaceTrader>();
				Set(stands[i], "traiderInterface", stand);
				Set(stands[i], "goodsOffer", StandNumber(stand, "goodsOffer", 2));
				Set(stands[i], "goodsGet", StandNumber(stand, "goodsGet", -2));
				Set(stands[i], "indicatorRotate", Child(stand, "indicatorRotate").transform);
				GameObject artefact = Child(stand, "artefactItem");
				artefact.transform.localPosition = new Vector3(0, 2, -1);
				artefact.AddComponent<BoxCollider>().size = new Vector3(4, 4, 1);
				Set(stands[i], "artefactItem", artefact.AddComponent<MeshRenderer>());
				Set(stands[i], "tooltipArtefact", artefact.AddComponent<pTooltipDefault>());
			}
			Set(trader, "interfaces", stands);
			return go;
		}

		/// <summary>An offer's number: the sign and five digits (renderers 0-5) and the resource icon (renderer 6), shown in place.</summary>
		static wNumber StandNumber(GameObject stand, string name, float y) {
			GameObject go = Child(stand, name);
			go.transform.localPosition = new Vector3(0, y, 0);
			wNumber number = go.AddComponent<wNumber>();
			Set(number, "isEffect", false);
			MeshFilter[] filters = new MeshFilter[wNumber.indexRendererIcon + 1];
			Renderer[] renders = new Renderer[filters.Length];
			for (int i = 0; i < filters.Length; i++) {
				GameObject part = Child(go, "part" + i);
				part.transform.localPosition = new Vector3(i, 0, 0);
				filters[i] = part.AddComponent<MeshFilter>();
				renders[i] = part.AddComponent<MeshRenderer>();
			}
			Set(number, "filterNums", filters);
			Set(number, "renderNums", renders);
			return number;
		}
	}
}
