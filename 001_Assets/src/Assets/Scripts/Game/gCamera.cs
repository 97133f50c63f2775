/*
 * Keeps a static registry of cameras: slot 0 holds the "MainCamera"-tagged camera and slot 1 the
 * "MainGUICamera" one, while cameras with other tags are appended. Get finds a camera by tag, and
 * the Point methods convert positions through it.
 */
using UnityEngine;

public class gCamera{
	public static Camera[] list = new Camera[2];
	public static Camera main = null;
	public static Camera gui = null;
	private const string TagWorldCamera = "MainCamera";
	private const string TagGUIMainCamera = "MainGUICamera";
	private static int count = 2;
	public static Vector3 PointWSToSW(string fromTagCamera, string toTagCamera, Vector3 position){
		Camera cameraFrom = gCamera.Get( fromTagCamera ),
		cameraTo = gCamera.Get( toTagCamera );
		// Projects position to the screen of the toTagCamera camera, then maps that screen point
		// back into the world with the fromTagCamera camera.
		return cameraFrom.ScreenToWorldPoint( cameraTo.WorldToScreenPoint( position ) );
	}
	private static int GetCashe(string tag){
		switch( tag ){
		case TagWorldCamera:	return 0;
		case TagGUIMainCamera:	return 1;
		}
		return -1;
	}
	public static Vector3 PointSToW(string tag, Vector3 position){
		Camera camera = gCamera.Get( tag );
		return camera.ScreenToWorldPoint( position );
	}
	public static Vector3 PointWToS(string tag, Vector3 position){
		Camera camera = gCamera.Get( tag );
		return camera.WorldToScreenPoint( position );
	}
	public static Camera Get(string tag){
		int index = GetCashe( tag );
		if( index > -1 ){
			return gCamera.list[index];
		}
		// Other tags are searched linearly across all slots, including the two fixed ones.
		for(int i=0;i<gCamera.count;i++){
			if( gCamera.list[i].tag.Equals( tag ) ){
				return gCamera.list[i];
			}
		}
		return null;
	}
	public static Camera Add{set{
			if( value != null ){
				switch( value.tag ){
				case TagWorldCamera:
					gCamera.list[0] = value; return;
				case TagGUIMainCamera:
					gCamera.list[1] = value; return;
				}
				// Any other tag is appended, growing the list by one each time, even if that
				// camera is already present.
				System.Array.Resize<Camera>(ref gCamera.list, gCamera.count+1);
				gCamera.list[gCamera.count] = value;
				gCamera.count++;
			}
		}
	}
}
