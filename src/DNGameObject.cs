/*
 * Scene-object base for IUpdatable items. UpdateLogic advances liveTime, ForceUpdate does nothing
 * by default, and KillObject marks the item dead so the owning state's loop calls OnDead, which
 * destroys its GameObject.
 */
using UnityEngine;

public class DNGameObject : MonoBehaviour, IUpdatable
{
    protected float liveTime = 0;
    protected float forceLiveTime = 0;

    protected bool killed = false;

    //--IUpdatable implementation
    public virtual void UpdateLogic(float dt)
    {
        liveTime += dt;
    }

    public virtual void ForceUpdate(float dt)
    {

    }

    public virtual void LateUpdateLogic(float dt)
    {
    }

    public void KillObject()
    {
        killed = true;
    }

    public bool IsDead()
    {
        return killed;
    }

    //-------------------

    public virtual void OnDead()
    {
        // Unity's overloaded bool test skips Destroy when this component or its GameObject is
        // already destroyed.
        if (this && gameObject)
        {
            Destroy(gameObject);
        }
    }

    public virtual void Init()
    {
    }
}
