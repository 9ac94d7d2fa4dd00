using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Components found on child objects when a state hides; Run starts the hide effect.
/// </summary>
public class DNHideGuiTweenBase : MonoBehaviour
{
    public virtual void Run()
    {
    }
}
/// <summary>
/// Show effects; Complete is called by the state to jump an effect to its end.
/// </summary>
public class DNShowGuiTweenBase : MonoBehaviour
{
    public virtual void Run()
    {
    }
    /// <summary>
    /// Finishes the tweens on this object's transform and on the pictures and texts at and under it
    /// (a button's alpha show tweens its child renderers).
    /// </summary>
    public virtual void Complete()
    {
        transform.DOComplete();
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>())
        {
            sprite.DOComplete();
        }
        foreach (Text text in GetComponentsInChildren<Text>())
        {
            text.DOComplete();
        }
    }
}
