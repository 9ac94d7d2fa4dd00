/*
 * Shows the coin count and animates changes to it. RunChangeValueAnimation reads the new total
 * from GameData and resets liveTime. UpdateLogic then moves the shown value linearly from the old
 * total to the new one over 0.8 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsPanel : DNGuiObject {
    public Text label;

    int oldCoinsValue;
    int newCoinsValue;
    bool animNow;
    float animTime = 0.8f;

    public override void  Init()
    {
        oldCoinsValue = GameData.GetInstance().GetCoins();
        SetValue(oldCoinsValue);
    }

    public void SetValue(int value) {
        label.text = value.ToString();
    }

    public void RunChangeValueAnimation() {
        // If an animation is already running, it restarts from the number currently shown, so the
        // display doesn't jump back.
        if (animNow)
            oldCoinsValue = int.Parse(label.text);
        newCoinsValue = GameData.GetInstance().GetCoins();
        animNow = true;
        liveTime = 0;
    }

    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);
        if (animNow) {
            if (liveTime < animTime) {
                // E.g. old 100, new 200 and liveTime 0.4 show 100 + 100 * 0.4 / 0.8 = 150; the
                // integer cast truncates.
                SetValue((int)(oldCoinsValue + (newCoinsValue - oldCoinsValue) * liveTime / animTime));
            } else {
                oldCoinsValue = newCoinsValue;
                SetValue(newCoinsValue);
                animNow = false;
            }
        }
    }
}
