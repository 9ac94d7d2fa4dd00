/*
 * Fades a shade to opaque and then changes to the state named by SetNextState. It pushes no
 * fade-out, so the screen stays covered unless the next state removes the shade itself.
 */
using UnityEngine;
using DG.Tweening;

public class ShadeInNoShadeOutState : DNGameState
{
    /// <summary>
    /// Holds the name set by SetNextState; it is only read once the fade completes.
    /// </summary>
    private string nextStateResourceName;

    public ShadeInNoShadeOutState()
    {

    }

    public override void Init()
    {
        SpriteRenderer shade = DNUtils.CreateSprite(AssetNames.WHITE);
        shade.transform.localScale = new Vector3(Constants.ASSETS_WIDTH / shade.bounds.size.x, Constants.SCREEN_HEIGHT / shade.bounds.size.y);
        if (GameData.GetInstance().IsNightMode())
        {
            shade.color = new Color(Constants.NIGHT_COLOR.r, Constants.NIGHT_COLOR.g, Constants.NIGHT_COLOR.b, 0f);
        }
        else
        {
            shade.color = new Color(1f, 1f, 1f, 0f);
        }
        shade.DOFade(1f, Constants.TRANSITION_TIME).OnComplete(OnEndShow);
        DNUtils.InitZ(shade.transform);
    }

    /// <summary>
    /// Has to be called before the fade-in finishes, or ChangeState gets whatever value was there
    /// before.
    /// </summary>
    public void SetNextState(string next)
    {
        nextStateResourceName = next;
    }

    private void OnEndShow()
    {
        DNStateManager.GetInstance().ChangeState(nextStateResourceName);
    }
}
