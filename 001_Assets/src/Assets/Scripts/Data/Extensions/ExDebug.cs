/*
 * Logs console messages tinted by a rich-text color tag.
 */
using UnityEngine;

/// <summary>Colored log messages (rich text).</summary>
public static class ExDebug {
	public enum Color {
		chocolate,
		gold,
		khaki,
		lavender,
		pink
	}

	public static void Log(Color color, string message) {
		// The enum member's name is written into the tag, so gold yields color=gold.
		Debug.Log("<color=" + color + ">" + message + "</color>");
	}
}
