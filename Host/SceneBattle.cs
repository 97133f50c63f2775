// The battle (job 8): the arenas 18 and 19 (the other arenas are in SceneLocations), the battle prefab (worldBattle with
// the arena's cells on the battle-place layer, DataBattle with the warrior tags and its cursors), the warrior prefabs by
// WarriorTag and the hero (Unit with its data, body with the animation, shooting and target points, the count number),
// the bullets, effects and floating numbers they load, the debug panel's test squads, the battle interface (mGUIBattle:
// turn order X_11..19, auto-combat X_20, skip X_8, defend X_9, spell book X_201, unit skills X_31.., spells X_70..) and
// the end window (mWinLostBattle, its button M_2 back to the map).
using System;
using System.Linq;
using System.Reflection;
using EntitiesDataBattle;
using UnityEngine;
using _DataLocation;
using _WindowPanel;

namespace Host {
	public static partial class Scene {
		/// <summary>
		/// These layer numbers must match the layers the battle code tests against.
		/// </summary>
		const int LayerWarrior = 8, LayerBattlePlace = 15;

		static void BuildBattle() {
			// the arenas (ListLocation 2-19, 18 and 19 unnamed): a 12x8 grid in front of the hero's rock (worldBattle puts
			// the hero at 3876, 50, 204), the camera looking down on it
			gDataLocations data = (gDataLocations)singles[typeof(gDataLocations)];
			// These indexers throw unless earlier builders have registered the type.
			debugCoverage coverage = (debugCoverage)singles[typeof(debugCoverage)];
			Transform scripts = singles[typeof(Manager)].transform.Find("Locations");
			acCoverage arena = null;
			// With ListLocation 2-19, i = 2 is named "Battle1" and i = 19 "Battle18". After the
			// loop, arena is the last one, 19.
			for (int i = (int)ListLocation.Battle1; i < 20; i++) {
				// countCell 96 is Width × Height, 12 × 8.
				arena = coverage.coverages[i] = new acCoverage { name = "Battle" + (i - 1), Width = 12, Height = 8, countCell = 96, offsetCell = 5, sizeCell = 5,
					heightY = 0, positionFirstCell = new Vector3(3890, 0, 195) };
				// A location that already exists is kept. Only empty slots get a BattleLocation,
				// which is not registered as a single.
				if (data.locations[i] == null) data.locations[i] = (BaseLocation)Add(Child(scripts.gameObject, "Battle" + (i - 1)), typeof(BattleLocation), false);
				data.gameLocations[i] = new _DataWorldObjects.GameLocation { Id = "Battle" + (i - 1), startPositionCamera = new Vector3(3917, 290, -230),
					mainAspect = new BoundsAspect(BoundsAspect.type.aspect_16on9, 3800, 4000, -300, 0) };
			}

			// the debug panel's test battle: the squads its inspector holds
			BrameroDebug debug = (BrameroDebug)singles[typeof(BrameroDebug)];
			debug.FriendWarrior = new[] { new BrameroDebug.DebugWarrior { name = WarriorTag.Defender, Count = 4 }, new BrameroDebug.DebugWarrior { name = WarriorTag.Hunter, Count = 2 } };
			debug.EnemyWarrior = new[] { new BrameroDebug.DebugWarrior { name = WarriorTag.Gnoblin, Count = 3 } };

			// All arenas share one size and one first cell, so the cells built from the last arena
			// fit every arena.
			BattlePrefab(arena);
			Warrior[] warriors = XMLLoad.Deserialize<ListWarrior>("Data", "BattleWarriors").list;
			// One prefab per warrior in the data file, found by the path of its tag.
			foreach (Warrior w in warriors) Resources.Register("Prefabs/Battle/Warriors/" + w.tag, WarriorPrefab(w));
			foreach (string bullet in new[] { "bulletShaman", "Arrow", "Spear", "AxeWar" }) Resources.Register("Prefabs/Battle/Weapons/" + bullet, Bullet(bullet));
			// Each public static FX field of FXBattle registers one prefab under its name.
			foreach (FieldInfo f in typeof(FXBattle).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(FXBattle.FX))) {
				FXBattle.FX kind = (FXBattle.FX)f.GetValue(null);
				GameObject fx = new GameObject(kind.name);
				EngineLoop.MarkAsPrefab(fx);
				fx.AddComponent<ParticleSystem>();
				if (kind.time < 0) fx.AddComponent<BulletSimple>();   // kept effects; the spells' ones fly (FrostBolt, Lightning, Fireball …)
				Resources.Register("Prefabs/Battle/FX/" + kind.name, fx);
			}
			foreach (string n in new[] { wNumber.Type2, wNumber.Type3, wNumber.Type4, wNumber.Type5 }) Resources.Register(wNumber.PathLoading + n, Number(n));

