/*
 * Character selection screen with a scrolling grid. Regular characters fill three columns from the
 * top, then a dotted line, then the paid characters below. Scrolling works as in the challenge
 * list: a slide-in on entry, dragging with 30% resistance past the ends, coasting with
 * deceleration, a spring back to the limits, and a static lastBallsY that keeps the position
 * between visits. Tapping an unlocked character selects it. A locked regular one opens its
 * description. A locked paid one is bought for 100 coins, or opens the stars shop when coins are
 * short. Each frame also keeps the shop button next to the coins text.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class SelectCharacterState : DNSwipableGameState
{
	public DNButtonUpDownIcon buttonBack;
	public GameObject balls;

	public UnityEngine.UI.Text coins;
	public UnityEngine.UI.Text challengesCounter;
	
	private int colsCount = 3;
	private int rowsCount;

	private float accelY = 2500;
	private float speedY;

	private float oldLayerY;
	private const float  maxSpeed = 3000;
	private const float  minSpeed = 100;

	/// <summary>
	/// Row spacing; columns are also 310 apart, at x = -310, 0 and 310.
	/// </summary>
	private float iconsDistanceY = 310;
	/// <summary>
	/// Height of the paid section, a 200 gap plus one row per started group of three paid
	/// characters; it extends the scroll limit.
	/// </summary>
	private float paidOffset;
	private float layerTopY = -40;
	private float touchPoint;
	private bool scrolling;
	private float layerBottomY;
	private float topBorderY;

	public SpriteRenderer whiteTop;
	public SpriteRenderer whiteBottom;

	private List<CharacterButton> allButtons = new List<CharacterButton>(); 

	private bool showing = true;
	
	public SpriteRenderer dottedLine;
	
	public DNGuiObject buttonStarsShop;

	private static SelectCharacterState instance;

	public static SelectCharacterState GetInstance()
	{
		return instance;
	}

	public override void Init()
	{		
		instance = this;

		coins.text = GameData.GetInstance().GetCoins().ToString();

		buttonBack.SetHandler(OnBackTouch);
		buttonStarsShop.SetHandler(OnStarsShopTouch);
		
		whiteBottom.transform.SetParent(transform);
		whiteBottom.transform.localScale = new Vector3(20,6,1);
		whiteBottom.transform.localPosition = new Vector3(0, -666.5f - Constants.H_DIFF + whiteBottom.bounds.size.y/2, -0.3f);
		
		whiteTop.transform.SetParent(transform);
		whiteTop.transform.localScale = new Vector3(20,6,1);;
		whiteTop.transform.localPosition = new Vector3(0, 666.5f + Constants.H_DIFF - whiteTop.bounds.size.y/2, -0.3f);
		
		if(GameData.GetInstance().IsNightMode())
		{
			whiteBottom.color = Constants.NIGHT_COLOR;
			whiteTop.color = Constants.NIGHT_COLOR;;
		}
		
		topBorderY = whiteTop.transform.position.y - whiteTop.bounds.size.y/2;

		float X = -310;
		float Y = topBorderY - 140;
		
		int regularCount = Shapes.GetInstantce().specialShapes.Count;
		int paidCount =  Shapes.GetInstantce().specialShapesPaid.Count;

		// Counter of unlocked characters over total, with one regular character left out of both
		// sides: 10 regular and 6 paid give a total of 15.
		challengesCounter.text = (GameData.GetInstance().GetCharactersUnlocked() - 1 + GameData.GetInstance ().GetPaidCharactersUnlocked()) + "/" + (regularCount - 1 + paidCount);
		
		int id = 0;
		// Same loop as the paid grid: regularCount/3 + 1 rows, left early by setting both counters
		// to 1000 once the ids run out.
		for(int i=0; i<regularCount/colsCount+1; ++i)
		{
			for(int j=0; j<colsCount; ++j)
			{
				if(id < regularCount)
				{
					CharacterButton button = DNUtils.CreateResource("character_button").GetComponent<CharacterButton>();
					
					button.transform.SetParent(balls.transform);
					button.transform.localPosition = new Vector3(X,Y,0);

					button.SetNumber(id, false);
			
					int idCopy = id;
					// A copy for each button, so each handler keeps its own id instead of the
					// shared counter's final value.
					button.SetHandler( () => {OnCharacterTouch(idCopy, false);} );
					
					AddGuiObject(button);
					
					id++;
					allButtons.Add(button);
					
					X+=310;
				}
				else
				{
					j = 1000;
					i = 1000;
				}
			}
			X=-310;
			Y-=iconsDistanceY;
		}

		// Undoes the last row step; the dotted line and the paid grid are placed from this Y.
		Y+=iconsDistanceY;

		dottedLine.transform.localPosition = new Vector3(0, Y - 100 + iconsDistanceY/2);

		int paidId = 0;

		// The paid grid starts 200 lower, matching the 200 in paidOffset.
		Y-=200;

		for(int i=0; i<paidCount/colsCount+1; ++i)
		{
			for(int j=0; j<colsCount; ++j)
			{
				if(paidId < paidCount)
				{
					CharacterButton button = DNUtils.CreateResource("character_button").GetComponent<CharacterButton>();
					
					button.transform.SetParent(balls.transform);
					button.transform.localPosition = new Vector3(X,Y,0);
					
					// Paid ids restart at 0; the flag tells them apart from regular ids.
					button.SetNumber(paidId, true);
					
					int idCopy = paidId;
					button.SetHandler( () => {OnCharacterTouch(idCopy, true);} );
					
					AddGuiObject(button);
					
					paidId++;
					allButtons.Add(button);
					
					X+=310;
				}
				else
				{
					j = 1000;
					i = 1000;
				}
			}
			X=-310;
			Y-=iconsDistanceY;
		}		
		
		// Ceiling of paidCount/3; 4 paid characters give 2 rows and a paidOffset of 820.
		int blss = (paidCount/colsCount);
		
		if(paidCount%colsCount!=0)
		{
			blss++;
		}
		
		paidOffset = 200 + blss*iconsDistanceY;
		
		rowsCount = regularCount/colsCount;
		if(regularCount%colsCount!=0)
		{
			rowsCount++;
		}
		
		// Regular rows times 310, minus the visible height between the strips, plus the paid
		// section.
		layerBottomY = rowsCount * iconsDistanceY - (whiteTop.bounds.min.y - whiteBottom.bounds.max.y) + paidOffset;

		ShowCharacters();
		
		GameData.GetInstance().CheckNewCharacterUnlocked();

		// With dt 0 nothing moves, but the shop button is placed beside the coins text at once.
		UpdateLogic(0);
	}
	
	void ShowCharacters()
	{
		float ty;
		
		if(lastBallsY == -10000)
		{
			// First entry starts at the top of the list.
			ty = layerTopY;
		}
		else
		{
			ty = lastBallsY;
		}
		
		balls.transform.position = new Vector3(balls.transform.position.x, ty-400, balls.transform.position.z);
		balls.transform.DOLocalMoveY(ty, 0.35f).OnComplete(()=> {showing=false;});	
		
		UpdateLogic(0);
	}
	
	public void ComnpleteTweens()
	{
		balls.transform.DOComplete(true);
		CompleteAllShowGuiTweens();
	}

	private bool hidding;

	void HideBalls()
	{
		lastBallsY = balls.transform.localPosition.y;
		hidding = true;
		
		balls.transform.DOMoveY(balls.transform.position.y-500, 0.4f);
		
	}

	void OnCharacterTouch(int id, bool paid)
	{
		// Saved first, so a description or shop opened below returns to this scroll position.
		lastBallsY = balls.transform.localPosition.y;
		
		if(!paid)
		{
			if(GameData.GetInstance().IsCharacterUnlocked(id  ,paid))
			{
				SelectCharacter(id, false);

				StatisticsManager.GetInstance().Report ("manual select character", id);
			}			
			else
			{
				CharacterDescriptionState state = DNStateManager.GetInstance().PushState(States.CHARACTER_DESCRIPTION_STATE) as CharacterDescriptionState;
				state.SetNumber(id);
			}
		}
		else
		{
			if(GameData.GetInstance().IsCharacterUnlocked(id  ,paid))
			{
				SelectCharacter(id, paid);

				StatisticsManager.GetInstance().Report ("manual select character", id);
			}
			else if(GameData.GetInstance().GetCoins() >=100)
			{
				DNSoundManager.GetInstance().PlaySound(Sounds.BUY_UPGRADE, 1);
				GameData.GetInstance().AddCoins(-100);
				
				coins.text = GameData.GetInstance().GetCoins().ToString();

				GameData.GetInstance().UnlockNewCharacter(id, paid);
				
				SelectCharacter(id, paid);
			}
			else
			{
				// Not enough coins: open the stars shop instead.
				OnStarsShopTouch();
			}
		}
	}

	void OnBackTouch()
	{
		DNStateManager.GetInstance().PushState<LoseToMainMenuTransitionState>();
	}
    public override void UpdateLogic(float dt)
    {
        base.UpdateLogic(dt);

        // Puts the shop button 40 left of the coins text's x (parent plus local) minus its
        // preferred width, so it moves as the number grows. This runs before the early return.
        buttonStarsShop.transform.localPosition = new Vector3(coins.transform.parent.transform.localPosition.x + coins.transform.localPosition.x - coins.preferredWidth - 40, buttonStarsShop.transform.localPosition.y, buttonStarsShop.transform.localPosition.z);

        if (showing || hidding)
        {
            return;
        }

        if (!scrolling)
        {
            if (speedY != 0)
            {
                float oldSpeedY = speedY;

                if (speedY > 0)
                {
                    speedY -= dt * accelY;
                }
                else
                {
                    speedY += dt * accelY;
                }

                // A step that crosses zero ends at 0; with speedY -100 and dt 0.05 the result is
                // +25, so speed becomes 0.
                if (speedY * oldSpeedY < 0)
                {
                    speedY = 0;
                }
            }

            balls.transform.localPosition = new Vector3(balls.transform.localPosition.x,
                                                        speedY * dt + balls.transform.localPosition.y,
                                                        balls.transform.localPosition.z);

            // Hard clamp at the limits for coasting, skipped during a spring-back tween.
            if (balls.transform.localPosition.y < layerTopY && !edgeTween)
            {
                balls.transform.localPosition = new Vector3(balls.transform.localPosition.x,
                                                            layerTopY,
                                                            balls.transform.localPosition.z);
                speedY = 0;
            }

            if (balls.transform.localPosition.y > layerBottomY && !edgeTween)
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
			float offset = oldLayerY + pos.y - touchPoint;
			
			// Overshoot past a limit is scaled to 30%; 100 past the bottom moves only 30.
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
			speedY = CalcSpeed().y*1.5f;
		}

		scrolling = false;
		
		if(speedY>maxSpeed) speedY = maxSpeed;
		if(speedY<-maxSpeed) speedY = -maxSpeed;
		
		if(Mathf.Abs(speedY)<minSpeed)
		{
			speedY = 0;
		}
		
		// Release past a limit kills tweens and springs back in 0.25 s; edgeTween holds off the
		// clamp until it ends.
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

	bool edgeTween;

	public override bool OnMouseDown(Vector2 pos)
	{
		bool found = base.OnMouseDown(pos);
	
		edgeTween = false;
		balls.transform.DOKill();	
		// Killing the entry slide drops its OnComplete, so showing is cleared here.
		showing = false;
		scrolling = true;
		oldLayerY = balls.transform.localPosition.y;
		touchPoint = pos.y;
		
		return found;
	}

	public override void OnAndroidBackTouch()
	{
		OnBackTouch();
	}
	
	bool priceBlinking;
	
	/// <summary>
	/// Every button refreshes its selection, so the previously selected one is updated as well.
	/// </summary>
	void SelectCharacter(int id, bool paid)
	{
		GameData.GetInstance().SetCurrentCharacter(id, paid);
		
		foreach(CharacterButton cb in allButtons)
		{
			cb.UpdateSelection();
		}
	}
	
	/// <summary>
	/// Flashes the coins red at 1.5 times scale for 0.15 s, then back. The return colour and scale
	/// are read after DOComplete finishes any earlier tweens. priceBlinking ignores calls until the
	/// scale-back completes.
	/// </summary>
	public void BlinkCoins()
	{
		if(priceBlinking==false)
		{
			priceBlinking = true;
			
			coins.DOComplete();
			coins.transform.DOComplete();
			
			coins.DOColor(Color.red, 0.15f);
			coins.DOColor(coins.color, 0.15f).SetDelay(0.15f);
			coins.transform.DOScale( coins.transform.localScale*1.5f, 0.15f );
			coins.transform.DOScale( coins.transform.localScale, 0.15f ).SetDelay(0.15f).OnComplete(()=>{priceBlinking=false;});
		}
	}


	/// <summary>
	/// -10000 means no saved position; static, and separate from the challenge screen's field.
	/// </summary>
	static float lastBallsY = -10000;

	void OnStarsShopTouch()
	{
		DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1);
		DNStateManager.GetInstance().PushState<MainMenuToStarsShopTransitionState>().FromShop();
	}
}
