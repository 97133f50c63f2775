public static class WindowedAspects {
	static BoundsAspect mainAspect;

	/// <summary>Recomputes the camera bounds of worldCamera for the current screen and location.
	/// null keeps the bounds given before (at first the camera's own bounds).</summary>
	public static void UpdateWindowedAspect(BoundsAspect aspect = null) {
		// Until the camera and its aspect exist, nothing is applied and the stored aspect is left
		// as it was.
		if (worldCamera.Instance == null || worldCamera.Instance.currentAspect == null) return;
		if (aspect != null) mainAspect = new BoundsAspect(aspect);
		else if (mainAspect == null) mainAspect = new BoundsAspect(worldCamera.Instance.currentAspect);
		worldCamera.ApplyAspectWindow(mainAspect);
	}
}
