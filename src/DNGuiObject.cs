/*
 * A base for GUI objects: each mouse handler returns false, meaning the event was not handled, and
 * the handler and fade methods do nothing unless overridden.
 */
using UnityEngine;
using System;

public class DNGuiObject : DNGameObject {

	public bool inputEnabled = true;

	public virtual bool OnMouseDown(Vector2 pos)
	{
		return false;
	}

	public virtual bool OnMouseUp(Vector2 pos)
	{
		return false;
	}

	public virtual bool OnMouseMove(Vector2 pos)
	{
		return false;
	}

	public virtual void SetHandler(Action handler)
	{
		
	}

	public virtual void RunShowWithAlphaAnim(float delay = 0)
	{
		
	}

	public virtual void RunHideWithAlphaAnim(float delay = 0)
	{

	}
}
