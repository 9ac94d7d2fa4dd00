/*
 * Countdown offer to continue a lost game by watching a rewarded video; SetCallBack supplies the
 * continue and lose actions. Before hiding, the panel pulses, the timer runs down and a progress
 * circle shows the fraction left. When the timer reaches zero it closes as if declined. Once
 * hiding starts from either path, the circle drains from its current fraction to zero over 0.25
 * seconds.
 */
using UnityEngine;
using System;

public class ContinueForAdsState : DNGameState {
	public DNFlatRoundButton window;
	public GameObject panel;
	System.Action adsCallback;
	System.Action loseCallback;
	float hideTime = 0f;
	public GameObject progressCircle;
	/// <summary>
	/// Set by the first of ad touch, close, back, outside touch or timeout. It stops the countdown
	/// and blocks every later path.
	/// </summary>
	bool hidding = false;

	float timerValue = Constants.CONTINUE_WITH_ADS_TIMER;

	public override void Init()
	{
		window.SetHandler(OnAdsTouch);
	}

	public void SetCallBack(System.Action func_ads, System.Action func_lose)
	{
		adsCallback = func_ads;
		loseCallback = func_lose;
	}

	public override void UpdateLogic(float dt)
	{
		base.UpdateLogic(dt);
		if(hidding)
		{
			hideTime += dt;
			// With half the time left, this gives 0.5 minus hideTime / 0.25, reaching 0 after
			// 0.125 seconds; lower values are clamped to 0.
			float percent = (timerValue / Constants.CONTINUE_WITH_ADS_TIMER) - hideTime / 0.25f;
			if(percent < 0)
			{
				percent = 0;
			}
			progressCircle.GetComponent<Renderer>().material.SetFloat("_Progress", percent);
		}

		if(!hidding)
		{
			// The scale swings between 0.818 and 0.882 (0.85 plus or minus 0.032), driven by
			// liveTime.
			panel.transform.localScale = Vector3.one * (0.85f + UnityEngine.Mathf.Sin(liveTime * 7f) * 0.032f);
			timerValue -= dt;

			// The timer is clamped to zero and the close path runs, which sets hidding so this
			// branch stops on later frames.
			if(timerValue <= 0)
			{
				timerValue = 0;
				OnCloseTouch();
			}
			progressCircle.GetComponent<Renderer>().material.SetFloat("_Progress", timerValue / Constants.CONTINUE_WITH_ADS_TIMER);
		}
	}

	void OnAdsTouch()
	{
		if(!hidding)
		{
			hidding = true;
			RunHideGuiTweens();
			// The first callback pops this state and runs the continue action once, clearing it.
			// The second pops this state and runs the lose action.
			AdsManger.GetInstance().ShowRewardedVideo(()=>
				{
					DNStateManager.GetInstance().PopState();

					if(adsCallback != null)
					{
						adsCallback();
						adsCallback = null;
					}
				}
				, ()=>
				{
					DNStateManager.GetInstance().PopState();
					loseCallback();
				}); 
				
				StatisticsManager.GetInstance().Report("Resurrect touch");
		}
	}

	void OnCloseTouch()
	{
		if(! hidding)
		{
			hidding = true;
			RunHideGuiTweens();
			// The 0.4 second delay lets the hide tweens finish before the pop and the lose action.
			AddGameObject(new DNTimer(()=>
				{
					DNStateManager.GetInstance().PopState();
					loseCallback();
				}
				, 0.4f, 1));

			StatisticsManager.GetInstance().Report("Close resurrection touch");
		}
	}

	public override void OnAndroidBackTouch()
	{		
		OnCloseTouch();
	}

	/// <summary>
	/// A touch outside the modal counts as declining.
	/// </summary>
	public override void OnOutOfModalTouch()
	{
		OnCloseTouch();
	}
}
