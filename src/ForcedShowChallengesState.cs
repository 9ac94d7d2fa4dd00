/*
 * Forces a visit to the challenges screen. Init moves the challenges button to x = -90 and aligns
 * the hint arrow and the hint text with it. UpdateLogic bobs the arrow. A tap hides the GUI, then
 * after 0.3 s pushes the transition to challenges without popping this state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ForcedShowChallengesState : DNGameState
{
    public DNGuiObject buttonGoChallenges;
    public GameObject hintArrow;
    public Text hintText;

    public override void Init()
    {
        base.Init();

        buttonGoChallenges.SetHandler(OnChallengesTouch);

        buttonGoChallenges.transform.localPosition = new Vector3(-90.0f, buttonGoChallenges.transform.localPosition.y,
            buttonGoChallenges.transform.localPosition.z);
        // The button's x is read after its move, so the arrow and the text also sit at x = -90.
        hintArrow.transform.localPosition = new Vector3(buttonGoChallenges.transform.localPosition.x,
            hintArrow.transform.localPosition.y, hintArrow.transform.localPosition.z);
        hintText.transform.localPosition = new Vector3(buttonGoChallenges.transform.localPosition.x, hintText.transform.localPosition.y, hintText.transform.localPosition.z);
    }

    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);

        hintArrow.transform.localPosition = new Vector3(hintArrow.transform.localPosition.x,
            -95 + Mathf.Sin(liveTime * 6.0f)*15.0f, hintArrow.transform.localPosition.z);
    }

    void OnChallengesTouch()
    {
        RunHideGuiTweens();

        AddGameObject(new DNTimer(() =>
        {
            DNStateManager.GetInstance().PushState<MainMenuToChallengesTransitionState>();
        }, 0.3f, 1));
    }
}
