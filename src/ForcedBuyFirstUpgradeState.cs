/*
 * Forces the player's first upgrade purchase. Init moves the upgrade button to x = -270, lines up
 * the hint arrow and the tap text with it, and fills in the next price and the count of upgrades
 * bought. Each frame the arrow bobs. A tap hides the GUI, then after 0.3 s pops this state and
 * calls the main menu's upgrade handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ForcedBuyFirstUpgradeState : DNGameState
{
    public DNGuiObject buttonUpgrade;
    public GameObject hintArrow;
    public Text upgradePrice;
    public Text upgradeNumber;
    public Text tapToUpgradeText;

    public override void Init()
    {
        base.Init();

        buttonUpgrade.SetHandler(OnUpgradeTouch);

        buttonUpgrade.transform.localPosition = new Vector3(-270.0f, buttonUpgrade.transform.localPosition.y,
            buttonUpgrade.transform.localPosition.z);
        // The button's x is read after the line above moves it, so the arrow and the text both end
        // up at -270.
        hintArrow.transform.localPosition = new Vector3(buttonUpgrade.transform.localPosition.x,
            hintArrow.transform.localPosition.y, hintArrow.transform.localPosition.z);
        tapToUpgradeText.transform.localPosition = new Vector3(buttonUpgrade.transform.localPosition.x, tapToUpgradeText.transform.localPosition.y, tapToUpgradeText.transform.localPosition.z);

        upgradePrice.text = GameData.GetInstance().GetNextUpgradePrice().ToString();
        upgradeNumber.text = GameData.GetInstance().GetUpgradesPurchased().ToString();
    }

    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);

        // The arrow's y swings 15 units either side of -95 as liveTime advances; its x stays where
        // Init put it.
        hintArrow.transform.localPosition = new Vector3(hintArrow.transform.localPosition.x,
            -95 + Mathf.Sin(liveTime * 6.0f)*15.0f, hintArrow.transform.localPosition.z);
    }

    void OnUpgradeTouch()
    {
        RunHideGuiTweens();

        AddGameObject(new DNTimer(() =>
        {
            DNStateManager.GetInstance().PopState();
            MainMenuState.g_instance.OnUpgradeTouch();
        }, 0.3f, 1));
    }
}
