/*
 * Records timestamped pointer positions during a drag so that a swipe velocity can be estimated on
 * release.
 */
using System.Collections.Generic;
using UnityEngine;


public class SlidePosition  {
	public float liveTime;
	public Vector2 pos;

	public SlidePosition(float liveTime, Vector2 pos) {
		this.liveTime = liveTime;
		this.pos = pos;
	}
}

public class DNSwipableGameState : DNGameState {

    /// <summary>
    /// A press clears the list. Every move and the release add one sample.
    /// </summary>
    List<SlidePosition> slidePositions = new List<SlidePosition>();

    public DNSwipableGameState() : base() {

    }

	public override bool OnMouseDown(Vector2 pos) {
        slidePositions.Clear();
		slidePositions.Add(new SlidePosition(liveTime, pos));
		return base.OnMouseDown(pos);
	}

	public override void OnMouseMove(Vector2 pos) {
		base.OnMouseMove (pos);
		slidePositions.Add(new SlidePosition(liveTime, pos));
        // Clearing the list keeps it bounded, though it also discards the drag history.
        if (slidePositions.Count > 100) {
            slidePositions.Clear();
        }
	}

	public override bool OnMouseUp (Vector2 pos) {
        slidePositions.Add(new SlidePosition(liveTime, pos));
		return base.OnMouseUp (pos);
	}

	/// <summary>
	/// Estimates velocity from the newest sample and the latest earlier one that is at least 0.2 s
	/// old, or the first sample if none is. Example: samples at 0, 0.1, 0.25 and 0.3 with liveTime
	/// 0.3 give k = 1, time 0.2 and (pos[3] - pos[1]) / 0.2.
	/// </summary>
	public Vector2 CalcSpeed() {
        if (slidePositions.Count < 2) {
			return Vector2.zero;
		}

        float cTime = 0.2f;
        int k = slidePositions.Count - 2;
        while (k > 0) {
            if (liveTime - slidePositions[k].liveTime >= cTime) {
                break;
            }
            k--;
        }
        float time = liveTime - slidePositions[k].liveTime;

		return (slidePositions[slidePositions.Count-1].pos-slidePositions[k].pos)/time;
	}
}
