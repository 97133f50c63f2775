/*
 * Window type with no behaviour beyond UIWindowAbstract's show and close.
 */
using UnityEngine;

public class UIWindowDefault : UIWindowAbstract {

   
	
}
