using UnityEngine;

/// <summary>
/// Dialog asking the player about notifications. Yes, No, the close button and the Android back key
/// all close it through OnCloseTouch, and Yes also schedules local notifications. Yes and No each
/// report an analytics event.
/// </summary>
public class WantToBeNotifiedState : DNGameState
{
    public DNGuiObject buttonYes;
    public DNGuiObject buttonNo;
    public DNGuiObject buttonClose;
    /// <summary>
    /// Remains false until the timer set in Init fires, and until then every close path is ignored.
    /// </summary>
    private bool showed = false;

    public WantToBeNotifiedState()
    {

    }

    public override void Init()
    {
        buttonYes.SetHandler(OnYesTouch);
        buttonNo.SetHandler(OnNoTouch);
        buttonClose.SetHandler(OnCloseTouch);
        // A timer built with 0.75 sets showed, which blocks closing while the dialog is still
        // appearing.
        AddGameObject(new DNTimer(delegate () { showed = true; }, 0.75f, 1));
        // Notifies GameData as soon as the dialog is set up.
        GameData.GetInstance().OnShowAskPermissionForNotify();
    }

    public void OnNoTouch()
    {	
        OnCloseTouch();
        StatisticsManager.GetInstance().Report("Don't want notify.");
    }

    private void OnCloseTouch()
    {
        if (showed)
        {
            // Hide tweens start first, and a timer built with 0.3 pops the state afterwards.
            RunHideGuiTweens();
            AddGameObject(new DNTimer(delegate ()
            {
                DNStateManager.GetInstance().PopState();
                // The unlock check runs after the pop, so its result appears with this dialog
                // gone.
                GameData.GetInstance().CheckNewCharacterUnlocked();
            }, 0.3f, 1));
        }
    }

    public override void OnAndroidBackTouch()
    {
        OnCloseTouch();
    }

    public void OnYesTouch()
    {
        // Marks that notifications are needed before scheduling them.
        GameData.GetInstance().NeedSheduleLocalNotifications();
        DNUtils.SheduleLocalNotifications();
        // The analytics event is reported even if the close is ignored because showed is still
        // false.
        OnCloseTouch();
        StatisticsManager.GetInstance().Report("Want notify.");
    }
}
