/*
 * Panel type that adds nothing to UIWindowAbstract's show and close.
 */
using UnityEngine;


public class UIPanelDefault : UIWindowAbstract {

   
	
}
