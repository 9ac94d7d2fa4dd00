/*
 * Pause overlay: continue or Android back plays the hide tweens and pops the state after 0.7 s,
 * while exit pushes the transition to the main menu.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class PauseState : DNGameState
{
    public DNButtonUpDownIcon continueButton;
    public DNButtonUpDownIcon exitButton;

    public override void Init()
    {
        exitButton.SetHandler(OnExitTouch);
        continueButton.SetHandler(OnContinueTouch);
    }

    private void OnContinueTouch()
    {
        RunHideGuiTweens();
        // The pop waits 0.7 s so the hide tweens can finish.
        AddGameObject(new DNTimer(DNStateManager.GetInstance().PopState, 0.7f));
    }

    private void OnExitTouch()
    {
        DNStateManager.GetInstance().PushState<PauseToMainMeneTransitionState>();
    }

    public override void OnAndroidBackTouch()
    {
        OnContinueTouch();
    }
}
