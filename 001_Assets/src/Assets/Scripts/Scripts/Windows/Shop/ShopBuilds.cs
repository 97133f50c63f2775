using UnityEngine;
using _WindowPanel;

/// <summary>
/// <para>Building shop (ID "Shop", window Window.Shop).</para>
/// <para>Buy button of cell k is the collider "B_k" (pItemShop.editInitiate);</para>
/// <para>the other buttons of the window follow the cells.</para>
/// </summary>
public class ShopBuilds : BaseShop
{
	// Buttons after the cells: "B_10" previous, "B_11" next, "B_12".."B_14" category tabs.
	public const int IdPrevious = 10;
	public const int IdNext = 11;
	public const int IdFirstTab = 12;
	public const int CountTabs = 3;


	/// <summary>
	/// Click in the window: a cell's buy button buys that building,
	/// the other buttons scroll the cells or choose the category.
	/// </summary>
	public override void Click(int id)
	{
		// Cells are checked first, so countItems must stay at 10 or below. Otherwise a cell would
		// take the id of a scroll or tab button.
		if (id >= 0 && id < container.countItems)
		{
			Buy(id);
			return;
		}

		if (id >= IdFirstTab && id < IdFirstTab + CountTabs)
		{
			// Example: id 13 selects category 1.
			container.SelectCategory(id - IdFirstTab);
			return;
		}

		switch (id)
		{
			case IdPrevious:
				container.Offset--;
				break;
			case IdNext:
				container.Offset++;
				break;
		}
	}


	/// <summary>
	/// Buys the building shown in cell id: closes the shop and puts a new, unfinished
	/// copy of its prefab on a free place in placing mode (Ok / Deny, dragging).
	/// The cost is taken when the place is accepted: Build.SetBuild starts the process
	/// "Build" with the costs of BaseShop.lastItem.
	/// </summary>
	public override void Buy(int id)
	{
		pItemShop item = container[id] as pItemShop;
		if (item == null || item.content == null)
			return;

		pShop.ItemContent data = item.content;
		// Level, resources and prefab are checked before the window closes, so a failed buy leaves
		// the shop open.
		if (data.LevelPlayer > Player.Level)
			return;
		if (!Player.isEnough(data.resourcesRequired))
			return;

		GameObject prefab = gDataPrefabs.Get(data.IdObject);
		if (prefab == null)
			return;

		myWin.Panel(Window.Shop, false);

		// A building still being placed is set down with its own item first.
		Build.Selected = null;
		// Set only after the previous building is settled above, because its SetBuild still reads
		// BaseShop.lastItem for its own costs.
		lastItem = item;

		GameObject clone = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
		clone.name = prefab.name;
		Build build = clone.GetComponent<Build>();
		build.location = _DataLocation.ListLocation.Main;
		build.finishedBuilding = false;

		Build.Selected = build;
		build.UpdateStart();
		myInput.isModeDragged = true;
		build.PanelAccept = true;
		build.DraggedStart();
		// debugCoverage.Width is one full row of cells, which UpdateStatePlace needs to step to
		// the next footprint row.
		build.UpdateStatePlace(build.placeSet.startIndexCoverage, debugCoverage.Width);
	}


	/// <summary>
	/// Redraws the cells (costs, not enough resources, level) keeping the page and category.
	/// </summary>
	public override void UpdateContent()
	{
		if (container != null)
			container.Offset = container.offsetCounter;
	}
}
