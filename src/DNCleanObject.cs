/*
 * Plain C# IUpdatable with no scene object. Both update paths add dt to liveTime, and KillObject
 * only sets the flag IsDead reports, so an owning DNGameState loop calls the empty OnDead and
 * drops it.
 */
using UnityEngine;

public class DNCleanObject : IUpdatable
{
    protected float liveTime = 0;
    protected float forceLiveTime = 0;

    protected bool killed = false;

    //--IUpdatable implementation
    public void UpdateLogic(float dt)
    {
        liveTime += dt;
    }

    public void ForceUpdate(float dt)
    {
        liveTime += dt;
    }

    public void KillObject()
    {
        killed = true; 
    }

    public bool IsDead()
    {
        return killed;
    }

    public virtual void LateUpdateLogic(float dt)
    {
    }
    //-------------------
    public void OnDead()
    {
    }
    public virtual void Init()
    {
    }
}
