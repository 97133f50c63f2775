/*
 * Picks full-screen and windowed resolutions and a quality level from the hardware the first time
 * either resolution is read. Each getter calls LoadStep while its field still has zero width and
 * height, and LoadStep fills both fields at once. It counts a machine as light from its pixel
 * fillrate, or from memory when the fillrate is negative. Light machines get quality level 0 and
 * sizes from a fixed aspect table. Others keep the desktop size and get a smaller window of the
 * same aspect where one is found.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
	private struct aspectMonitor
	{
		public float aspect;

		public int width;

		public int height;

		public int widthWindowed;

		public int heightWindowed;

		public aspectMonitor(float _aspect, int _width, int _height, int _widthWindowed, int _heightWindowed)
		{
			aspect = _aspect;
			width = _width;
			height = _height;
			widthWindowed = _widthWindowed;
			heightWindowed = _heightWindowed;
		}
	}

	public static int PixelFillrate = 4500;

	private static Resolution fullScreenResolution;

	private static Resolution windowedModeResolution;

	public static Resolution lastApplyResolution;

	/// <summary>
	/// For each aspect ratio, the full-screen and windowed sizes used on light machines. An aspect
	/// counts as matching when it is within 0.01.
	/// </summary>
	private static aspectMonitor[] lightMinimalResolutions = new aspectMonitor[6]
	{
		new aspectMonitor(1.3333334f, 1024, 768, 800, 600),
		new aspectMonitor(1.25f, 1280, 1024, 800, 600),
		new aspectMonitor(1.5f, 800, 600, 720, 576),
		new aspectMonitor(1.7066667f, 1024, 600, 720, 576),
		new aspectMonitor(5f / 3f, 1280, 800, 800, 600),
		new aspectMonitor(16f / 9f, 1280, 720, 800, 600)
	};

	public static Resolution WindowedModeResolution
	{
		get
		{
			if (windowedModeResolution.width == default(Resolution).width && windowedModeResolution.height == default(Resolution).height)
			{
				LoadStep();
			}
			return windowedModeResolution;
		}
		set
		{
			windowedModeResolution = value;
		}
	}

	public static Resolution FullScreenResolution
	{
		get
		{
			if (fullScreenResolution.width == default(Resolution).width && fullScreenResolution.height == default(Resolution).height)
			{
				LoadStep();
			}
			return fullScreenResolution;
		}
		set
		{
			fullScreenResolution = value;
		}
	}

	public static ScreenManager Instance { get; private set; }

	private void Awake()
	{
		Instance = this;
	}

	private static Resolution[] UpdateMainResolutions(Resolution current, bool light)
	{
		// Index 0 holds full-screen and index 1 windowed. The window starts at 640x480, and both
		// results are forced to 60 Hz.
		Resolution[] result = new Resolution[2];
		Resolution resolution = new Resolution();
		resolution.width = 640;
		resolution.height = 480;
		resolution.refreshRate = 60;
		current.refreshRate = 60;
		// Short desktops get full-screen height 600 and a 640x480 window. Example: light 1024x600
		// becomes 800x600 full-screen.
		if (current.height <= 600)
		{
			current.height = 600;
			if (light)
			{
				current.width = 800;
			}
			result[0] = current;
			result[1] = resolution;
			return result;
		}
		// Example: light 1920x1080 has aspect 1.7778. That first matches the 16/9 entry, giving
		// 1280x720 full-screen and an 800x600 window.
		float aspect = 1f * current.width / current.height;
		if (light)
		{
			for (int i = 0; i < lightMinimalResolutions.Length; i++)
			{
				if (!(Mathf.Abs(aspect - lightMinimalResolutions[i].aspect) <= 0.01f))
				{
					continue;
				}
				current.width = lightMinimalResolutions[i].width;
				current.height = lightMinimalResolutions[i].height;
				resolution.width = lightMinimalResolutions[i].widthWindowed;
				resolution.height = lightMinimalResolutions[i].heightWindowed;
				result[0] = current;
				result[1] = resolution;
				return result;
			}
		}
		if ((current.height == 768 && (current.width == 1366 || current.width == 1360)) || (current.width == 1360 && current.height == 1024))
		{
			resolution.width = 800;
			resolution.height = 600;
			result[0] = current;
			result[1] = resolution;
			return result;
		}
		if (current.width == 1400 && current.height == 1050)
		{
			resolution.width = 1024;
			resolution.height = 768;
			result[0] = current;
			result[1] = resolution;
			return result;
		}
		// Scans the supported modes from the end down to index 1. It takes the first mode that is
		// smaller than the desktop on both sides, at least 800x600, and within 0.01 of the desktop
		// aspect. If none qualifies, the window stays 800x600.
		Resolution[] resolutions = Screen.resolutions;
		int count = ((resolutions != null) ? resolutions.Length : 0);
		resolution.width = 800;
		resolution.height = 600;
		for (int i = count - 1; i > 0; i--)
		{
			int width = resolutions[i].width;
			int height = resolutions[i].height;
			if (!(width < current.width) || !(height < current.height) || width < resolution.width || height < resolution.height)
			{
				continue;
			}
			float candidateAspect = 1f * width / height;
			if (Mathf.Abs(aspect - candidateAspect) <= 0.01f)
			{
				resolution = resolutions[i];
				break;
			}
		}
		result[0] = current;
		result[1] = resolution;
		return result;
	}

	private static void LoadStep()
	{
		PixelFillrate = SystemInfo.graphicsPixelFillrate;
		int systemMemorySize = SystemInfo.systemMemorySize;
		// Example: fillrate -1 with 1024 MB of memory counts as light, and so does fillrate 1000
		// with any amount of memory.
		bool light = (PixelFillrate > -1 && PixelFillrate <= 1250) || (PixelFillrate < 0 && systemMemorySize < 1500);
		Resolution[] resolutions = UpdateMainResolutions(Screen.currentResolution, light);
		FullScreenResolution = resolutions[0];
		WindowedModeResolution = resolutions[1];
		QualitySettings.SetQualityLevel((!light) ? 1 : 0);
		// Weak shader support or a fillrate of 200 or less caps the global shader LOD at 300.
		if (SystemInfo.graphicsShaderLevel < 20 || SystemInfo.graphicsPixelFillrate <= 200)
		{
			Shader.globalMaximumLOD = 300;
		}
	}
}
