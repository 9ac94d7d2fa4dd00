/*
 * Runs a tap-to-open gift box that grants coins. Init drops the box from half the screen height
 * onto y = 40 with a bounce, and adds a shadow and a hidden plus label. The state field moves to
 * STATE_SHOWED when the drop ends, to STATE_OPEN on a tap, and to STATE_FINISHED once all 15 coin
 * sprites end their flight. UpdateLogic reacts to these values: it bursts the coins when the box
 * is opened, and after the finish it adds the coins and pops the state 2 s later. SetCoinsValue
 * must run after Init, which creates the label.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class GiftState : DNGameState
{
    SpriteRenderer shadow;
    SpriteRenderer box;
    GameObject plusLabel;
    /// <summary>
    /// Starts at 0 and only moves forward through the three constants below.
    /// </summary>
    private int state = 0;

    private Jellier jellier;

    int STATE_SHOWED = 1;
    int STATE_OPEN = 2;
    int STATE_FINISHED = 3;

    int freeCoinsValue;

    List<GameObject> coins = new List<GameObject>();

    /// <summary>
    /// The top state's z, subtracted from every created sprite's z so that the sprites sit relative
    /// to it.
    /// </summary>
    float STATE_Z;

    public void SetCoinsValue(int value)
    {
        freeCoinsValue = value;
        // Child 0 of the plus label holds the text and child 1 holds the coin sprite, as
        // HidePlusLabel and ShowPlusLabel also assume.
        plusLabel.transform.GetChild(0).GetComponent<Text>().text = "+" + freeCoinsValue;
    }

    public override void Init()
    {
        STATE_Z = DNStateManager.GetInstance().GetTopStateZ();

        shadow = DNUtils.CreateResource(AssetNames.WHITE).GetComponent<SpriteRenderer>();
        shadow.transform.localScale = new Vector3(2.5f, 0.3125f);
        shadow.transform.position   = new Vector3(0, -125, -0.12f - STATE_Z);
        shadow.color = new Color(0, 0, 0, 0.2f);

        box = DNUtils.CreateResource(AssetNames.GIFT_BOX).GetComponent<SpriteRenderer>();
        box.transform.localScale = Vector3.one * 1.5f;
        box.transform.position   = new Vector3(0, Constants.SCREEN_HEIGHT / 2f, -0.15f - STATE_Z);
        box.color = new Color(1, 1, 1, 0);

        box.DOFade(1.0f, 1.1f).SetDelay(0.3f);
        box.transform.DOMoveY(40, 1.1f).SetDelay(0.3f).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            state = STATE_SHOWED;
        });

        plusLabel = DNUtils.CreateResource(AssetNames.PLUS_LABEL);
        plusLabel.transform.SetParent(transform);
        plusLabel.transform.localPosition = new Vector3(0, 0, -0.3f - STATE_Z);

        HidePlusLabel();
    }

    void HidePlusLabel()
    {
        Text     label = plusLabel.transform.GetChild(0).GetComponent<Text>();
        label.color = new Color(label.color.r, label.color.g, label.color.b, 0);

        plusLabel.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color =
            new Color(1, 1, 1, 0);
    }

    void ShowPlusLabel()
    {
        Text          label = plusLabel.transform.GetChild(0).GetComponent<Text>();
        SpriteRenderer coin  = plusLabel.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>();

        plusLabel.transform.DOScale(1.3f, 0.4f).SetEase(Ease.OutBack);

        label.DOFade(1, 0.4f).SetEase(Ease.OutBack);
        coin.DOFade(1, 0.4f).SetEase(Ease.OutBack);

        plusLabel.transform.DOMoveY(250, 2.8f).SetDelay(0.6f).SetEase(Ease.Linear);
        label.DOFade(0, 2.5f).SetEase(Ease.OutBack).SetDelay(0.9f);
        coin.DOFade(0, 2.5f).SetEase(Ease.OutBack).SetDelay(0.9f);
    }

    bool oneTime;
    /// <summary>
    /// Ensures the coins are added and the pop is scheduled only once.
    /// </summary>
    bool hidding = false;

    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);

        if (state == STATE_FINISHED && !hidding)
        {
            GameData.GetInstance().AddCoins(freeCoinsValue);
            hidding = true;
            RunHideGuiTweens();

            AddGameObject(new DNTimer(() =>
            {
                DNStateManager.GetInstance().PopState();
            }, 2, 1));
        }

        // oneTime limits the burst to the first frame after the tap.
        if (jellier == null && state == STATE_OPEN && !oneTime)
        {
            jellier = null;

            oneTime = true;
            ShowGems();

            box.DOFade(0f, 0.8f).SetEase(Ease.InOutBack);
            box.transform.DOScale(1.9f, 0.8f).SetEase(Ease.InOutBack);
        }

        if (shadow && box)
        {
            // progress is 1 at the start height and falls toward 0 as the box lands. As it falls,
            // the shadow darkens and widens: the shadow's x scale is the box's x scale times (1 -
            // min(3 × progress, 1)) times 3.1, which is zero while progress is a third or more.
            float progress = box.transform.position.y / (Constants.SCREEN_HEIGHT / 2f);

            shadow.color = new Color(0, 0, 0, 0.2f * (box.color.a - progress));
            shadow.transform.localScale = new Vector3(box.transform.localScale.x * (1.0f - Mathf.Min(progress * 3.0f, 1.0f)) * 3.1f, shadow.transform.localScale.y);
        }
    }

    int counter;

    void ShowGems()
    {
        List<string> list = new List<string>();
        list.Add("correct_1");
        list.Add("correct_4");
        list.Add("correct_5");
        list.Add("correct_7");
        list.Add("correct_8");
        DNUtils.PlaySounds(list, 0.15f, 1.0f);

        // Every coin starts at the box's position with the same z.
        for (int i = 0; i < 15; i++)
        {
            GameObject gem = DNUtils.CreateResource(AssetNames.COIN_MENU);

            gem.transform.position = new Vector3(box.transform.position.x, box.transform.position.y, 8.5f - STATE_Z);


            coins.Add(gem);

            float    delay = Random.Range(0.1f, 0.5f);

            // Each coin flies within 0.4 s to a random point up to 350 units to the side and 500
            // up or down. It first waits a random 0.1 to 0.5 s, then fades and shrinks 1.5 s after
            // that wait.
            gem.transform.DOMove(new Vector3(box.transform.position.x + Random.Range(-350f, 350f),
                box.transform.position.y + Random.Range(-500f, 500f), 8.5f - STATE_Z), 0.4f).SetDelay(delay)
                .OnComplete(ShowGemsEnded);
            gem.GetComponent<SpriteRenderer>().DOFade(0, 0.3f).SetDelay(delay + 1.5f);
            gem.transform.DOScale(0, 0.3f).SetDelay(delay + 1.5f);
        }
    }

    private void ShowGemsEnded()
    {
        // Called once per coin as its move tween completes. When the count reaches the number of
        // coins, the plus label pops up and the state becomes finished.
        counter++;
        if (counter == coins.Count)
        {
            plusLabel.transform.localScale = Vector3.one * 0.3f;
            liveTime = 0.0f;
            ShowPlusLabel();
            state = STATE_FINISHED;
        }
    }


    public override bool OnMouseDown(Vector2 pos)
    {
        base.OnMouseDown(pos);
        // Only a tap after the box has landed opens it. The method returns false in every case.
        if (state == STATE_SHOWED)
        {
            state = STATE_OPEN;

            jellier = box.gameObject.AddComponent<Jellier>();
            jellier.Init(box, 15f, 0.3f);
            AddGameObject(jellier);
        }

        return false;
    }
}
