/*
 * Concrete window type that relies entirely on UIWindowAbstract's active toggling.
 */
using UnityEngine;


public class UITooltipDefault : UIWindowAbstract {

   
	
}
