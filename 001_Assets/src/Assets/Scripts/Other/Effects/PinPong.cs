using UnityEngine;

public class PinPong {
	/// <summary>Stops every running MovedPingPong effect and puts it back to its start; visibility is kept.</summary>
	public static void StopAllPingPong() {
		foreach (MovedPingPong effect in Object.FindObjectsOfType<MovedPingPong>()) {
			Renderer render = effect.GetComponent<Renderer>();
			Collider collider = effect.GetComponent<Collider>();
			bool rendered = render != null && render.enabled;
			bool clickable = collider != null && collider.enabled;
			effect.Play(false);
			if (render != null) render.enabled = rendered;
			if (collider != null) collider.enabled = clickable;
		}
	}
}
