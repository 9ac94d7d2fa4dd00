/*
 * Keeps the shared state of a clickable GUI element: the click callback, an optional click-sound
 * name and hit-zone scale factors. It also provides a base hit test that subclasses can override.
 */
using System;
using UnityEngine;

public class DNButtonBase : DNGuiObject {
    protected float picWidth,picHeight;
    protected Action callback;

	protected string clickSound = string.Empty;

    public float hitZoneScaleX = 1;
    public float hitZoneScaleY = 1;

	public void SetClickSound(string sound){
		clickSound = sound;
	}

	public void IncreaceHitZone(float scale_x, float scale_y) {
        hitZoneScaleX = scale_x;
        hitZoneScaleY = scale_y;
    }

    public void IncreaceHitZone(float scale) {
        hitZoneScaleX = scale;
        hitZoneScaleY = scale;
    }

    public override void SetHandler (Action callback) {
        this.callback = callback;
    }

    /// <summary>
    /// Rejects every hit while input is disabled and accepts everything otherwise. Overrides can
    /// add a geometric test.
    /// </summary>
    protected virtual bool HitTestSmart(Vector2 pos) {
        if (!inputEnabled) {
            return false;
        }
        return true;
    }
}
