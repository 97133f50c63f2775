/*
 * Concrete window type that inherits all of its behaviour from UIWindowAbstract.
 */
using UnityEngine;

public class UIPanelMainControl : UIWindowAbstract {



}
