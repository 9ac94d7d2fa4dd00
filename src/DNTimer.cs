/*
 * Calls a callback every time interval, either a set number of times or forever when count is -1.
 */
using System;
using UnityEngine;

public class DNTimer : EmptyUpdatable {
    Action callback;
    float time;
    int count;
    bool loop = false;

    public DNTimer(Action callback, float time, int count=1) {
        this.callback = callback;
        this.time = time;
        this.count = count;
        if (this.count == -1) {
            loop = true;
        }
    }

    public override void UpdateLogic(float dt) {
        base.UpdateLogic(dt);
        // Each firing resets liveTime, so the interval restarts.
        if (liveTime>time) {
            if (!this.IsDead()) {
                callback();
            }
            liveTime = 0;
            if (!loop) {
                // Example: count 3 fires three times, and the timer kills itself after the third
                // firing.
                count--;
                if (count <= 0) {
                    this.KillObject();
                }
            }
        }
    }

    public void SetTickTime(float tm) {
        time = tm;
    }
}
