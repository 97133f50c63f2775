using _WindowPanel;

/// <summary>
/// <para>Seed shop (ID "ShopSeeds", window Window.ShopSeeds), opened for Plot.selected.</para>
/// <para>Buy button of cell k is the collider "B_(20+k)" (pItemSeed.editInitiate; BaseShop._Click subtracts 20).</para>
/// </summary>
public class ShopSeeds : BaseShop
{
	public ShopSeeds()
	{
		ID = "ShopSeeds";
	}


	/// <summary>
	/// Click in the window: a cell's buy button plants that seed.
	/// </summary>
	public override void Click(int id)
	{
		if (id >= 0 && id < container.countItems)
			Buy(id);
	}


	/// <summary>
	/// Plants the seed shown in cell id on the selected plot (Plot.PlantSeed: checks the cost,
	/// the process "Planting" takes it) and closes the shop, unless resources are not enough.
	/// </summary>
	public override void Buy(int id)
	{
		pItemSeed item = container[id] as pItemSeed;
		if (item == null || item.content == null)
			return;
		if (item.content.LevelPlayer > Player.Level)
			return;

		Plot plot = Plot.selected != null ? Plot.selected : Build.Selected as Plot;
		if (plot == null)
			return;

		// -1 planted, 0 the plot is already planting, 2 not enough resources
		if (plot.PlantSeed(item.content, id) != 2)
			myWin.Panel(Window.ShopSeeds, false);
	}


	/// <summary>
	/// Redraws the cells (costs, not enough resources, level) keeping the page.
	/// </summary>
	public override void UpdateContent()
	{
		if (container != null)
			container.Offset = container.offsetCounter;
	}
}
