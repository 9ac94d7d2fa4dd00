/*
 * Builds and scrolls the challenge selection screen. Init fits two strips to the screen edges,
 * puts the daily-challenge block under the top strip and lays out one button per challenge in a
 * three-column grid below it on one layer, balls. It also computes the scroll limits. The layer
 * slides in on entry, follows a dragging finger, coasts with deceleration after release and
 * springs back when pulled past either limit. The static lastBallsY keeps the scroll position
 * across visits. Each frame also checks whether daily challenges have become available and unlocks
 * them with a pulse.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public enum ChallengeType
{
	normal,
	longestGames,
	doubleTap,
	punchess,
	special
}

public class SelectChallengeState : DNSwipableGameState
{
	public DNButtonUpDownIcon buttonBack;
	public GameObject balls;

	public UnityEngine.UI.Text coinsText;
	public UnityEngine.UI.Text challengesCounter;

	/// <summary>
	/// Grid columns; buttons sit 300 units apart, at x = -300, 0 and 300.
	/// </summary>
	private int colsCount = 3;
	private int rowsCount;
	
	/// <summary>
	/// Deceleration of speedY while coasting, in units per second squared; at the 3000 cap a flick
	/// stops after 1.2 s.
	/// </summary>
	private float accelY = 2500;
	private float speedY;
	
	private float oldLayerY;
	/// <summary>
	/// Release speed is clamped to ±maxSpeed, and anything slower than minSpeed becomes 0 so a slow
	/// release does not drift.
	/// </summary>
	private const float  maxSpeed = 3000;
	private const float  minSpeed = 100;
	
	/// <summary>
	/// Vertical spacing between grid rows.
	/// </summary>
	private float iconsDistanceY = 200;
	/// <summary>
	/// Local y of the layer when scrolled to the top; larger y scrolls further, up to layerBottomY.
	/// </summary>
	private float layerTopY = -40;
	private float touchPoint;
	private bool scrolling;
	private float layerBottomY;
	private float topBorderY;
	
	private List<ChallengeButton> allButtons = new List<ChallengeButton>();

	/// <summary>
	/// Moves the grid down below the daily-challenge block; Init sets it again.
	/// </summary>
	private float daylyChallengesOffsetY = -330f;
	
	public SpriteRenderer whiteTop;
	public SpriteRenderer whiteBottom;
	
	private bool showing = true;
	
	public GameObject dailyChallengesGO;
	public ChallengeButton[] dailyChallengeButtons;
	public TextMesh daylyChallengesHeader;
	public TextMesh daylyChallengesTimer;
	public GameObject rewardData;
	public bool daylyChallenesAvailebleOnStart;

	/// <summary>
	/// Static, so it outlives this screen; it chooses which completion set the buttons show and is
	/// passed to the description state.
	/// </summary>
	public static ChallengeType challengeType;

	private static SelectChallengeState instance;

	public static SelectChallengeState GetInstance()
	{
		return instance;
	}
	
	public override void Init()
	{
		// GetInstance returns the screen that ran Init most recently.
		instance = this;

		daylyChallengesOffsetY = -330f;
		
		dailyChallengesGO.gameObject.SetActive (true);

		coinsText.text = GameData.GetInstance().GetCoins().ToString();

		buttonBack.SetHandler(OnBackTouch);
		
		whiteBottom.transform.SetParent(transform);
		whiteBottom.transform.localScale = new Vector3(20,6,1);
		// Bottom edge of the strip ends up at -666.5 - H_DIFF, the bottom of the screen area; the
		// top strip mirrors this at the top.
		whiteBottom.transform.localPosition = new Vector3(0, -666.5f - Constants.H_DIFF + whiteBottom.bounds.size.y/2, -0.3f);

		whiteTop.transform.SetParent(transform);
		whiteTop.transform.localScale = new Vector3(20,7,1);;
		whiteTop.transform.localPosition = new Vector3(0, 666.5f + Constants.H_DIFF - whiteTop.bounds.size.y/2, -0.3f);

		if(GameData.GetInstance().IsNightMode())
		{
			whiteBottom.color = Constants.NIGHT_COLOR;
			whiteTop.color = Constants.NIGHT_COLOR;;
		}
		
		// World y of the top strip's lower edge; the daily block and the first grid row are placed
		// from it.
		topBorderY = whiteTop.transform.position.y - whiteTop.bounds.size.y/2;
		
		float X = -300;
		// First row sits 80 below the top strip, plus the -330 daily offset.
		float Y = topBorderY - 80 + daylyChallengesOffsetY;
		
		int challengesCount = (new Challenges()).all.Length;

		challengesCounter.text = GameData.GetInstance().GetChallengesCompleted () + "/" + challengesCount;
		
		int id = 0;
		// Runs challengesCount/3 + 1 rows. When the ids run out, both counters are set to 1000 to
		// leave both loops. With 7 challenges the rows hold 3, 3 and 1.
		for(int i=0; i<challengesCount/colsCount+1; ++i)
		{
			for(int j=0; j<colsCount; ++j)
			{
				if(id < challengesCount)
				{
					ChallengeButton button = DNUtils.CreateResource("challenge_button").GetComponent<ChallengeButton>();
					
					button.SetNumber(id, false);
					
					button.transform.SetParent(balls.transform);
					button.transform.localPosition = new Vector3(X,Y,0);
					
					button.RunShowWithAlphaAnim();
					
					// A copy for each button; capturing id itself would give every handler the
					// final value of the shared counter.
					int idCopy = id;
					button.SetHandler( () => {OnChallengeTouch(idCopy);} );
					
					AddGuiObject(button);
					
					button.SetCompletedStatus(GameData.GetInstance().IsChallengeCompleted (id, challengeType));
					
					allButtons.Add(button);
					
					id++;
					X+=300;
				}
				else
				{
					j = 1000;
					i = 1000;
				}
			}
			X=-300;
			Y-=iconsDistanceY;

			// After every fourth full row (id 12, 24, ...), an extra gap of 0.35 rows is added.
			if(id%12==0)
			{
				Y -= iconsDistanceY*0.35f;
			}
		}	

		// Sets completion and number again on each button by its list index, which equals its id.
		UpdateButtonsToSpecial();
	
		// Ceiling of challengesCount/3; for example, 10 challenges give 4 rows.
		rowsCount = challengesCount/colsCount;
		if(challengesCount%colsCount!=0)
		{
			rowsCount++;
		}	
		
		// Content height minus the visible height between the strips, minus the daily offset (that
		// is, plus 330). The extra gaps are spread as 0.35/4 of a row per row. For 12 rows: 2400 +
		// 210 - visible + 330.
		layerBottomY = rowsCount * iconsDistanceY + rowsCount * iconsDistanceY*0.35f/4 - (whiteTop.bounds.min.y - whiteBottom.bounds.max.y) - daylyChallengesOffsetY;
	
		daylyChallengesHeader.text = DNStringManager.GetInstance().GetString(Strings.DAYLI_CHALLENGES);
		
		float dailyBounds = daylyChallengesHeader.GetComponent<Renderer>().bounds.size.x; 
		// A header wider than 850 is scaled down to exactly 850; a width of 1000 gives scale 0.85.
		if(dailyBounds>850f)
		{
			daylyChallengesHeader.transform.localScale = Vector3.one*850f/dailyBounds;
		}
		
		dailyChallengesGO.transform.localPosition = new Vector3(0, topBorderY -140);

		// The three daily buttons are scene objects, not created here; they start locked unless
		// daily challenges are available now.
		for(int i=0; i<3; ++i)
		{
			ChallengeButton currentButton = dailyChallengeButtons[i];
			
			currentButton.SetNumber(i, true);
			
			currentButton.RunShowWithAlphaAnim();
			
			int idCopy = i;
			currentButton.SetHandler( () => {OnDaylyChallengeTouch(idCopy);} );
			
			AddGuiObject(currentButton);
			
			currentButton.SetCompletedStatus(GameData.GetInstance().IsDaylyChallengeCompleted (i));
			
			id++;
			
			currentButton.SetLocked(!GameData.GetInstance().IsDaylyChallengesAvailable());
		
		}
		
		daylyChallengesTimer.text = GameData.GetInstance().GetTimeBeforeDaylyChallenges();
		
		// Stored so UpdateDaylyChallenges can detect when availability turns true during this
		// visit.
		daylyChallenesAvailebleOnStart = GameData.GetInstance().IsDaylyChallengesAvailable();

		if( daylyChallenesAvailebleOnStart)
		{
			daylyChallengesTimer.gameObject.SetActive(false);
			rewardData.gameObject.SetActive(true);
			
			for(int i=0; i<3; ++i)
			{
				dailyChallengeButtons[i].SetLocked(false);
			}
		}
		else
		{
			rewardData.gameObject.SetActive(false);
		}

		ShowChallenges();
	}
	
	/// <summary>
	/// -10000 means no saved position; the field is static, so it survives leaving and re-entering
	/// the screen.
	/// </summary>
	static float lastBallsY = -10000;
	
	void ShowChallenges()
	{
		float ty;

		if(lastBallsY == -10000)
		{
			int first = GameData.GetInstance().GetFirstUncompletedChallenge();

			int f = first/3;

			// First entry scrolls to the row of the first uncompleted challenge. For first = 7, f
			// = 2 and ty = -40 + 400 + 35 + 100 = 495.
			ty = layerTopY + f*iconsDistanceY + f*iconsDistanceY*0.35f/4 + 100; 
		}
		else
		{
			ty = lastBallsY;
		}

		// Starts the layer 400 below the target and tweens its local y up in 0.35 s; showing
		// blocks the scroll physics until the tween ends.
		balls.transform.position = new Vector3(balls.transform.position.x, ty-400, balls.transform.position.z);
		balls.transform.DOLocalMoveY(ty, 0.35f).OnComplete(()=> {showing=false;});	
	}
	
	/// <summary>
	/// Jumps the slide and the GUI show tweens to their end with callbacks, so showing is cleared
	/// too.
	/// </summary>
	public void ComnpleteTweens()
	{
		balls.transform.DOComplete(true);
		CompleteAllShowGuiTweens();
	}
	
	private bool hidding;
	
	/// <summary>
	/// Saves the position and slides the layer down 500 in 0.4 s; hidding then stops UpdateLogic
	/// from moving it.
	/// </summary>
	void HideBalls()
	{
		lastBallsY = balls.transform.localPosition.y;
		hidding = true;
		
		balls.transform.DOMoveY(balls.transform.position.y-500, 0.4f);
		
	}
	
	void OnChallengeTouch(int id)
	{
		ChallengeDescriptionState state = DNStateManager.GetInstance().PushState(States.CHALLENGE_DESCRIPTION_STATE) as ChallengeDescriptionState;
		state.SetData(id, false, challengeType);
		
		// Saved so that coming back from the description restores this scroll position.
		lastBallsY = balls.transform.localPosition.y;
	}
	
	void OnDaylyChallengeTouch(int id)
	{
		ChallengeDescriptionState state = DNStateManager.GetInstance().PushState(States.CHALLENGE_DESCRIPTION_STATE) as ChallengeDescriptionState;
		// Daily challenges always use the normal type, whatever challengeType holds.
		state.SetData(id, true, ChallengeType.normal);
		
		lastBallsY = balls.transform.localPosition.y;
	}
	
	void OnBackTouch()
	{
		DNStateManager.GetInstance().PushState<LoseToMainMenuTransitionState>();
	}
	
	/// <summary>
	/// Refreshes the countdown while daily challenges are locked, and fires OnChallengesAvailable
	/// once, when they become available during this visit.
	/// </summary>
	void UpdateDaylyChallenges()
	{
		if(!GameData.GetInstance().IsDaylyChallengesAvailable())
		{
			daylyChallengesTimer.text = GameData.GetInstance().GetTimeBeforeDaylyChallenges();
		}
		
		if(!daylyChallenesAvailebleOnStart && GameData.GetInstance().IsDaylyChallengesAvailable())
		{
			daylyChallenesAvailebleOnStart = true;
			OnChallengesAvailable();
		}

	}
	
	public override void UpdateLogic(float dt)
	{
		base.UpdateLogic(dt);

		UpdateDaylyChallenges();
		
		// No scroll physics while the entry slide or the hide runs.
		if(showing || hidding)
		{
			return;
		}
		
		if(!scrolling)
		{
			if(speedY!=0)
			{
				float oldSpeedY = speedY;
				
				if(speedY>0)
				{
					speedY-=dt*accelY;
				}
				else
				{
					speedY+=dt*accelY;
				}
				
				// A step that crosses zero flips the sign, so speed stops at 0: with speedY 100
				// and dt 0.05, 100 - 125 = -25, which becomes 0.
				if(speedY*oldSpeedY<0)
				{
					speedY = 0;
				}
			}
			
			balls.transform.localPosition = new Vector3(balls.transform.localPosition.x,
			                                            speedY*dt + balls.transform.localPosition.y,
			                                            balls.transform.localPosition.z);
			
			// A hard clamp stops a coasting layer dead at either limit; it is skipped while a
			// spring-back tween is running.
			if(balls.transform.localPosition.y<layerTopY && !edgeTween)
			{
				balls.transform.localPosition = new Vector3(balls.transform.localPosition.x,
				                                            layerTopY,
				                                            balls.transform.localPosition.z);
				speedY = 0;
			}			
			
			if(balls.transform.localPosition.y>layerBottomY && !edgeTween)
			{
				balls.transform.localPosition = new Vector3(balls.transform.localPosition.x,
				                                            layerBottomY,
				                                            balls.transform.localPosition.z);
				speedY = 0;
			}
			
		}
		
	}

	public override void OnMouseMove(Vector2 pos)
	{
		base.OnMouseMove(pos);
	
		if(scrolling)
		{
			// The layer follows the finger's travel since touch-down.
			float offset = oldLayerY + pos.y - touchPoint;
			
			// Past a limit only 30% of the overshoot is applied, giving rubber-band resistance:
			// with the top at -40, an offset of -140 becomes -70.
			if(offset<layerTopY)
			{
				offset = layerTopY + (offset-layerTopY)*0.3f;
			}
			
			if(offset>layerBottomY)
			{
				offset = layerBottomY + (offset-layerBottomY)*0.3f;
			}
	
			balls.transform.localPosition = new Vector3(balls.transform.localPosition.x,
			                                            offset,
			                                            balls.transform.localPosition.z);

			lastBallsY = balls.transform.localPosition.y;
		}				
	}
	
	public override bool OnMouseUp(Vector2 pos)
	{	
		if(scrolling)
		{
			// Flick speed from the base class's CalcSpeed, boosted by 1.5.
			speedY = CalcSpeed().y*1.5f;
		}

		scrolling = false;
		
		if(speedY>maxSpeed) speedY = maxSpeed;
		if(speedY<-maxSpeed) speedY = -maxSpeed;
		
		if(Mathf.Abs(speedY)<minSpeed)
		{
			speedY = 0;
		}
		
		// Released past a limit: stop coasting, kill tweens and spring back in 0.25 s. edgeTween
		// suspends the clamp in UpdateLogic until the spring ends.
		if(balls.transform.localPosition.y<layerTopY)
		{
			edgeTween = true;
			speedY = 0;
			balls.transform.DOKill();
			balls.transform.DOLocalMoveY(layerTopY, 0.25f).OnComplete(()=> {edgeTween=false;});	
		}
		
		if(balls.transform.localPosition.y>layerBottomY)
		{
			edgeTween = true;
			speedY = 0;
			balls.transform.DOKill();
			balls.transform.DOLocalMoveY(layerBottomY, 0.25f).OnComplete(()=> {edgeTween=false;});	
		}

		return base.OnMouseUp(pos);
	}

	/// <summary>
	/// True while a spring-back tween runs; cleared by its OnComplete or by the next touch.
	/// </summary>
	bool edgeTween;

	public override bool OnMouseDown(Vector2 pos)
	{
		bool found = base.OnMouseDown(pos);
	
		edgeTween = false;
		// Touching the list stops any running tween, the opening slide too, so the drag takes
		// control at once.
		balls.transform.DOKill();	
		// Killing the entry slide also drops its OnComplete, so showing is cleared here instead.
		showing = false;
		scrolling = true;
		// Drag origin: layer y and finger y are stored for OnMouseMove.
		oldLayerY = balls.transform.localPosition.y;
		touchPoint = pos.y;
		
		return found;
	}
	
	public override void OnAndroidBackTouch()
	{
		OnBackTouch();
	}
	
	/// <summary>
	/// Shows the reward info, unlocks the daily buttons and pulses each to 1.1 and then to 0.8,
	/// staggered 0.25 s apart.
	/// </summary>
	void OnChallengesAvailable()
	{
		daylyChallengesTimer.gameObject.SetActive(false);
		rewardData.gameObject.SetActive(true);
		
		for(int i=0; i<3; ++i)
		{
			dailyChallengeButtons[i].SetLocked(false);
			dailyChallengeButtons[i].transform.DOScale(1.1f, 0.2f).SetDelay(i*0.25f);
			dailyChallengeButtons[i].transform.DOScale(0.8f, 0.2f).SetDelay(0.2f+i*0.25f);
		}	
	}

	void UpdateButtonsToSpecial()
	{
		for(int i=0; i<allButtons.Count; ++i)
		{
			allButtons[i].SetCompletedStatus(GameData.GetInstance().IsChallengeCompleted(i, challengeType));
			allButtons[i].SetNumber(i, false);
		}
	}
	
	
	
}
