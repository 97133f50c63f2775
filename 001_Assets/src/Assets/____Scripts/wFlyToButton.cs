/*
 * Moves an effect object from where it was spawned to a GUI button, shows an optional message and
 * an arrow at the Inventary button, then destroys itself.
 */
using UnityEngine;

public class wFlyToButton : MonoBehaviour {

	// Find this camera in scene
	private Camera gui;
	private Camera world;

	private Transform button;

	private string message = string.Empty;
	public void Initiate(string idButton, string _message, float time) {
		
		button = myWin.GetButton(idButton).collider.transform;
		gui = gCamera.Get("MainGUICamera");
		world = gCamera.Get("MainCamera");

		message = _message;

		StartCoroutine(Fly(time));
	}

	private System.Collections.IEnumerator Fly(float time) {
        Transform myTrans = this.transform;
		Vector3 targetPosition = Vector3.zero;

		float t = 0;
		float rate = 1f / time;
        Vector3 startPosition = myTrans.position;
		do
        {
			yield return null;
			// The target is recomputed every frame by projecting the button through the GUI camera
			// to screen space and back through the world camera, so it follows a moving button.
			// The depth from the GUI camera is reused as the distance in front of the world
			// camera.
			targetPosition = world.ScreenToWorldPoint(gui.WorldToScreenPoint(button.position));

			// With a time of 2, rate is 0.5 per second and t reaches 1 after about two seconds;
			// Lerp clamps any overshoot.
			t += Time.deltaTime * rate;

			myTrans.position = Vector3.Lerp(startPosition,targetPosition,t);
		}while(t<1);

		if(!string.IsNullOrEmpty(message)){
			BrameroSpeak.ShowMessage(message);
		}

		GameObject arrow = pHelp.AtOnceCreateArrow(pHelp.Parse("[type:Button,appear:AtOnce,id:Inventary,offset:0|75|0]")[0]);
		GameObject.Destroy(arrow, 4f);
		
        GameObject.Destroy(gameObject);

	}

}
