/*
 * A yes/no dialog for rating the game. Yes opens the rating page, records the click in the game
 * data and then closes the dialog. No, the close button and the Android back key close it by
 * playing the hide tweens and popping this state after half a second.
 */
using UnityEngine;

public class RateState : DNGameState
{
    public DNButtonUpDownText buttonYes;
    public DNButtonUpDownText buttonNo;
    public DNGuiObject buttonClose;
    
    public RateState()
        :base()
    {
    }

    public override void Init()
    {
        buttonYes.SetHandler(OnYesTouch);
        buttonNo.SetHandler(OnNoTouch);
        buttonClose.SetHandler (OnNoTouch);
    }

    void OnYesTouch()
    {
        Application.OpenURL(Constants.ANDROID_RATE_URL);
        GameData.GetInstance().OnRateClick();
        // Yes closes the dialog through the same delayed pop as No.
        OnNoTouch();
    }

    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);
        
    }

    void OnNoTouch()
    {
        RunHideGuiTweens();
        AddGameObject(new DNTimer(() =>
                                  {
                                       DNStateManager.GetInstance().PopState();
                                       }
                                  ,0.5f));
    }

    public override void OnAndroidBackTouch ()
    {
        OnNoTouch();
    }
}
