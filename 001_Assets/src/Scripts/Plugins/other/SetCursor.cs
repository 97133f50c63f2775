/*
 * Switches mCursor to the hand while the pointer is over this collider and back to main on exit;
 * isOver skips repeated sets.
 */
using UnityEngine;

/// <summary>
/// поставить смену курсора.
/// </summary>
public class SetCursor : MonoBehaviour {

    private bool isOver;

	void OnMouseOver()
	{
	    if(isOver)
		{
	        return;
	    }
		isOver = true;


        mCursor.SetCursor = typeAction.Hand;
	}
	void OnMouseExit()
	{
	    isOver = false;

        mCursor.SetCursor = typeAction.Main;
	}
}
