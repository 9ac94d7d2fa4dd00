using UnityEngine;

/// <summary>
/// The hint shown over the first run (prefabs/states/tutorialanimationstate). The player's first
/// touch closes it and goes on to the play state, so that touch already takes the shape in hand.
/// </summary>
public class TutorialAnimationState : DNGameState
{
	public override bool OnMouseDown(Vector2 pos)
	{
		DNStateManager.GetInstance().PopState();
		return PlayState.GetInstance().OnMouseDown(pos);
	}
}
