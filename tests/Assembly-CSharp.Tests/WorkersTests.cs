// Job 4: workers and gathering.
using System.Linq;
using EntitiesDataPlayer;
using Xunit;
using static Play;

public class WorkersTests {
	const string Speak = "Game_GUI/BrameroSpeak/line";

	static void PlayVillage() {
		Start();
		Run("click Play", "call Game_GUI/listStartingWindows/windowComics.UIWindowComics.EndShow", "wait 2");
	}

	static void Collect() {
		// At most six pickups, half a second apart.
		for (int i = 0; i < 6 && Find("BonusResource(Clone)") != null; i++) Run("click BonusResource(Clone)", "wait 0.5");
	}

	static bool Said(string text) {
		// Checks all three speech lines, since the message may not be on the first.
		return Enumerable.Range(0, 3).Any(i => Label(Speak + i + "/label") == text);
	}

	[Fact]
	public void AClickedTreeSendsTheNearestFreeWorkerWhoCutsItForWood() {
		PlayVillage();
		Look("Main/Trees_collect1/IconAward");
		Run("click Main/Trees_collect1/IconAward", "wait 1");
		// Single fails unless exactly one worker was sent.
		WorkerBehavior worker = gDataLocations.GetObjects<WorkerBehavior>(0).Single(w => !w.isFree);
		Assert.True(worker.GetComponent<WorkerMove>().isRun);
		Run("wait 5");
		Assert.False(worker.GetComponent<WorkerMove>().isRun);   // arrived: working, not walking
		Assert.True(worker.StartProcess);
		Run("wait 12");
		Assert.True(worker.isFree);
		Collect();
		Assert.Equal(10, Player.Get(pResources.Wood));

		// a planted seed grows and is harvested
		Run("call Player.Add Food 10", "click Main/Plot", "click A_5", "click B_20", "wait 25");
		// Polls up to 30 more seconds for the harvest icon.
		for (int i = 0; i < 30 && !(Find("Main/Plot/IconAward")?.activeInHierarchy ?? false); i++) Run("wait 1");   // a worker plants it when one is free
		Run("click Main/Plot/IconAward", "wait 1");
		Collect();
		Assert.Equal(25, Player.Get(pResources.Food));
	}

	[Fact]
	public void WithEveryWorkerBusyATaskIsRefusedOrQueuedAndStartsWhenAWorkerIsFree() {
		PlayVillage();
		Look("Main/Trees_collect1/IconAward");
		Run("click Main/Trees_collect1/IconAward");
		Look("Main/Fishing1/IconAward");
		Run("click Main/Fishing1/IconAward", "wait 1", "click Main/Stones1/IconAward");
		Assert.True(Said("All workers are busy."));   // 88: the queue is not unlocked yet
		// A refused task is not queued.
		Assert.Equal(0, GameWorld.GetCountDelayedTasks());

		Run("call pUnLock.Do DelayedTasks Actions", "wait 1", "click Main/Stones1/IconAward", "wait 0.5", "click Main/Trees_collect1/IconAward");
		Assert.True(Said("All workers are busy: the task has been queued."));   // 90
		// Both clicks were queued: stones first, then the tree.
		Assert.Equal(2, GameWorld.GetCountDelayedTasks());
		Run("wait 0.5", "call Player.Add Food 5", "click Main/Plot", "click A_5", "click B_20");
		Assert.True(Said("The task queue is full."));   // 89: as many tasks wait as there are workers
		Assert.Equal(2, GameWorld.GetCountDelayedTasks());

		// While queued, the stones object is renamed with "Mining"; cancelling restores its name.
		Run("click Main/Stones1Mining/Buttons/DenyProcess");   // cancel takes the stones out of the queue
		Assert.Equal(1, GameWorld.GetCountDelayedTasks());
		Assert.Equal("Stones1", Find("Main/Stones1").name);

		// speed-up: the fishing ends at once for its crystals; the queued tree has gone to the first worker freed
		Run("call Player.Add Crystals 5", "wait 3", "click Main/Fishing1Fishing", "click P_0", "wait 10");
		// Five crystals were added and three remain, so the speed-up cost two, assuming none were
		// held before.
		Assert.Equal(3, Player.Get(pResources.Crystals));
		Assert.Equal(0, GameWorld.GetCountDelayedTasks());
		// The object is found again under its plain name only once its process is over.
		Assert.NotNull(Find("Main/Fishing1"));   // its process over (named back) long before its 20 s
	}
}