			BattleGUI((myWin)singles[typeof(myWin)]);
		}

		/// <summary>Prefabs/Battle/battleTest: the battle controller, the arena's cells (a collider each on the battle-place
		/// layer, named by the cell index), the prefabs by tag, the cursors; and the turn marker it loads.</summary>
		static void BattlePrefab(acCoverage arena) {
			// Made directly, not through Root, so Open does not add it to roots or activate it.
			GameObject go = new GameObject("battleTest");
			EngineLoop.MarkAsPrefab(go);
			worldBattle battle = go.AddComponent<worldBattle>();
			acDataCoverage cells = go.AddComponent<acDataCoverage>();
			// init_ is false so that instances of this prefab leave acDataCoverage.Instance to the
			// scene's coverage.
			cells.init_ = false;
			// 12 × 8 gives 96 cells, with children named 0 to 95 to match rendererCells positions.
			cells.count = arena.Width * arena.Height;
			GameObject place = Child(go, "Cells");
			// Set before the loop because Child copies the parent's layer, so every cell lands on
			// the battle-place layer.
			place.layer = LayerBattlePlace;
			for (int i = 0; i < cells.count; i++) {
				GameObject cell = Child(place, i.ToString());
				cell.transform.position = arena.positionCell(i);
				cell.AddComponent<BoxCollider>().size = new Vector3(arena.sizeCell, 0.1f, arena.sizeCell);
				cells.rendererCells.Add(cell.AddComponent<MeshRenderer>());
			}
			battle.effectDamage = TextWorld("effectDamage").transform;
			battle.prefabTextWorld = TextWorld("textWorld");
			// A layer mask for warriors, not the layer number: 1 << 8 is 256.
			battle.layerUnit = 1 << LayerWarrior;
			battle.selectedTexture = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };

			DataBattle prefabs = go.AddComponent<DataBattle>();
			// Tags follow the order of WarriorTag's declaration, leaving out "none".
			Set(prefabs, "tags", Enum.GetNames(typeof(WarriorTag)).Where(n => n != "none").ToArray());
			typeAction[] actions = { typeAction.Attack, typeAction.AttackShoot, typeAction.MoveToTarget, typeAction.ApplySkillPlayer };
			// One cursor object per listed action, each with its own renderer, effect and
			// rotation.
			Set(prefabs, "cursors", actions.Select(a => {
				GameObject c = Child(go, "cursor" + a);
				return new DataBattle.CursorGameObject { action = a, transform = c.transform, renderer = c.AddComponent<MeshRenderer>(),
					effect = c.AddComponent<ParticleSystem>(), rotate = Rotating(c) };
			}).ToArray());
			Resources.Register("Prefabs/Battle/battleTest", go);

