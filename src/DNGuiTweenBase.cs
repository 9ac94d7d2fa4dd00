using UnityEngine;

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
    public virtual void Complete()
    {
    }
}
