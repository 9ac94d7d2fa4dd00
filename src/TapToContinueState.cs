/*
 * Any touch pushes the transition from pause to the main menu; the base class still handles the
 * touch.
 */
using UnityEngine;

public class TapToContinueState : DNGameState
{
	public TapToContinueState(): base()
	{
		
	}
    
    public override bool OnMouseDown(Vector2 pos)
    {
        DNStateManager.GetInstance().PushState<PauseToMainMeneTransitionState>();
        return base.OnMouseDown(pos);
    }
}