			GameObject selected = new GameObject("Selected");
			EngineLoop.MarkAsPrefab(selected);
			selected.AddComponent<MeshRenderer>();
			Resources.Register("Prefabs/Battle/Environment/Selected", selected);
		}

		static Rotate Rotating(GameObject go) {
			Rotate r = go.AddComponent<Rotate>();
			Set(r, "cachedTransform", go.transform);
			return r;
		}

		static TextMesh TextWorld(string name) {
			GameObject go = new GameObject(name);
			EngineLoop.MarkAsPrefab(go);
			go.AddComponent<MeshRenderer>();
			return go.AddComponent<TextMesh>();
		}

		static readonly string[] AnimationIds = { Unit.AnimationIdle, Unit.AnimationMoved, Unit.AnimationAttack, Unit.AnimationShooting, Unit.AnimationHit, Unit.AnimationDeath, "Cast", "ThrowAx" };

		/// <summary>A warrior (or the hero) on the battle layer: its data, the body with the animation, the shooting and
		/// target points, the creatures' count over it, its bullet.</summary>
		static GameObject WarriorPrefab(Warrior data) {
			GameObject go = new GameObject(data.tag.ToString());
			EngineLoop.MarkAsPrefab(go);
			go.layer = LayerWarrior;
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.center = new Vector3(0, 5, 0);
			box.size = new Vector3(4, 10, 4);
			Unit unit = go.AddComponent<Unit>();
			unit.main = data;
			// The skill list is never null, so code reading it can iterate without a check.
			if (data.attack.skills == null) data.attack.skills = new SkillsBattleUnits.WarriorSkill[0];   // Unity keeps an empty array
			unit.cachedTransform = go.transform;
			unit.body = Child(go, "body").transform;
			// Turning and animation act on the same body transform.
			unit.rotate = unit.body;
			unit.pointShooting = Child(unit.body.gameObject, "pointShooting").transform;
			unit.pointShooting.localPosition = new Vector3(0, 6, 2);
			unit.targetBullet = Child(go, "targetBullet").transform;
			unit.targetBullet.localPosition = new Vector3(0, 5, 0);
			Animation anim = unit.body.gameObject.AddComponent<Animation>();
			// Empty clips so that every animation id used below finds a clip.
			foreach (string id in AnimationIds) anim.AddClip(new AnimationClip(), id);
			pAnimation pAnim = unit.body.gameObject.AddComponent<pAnimation>();
			Set(pAnim, "cachedAnimation", anim);
			pAnim.StartPlayBlend = true;
			// Idle blends and loops, moving loops, and every other animation runs once as an
			// action.
			pAnim.ListAniamtions = AnimationIds.Select(id => new pAnimation.DataClip { ID = id, name = id,
				typeRunning = id == Unit.AnimationIdle ? pAnimation.Running.Blend : pAnimation.Running.Action,
				wrap = id == Unit.AnimationIdle || id == Unit.AnimationMoved ? pAnimation.pWrapMode.Loop : pAnimation.pWrapMode.Once }).ToArray();
			Set(unit, "myAnim", pAnim);
			Set(unit, "effects", new[] { Child(go, "effect0").AddComponent<ParticleSystem>(), Child(go, "effect1").AddComponent<ParticleSystem>() });
			GameObject count = Number("labelCountCreature");
			count.transform.SetParent(go.transform, false);
			count.transform.localPosition = new Vector3(0, 12, 0);
			wNumber label = count.GetComponent<wNumber>();
			Set(label, "isEffect", false);   // it stays over the unit: no sign, icon or flight
			Set(label, "isSign", false);
			label.isIcon = false;
			Set(unit, "labelCountCreature", label);
			// Hero throws Spear, Hunter shoots Arrow, and every other warrior uses bulletShaman.
			string bullet = data.tag == WarriorTag.Hero ? "Spear" : data.tag == WarriorTag.Hunter ? "Arrow" : "bulletShaman";
			Set(unit, "pathLoadingPrefabBullet", "Prefabs/Battle/Weapons/" + bullet);
			// The hero shares the unit's animation, and throws spears and casts from the same
			// shooting point.
			if (data.tag == WarriorTag.Hero) {
				HeroBattle hero = go.AddComponent<HeroBattle>();
				Set(hero, "myAnim", pAnim);
				hero.pointSpear = unit.pointShooting;
				hero.pointCast = unit.pointShooting;
				Set(hero, "effects", new[] { Child(go, "cast0").AddComponent<ParticleSystem>(), Child(go, "cast1").AddComponent<ParticleSystem>() });
			}
			return go;
		}

		static GameObject Bullet(string name) {
			GameObject go = new GameObject(name);
			EngineLoop.MarkAsPrefab(go);
			Type kind = name == "Arrow" ? typeof(Arrow) : name == "Spear" ? typeof(Spear) : name == "AxeWar" ? typeof(AxeWar) : typeof(BulletSimple);
			Component b = go.AddComponent(kind);
			if (b is Spear || b is AxeWar) Set(b, "transformRotate", Child(go, "rotate").transform);
			if (b is Bulletv1) {   // the curves of flight, as the inspector holds them
				Array curves = Get<Array>(b, "dataCurveFly");
				// Each array entry is replaced by a fresh instance, which may use a non-public
				// constructor. The component must already hold a sized array.
				for (int i = 0; i < curves.Length; i++) curves.SetValue(Activator.CreateInstance(curves.GetType().GetElementType(), true), i);
			}
			return go;
		}

		/// <summary>The battle interface and the end-of-battle window, with the colliders Battle and myInput read.</summary>
		static void BattleGUI(myWin win) {
			var start = win.listStartingWindows;
			myWindowsGUI[] list = Get<myWindowsGUI[]>(win, "list");
			mGUIBattle gui = start._mGUIBattle;
			GameObject[] parts = Get<GameObject[]>(gui, "partsInterface");
			foreach (GameObject p in parts) p.SetActive(false);   // on while a battle is on (mGUIBattle.ActivateInterface)
			myNGUIClasses.gButton_v2_0 auto = Get<myNGUIClasses.gButton_v2_0>(gui, "buttonAutoCombat");
			auto.collider.name = "X_20";
			// The buttons move under parts[0], so they show only while that part is active.
			auto.collider.transform.parent.SetParent(parts[0].transform, false);
			// Ids are given by position in gui.buttons, which must not have more than eight
			// entries.
			string[] ids = { "X_5", "X_9", "X_8", "X_201", "X_6", "X_7", "X_10", "X_0" };
			for (int i = 0; i < gui.buttons.Length; i++) {
				gui.buttons[i].collider.name = ids[i];
				gui.buttons[i].collider.transform.parent.SetParent(parts[0].transform, false);
			}
			pContainerItems steps = Get<pContainerItems>(gui, "stepsWarrior");
			steps.transform.SetParent(parts[1].transform, false);
			Items<pItemStepWarrior>(steps, 9);
			// The nine turn slots get colliders X_11 to X_19: i = 0 gives X_11 and i = 8 gives
			// X_19.
			for (int i = 0; i < 9; i++) {
				pItemStepWarrior item = (pItemStepWarrior)steps[i];
				item.cachedCollider.name = "X_" + (11 + i);
				UnityEngine.Object.DestroyImmediate(item.warrior.gameObject);   // set by the turn order
				item.warrior = null;
			}
			pContainerItems skills = Get<pContainerItems>(gui, "containerSkillsUnit");
			skills.transform.SetParent(parts[2].transform, false);
			Items<pItemSkillWarrior>(skills, 5);
			pContainerItems spells = Get<pContainerItems>(gui, "containerSkillsPlayer");
			spells.transform.SetParent(list[(int)Window.BattleBookHeroSkills].parent.transform, false);
			Items<pItemSkillPlayerBattle>(spells, 8);
			// The collider is named C_ plus the window's index. Add also gives it a button place.
			Add(Child(list[(int)Window.BattleBookHeroSkills].parent, "C_" + (int)Window.BattleBookHeroSkills), typeof(BoxCollider));   // the book's close button
			foreach (string panel in new[] { "panelUnit", "panelPlayer" }) {
				object info = Get<object>(gui, panel);
				pContainerItems[] containers = Get<pContainerItems[]>(info, "containerItems");
				// Each panel's first container is moved into its own info window: the unit panel
				// into the warrior info, the player panel into the hero info.
				containers[0].transform.parent.SetParent(list[(int)(panel == "panelUnit" ? Window.BattleWarriorInfo : Window.BattleHeroInfo)].parent.transform, false);
			}
			pContainerItems hanged = Get<pContainerItems[]>(Get<object>(gui, "panelUnit"), "containerItems")[1];   // the warrior's hanging effects, hovered for their tooltip
			Items<pItemHangedEffectSkill>(hanged, 6);
			Cells(hanged, "collider", null, 0);
			// the warrior's info: name, level, attack, defence, luck, speed, damage and health (mGUIBattle.OpenInfoPanel)
			object unitInfo = Get<object>(gui, "panelUnit");
			UILabel[] infoLabels = Get<UILabel[]>(unitInfo, "infoLabels");
			// One more label, a sibling of the first, is added at the end of the array.
			Set(unitInfo, "infoLabels", infoLabels.Append(Child(infoLabels[0].transform.parent.gameObject, "infoLabels7").AddComponent<UILabel>()).ToArray());

			mWinLostBattle end = start._mWinLostBattle;
			// Item counts: 4 awards and 6 losses for each side.
			Items<pItemAward>(Get<pContainerItems>(end, "awards"), 4);
			Items<pItemInfoWarrior>(Get<pContainerItems>(end, "lossesEnemies"), 6);
			Items<pItemInfoWarrior>(Get<pContainerItems>(end, "lossesAllies"), 6);
			end.scrShowTotemIco._arSprites = new UISprite[0];   // the totems' icons (4 totems battle)
			// Added through Add, so M_2 gets its own button place on the GUI plane.
			Add<BoxCollider>(Child(end.gameObject, "M_2"));
		}
	}
}
