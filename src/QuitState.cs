/*
 * A yes/no quit dialog. Yes saves the game data and quits the application. No, the close button
 * and the Android back key all play the hide tweens and then pop this state.
 */
using UnityEngine;

public class QuitState : DNGameState
{
    public DNButtonUpDownText buttonYes;
    public DNButtonUpDownText buttonNo;
    public DNGuiObject buttonClose;
    
    public QuitState():base()
    {
    }

    public override void Init()
    {
        buttonYes.SetHandler(OnYesTouch);
        buttonNo.SetHandler(OnNoTouch);
        buttonClose.SetHandler(OnNoTouch);
    }

    void OnYesTouch()
    {
        GameData.GetInstance().Save();
        Application.Quit();
    }

    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);
        
    }

    void OnNoTouch()
    {
        RunHideGuiTweens();
        // The pop waits 0.5 s so the hide tweens can finish before the state is removed from the
        // stack.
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
