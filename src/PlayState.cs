/*
 * Runs one round of a tower-stacking game: it keeps a shape in hand, lets the player drag it
 * sideways and drop it, tracks the tower top and score, and ends or resumes the round. Init sets
 * up physics and hidden UI, and RunGame fades the UI in and puts the first shape in hand. A touch
 * moves spawnedShape into currentShape, and release calls FallFigure. OnShapeSleep then recomputes
 * the top from allObjects, scores, and calls DoNextStep, which either handles a reached goal or
 * brings the next shape into hand. The field state (waitInput or waitNextState) gates every step
 * after Lose or a finished challenge. Mode setters, booster handlers and a set of upgrade-showcase
 * sequences change the round through the same shared fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Game state for a running round; instance is assigned in Init, so GetInstance returns null until
/// the first Init and the most recently initialised PlayState afterwards.
/// </summary>
public class PlayState : DNGameState
{
    /// <summary>
    /// Chosen per burn particle in SpawnBurnParticle: additiveMaterial at night, defaultMaterial by
    /// day.
    /// </summary>
    public Material additiveMaterial;
    public Material defaultMaterial;

    /// <summary>
    /// Prefabs that replace the chosen shape, indexed by shapesCount, while the tutorial is still
    /// needed; only the first tutorialFigures.Length shapes are affected.
    /// </summary>
    public GameObject[] tutorialFigures;

	public SpriteRenderer coinsIcon;
	public Text coinsText;

    /// <summary>
    /// Sprites for the pedestal, indexed by the id passed to SetPedestalID.
    /// </summary>
    public Sprite[] pedestals;

    /// <summary>
    /// Points at dayLightHouses or nightLighthouses after ApplyDayOrNight; Init calls that early
    /// because the lighthouse spawn and update methods index into this array.
    /// </summary>
    private Sprite[] lighthouses;

    public Sprite[] dayLightHouses;
    public Sprite[] nightLighthouses;

    /// <summary>
    /// Points at dayBoats or nightBoats after ApplyDayOrNight; SpawnBoat1, UpdateBoat1 and
    /// SpawnBoat2 read entries 0 and 1.
    /// </summary>
    private Sprite[] boats;

    public Sprite[] dayBoats;
    public Sprite[] nightBoats;

    /// <summary>
    /// Assigned to each new shape's body and collider in SpawnNewShape; when several modes are on,
    /// the later assignment wins, so slick overrides super bounce, which overrides bounce.
    /// </summary>
    public PhysicsMaterial2D bounceMaterial;
    public PhysicsMaterial2D superBounceMaterial;
    public PhysicsMaterial2D slickMaterial;

	public SpriteRenderer goalLine;
    public SpriteRenderer resultFlag;
    public SpriteRenderer resultFlagExtended;

    /// <summary>
    /// Height the result flag tracks in tower space; MoveResultFlag tweens it to the tower top and
    /// UpdateResultFlagPosition subtracts the camera y every tick to place the flag.
    /// </summary>
    private float resultFlagY;

	public GameObject testShape;

    /// <summary>
    /// Colour handed to each new shape; NextColor advances it through the current palette.
    /// </summary>
    private Color colorScheme;

    public GameObject pedestal;
    public SpriteRenderer nextFigureFrame;
    /// <summary>
    /// Preview of nextShape, created in Init as a child of nextFigureFrame and refreshed by
    /// ShowNextShapeAnim.
    /// </summary>
    private SpriteRenderer nextShapeSprite;
    public SpriteRenderer bestScoreCrown;
    public GameObject cloudsLayer;

    /// <summary>
    /// Turned on by EnterBurnMode after enough perfect landings in a row and off by
    /// StopPerfectLandingCounter; while on, collisions throw sparks, new shapes burn and perfect
    /// landings pay a coin instead of showing text.
    /// </summary>
    private bool burnMode;

    /// <summary>
    /// waitNextState blocks touches, drops, bonus balks and OnShapeSleep; Lose and
    /// CompleteChallenge set it, Resurrect, ResurrectAfterFirstMistake and RunRainbowBooster set it
    /// back to waitInput.
    /// </summary>
    private GamePlayState state;

    /// <summary>
    /// Guide sprite stretched to the width of the held shape by InitAim and placed under it by
    /// SetAimPosition.
    /// </summary>
    private SpriteRenderer aim;

    /// <summary>
    /// Prefab pools SpawnNewShape picks from; which list is used depends on shapesCount and
    /// goalsReachedCounter.
    /// </summary>
    public List<GameObject> badShapes;
    public List<GameObject> goodShapes;
    public List<GameObject> balkShapes;
    public List<GameObject> dangerShapes;
    public List<GameObject> trailerShapes;
    public List<GameObject> trailerSpecialShapes;

    /// <summary>
    /// Instantiated ahead of time and kept inactive; MoveShapeFromNextToHand activates it and
    /// immediately replaces it with a fresh one.
    /// </summary>
    private GameObject nextShape;

    public Text scoreLabel;

    private Camera gameCamera;

    /// <summary>
    /// Tower top y, updated on every settled shape; the score is HeightToScore(towerOffsetY -
    /// startTowerOffsetY), where startTowerOffsetY is the pedestal top measured in Init.
    /// </summary>
    private float towerOffsetY;
    private float startTowerOffsetY;

    /// <summary>
    /// Number of goal heights reached this round; drives the balk frequency, danger shapes, the
    /// bonus balk chosen, the next goal step and the goal coin reward.
    /// </summary>
    private int goalsReachedCounter;

    public Transform layer;
    public Transform particlesLayer;

    private static PlayState instance;

    public List<GameObject> particles;

    /// <summary>
    /// Sprite extents of the held shape relative to its x, set by InitAim; OnMouseMove uses them to
    /// keep the sprites between x = -485 and 485, and SetAimPosition uses their midpoint.
    /// </summary>
    private float leftEdge;
    private float rightEdge;

    /// <summary>
    /// currentShape is the shape under the finger and spawnedShape the one waiting in hand;
    /// OnMouseDown moves a shape from the second to the first, CancelDrag moves it back, and
    /// FallFigure clears currentShape.
    /// </summary>
    private GameObject currentShape;
    private GameObject spawnedShape;

    private const float gap = 15f;

    public DNGuiObject buttonPause;
    public DNButtonUpDownIcon buttonBoosters;

    /// <summary>
    /// Countdown of spawns until a special shape; starts at 2 to 5 (Random.Range with int bounds
    /// excludes 6) and restarts at 6 to 8 after each special one.
    /// </summary>
    private int shapesToNextSpecialShape;
    private int shapesCount;
    private int score;

    /// <summary>
    /// Cleared at the start of every UpdateLogic and set by PlayWinSound, so a perfect-landing
    /// chime is skipped in the same tick as the win chord.
    /// </summary>
    private bool forbidPerfectSound;
    /// <summary>
    /// Perfect landings in a row, not counting bonus shapes; it picks the perfect message and
    /// triggers burn mode.
    /// </summary>
    private int perfectCounter;

    private GameObject boat;
    private Clouds clouds;
    private SharkController shark;
    private GameObject lighthouse;

    /// <summary>
    /// Colours picked at random for sparks in OnCollisionAt and for burn particles, whose z also
    /// depends on the picked index.
    /// </summary>
    private Color[] burnColors = new Color[]{
        DNUtils.ToUnityColor(0xff5a00),
        DNUtils.ToUnityColor(0xff9a00),
        DNUtils.ToUnityColor(0xffce00),
        DNUtils.ToUnityColor(0xffe808)
    };

    /// <summary>
    /// waitInput: the round accepts touches and drops; waitNextState: the round is over or paused
    /// on a result, and most handlers return early.
    /// </summary>
    private enum GamePlayState
    {
        waitInput,
        waitNextState
    }

    /// <summary>
    /// Night palette; NextColor walks it modulo its length, so the index wraps instead of running
    /// off the end.
    /// </summary>
    private Color[] nightColorSchemes = new Color[]{
		DNUtils.ToUnityColor(0xec7070),
		DNUtils.ToUnityColor(0x91cd3a),
		DNUtils.ToUnityColor(0xa995d9),
		DNUtils.ToUnityColor(0xe5e249),
		DNUtils.ToUnityColor(0x80d7ff),
		DNUtils.ToUnityColor(0xfc926a),
		DNUtils.ToUnityColor(0x3ae55b),
		DNUtils.ToUnityColor(0xec7da7),
		DNUtils.ToUnityColor(0x7a90e9),
		DNUtils.ToUnityColor(0x55e9be),
		DNUtils.ToUnityColor(0xfabe67),
		DNUtils.ToUnityColor(0x5175de),
		DNUtils.ToUnityColor(0x42c45b),
		DNUtils.ToUnityColor(0xec91ea),
		DNUtils.ToUnityColor(0x4d8dff),
		DNUtils.ToUnityColor(0xb7e517),
		DNUtils.ToUnityColor(0x9378d7),
		DNUtils.ToUnityColor(0x54cbff)
	};

    private Color[] dayColorSchemes = new Color[]
    {
        DNUtils.ToUnityColor(0xe78181),
        DNUtils.ToUnityColor(0x9ad546),
        DNUtils.ToUnityColor(0xa698c9),
        DNUtils.ToUnityColor(0xf5ce87),
        DNUtils.ToUnityColor(0x85d1f3),
        DNUtils.ToUnityColor(0xf79a78),
        DNUtils.ToUnityColor(0x6ad27e),
        DNUtils.ToUnityColor(0xe989ad),
        DNUtils.ToUnityColor(0x7a90e9),
        DNUtils.ToUnityColor(0x47d8c0),
        DNUtils.ToUnityColor(0x47d8c0),
        DNUtils.ToUnityColor(0x5c97d7),
        DNUtils.ToUnityColor(0x6af0c9),
        DNUtils.ToUnityColor(0xe2a2e1),
        DNUtils.ToUnityColor(0x7ca7e2),
        DNUtils.ToUnityColor(0xbbd94f),
        DNUtils.ToUnityColor(0x9881d2),
        DNUtils.ToUnityColor(0x66bbf7)
    };

    /// <summary>
    /// Reads the night setting on every call, so switching mode mid-round changes the palette at
    /// the next NextColor.
    /// </summary>
    private Color[] GetCurrentColorSchemes()
    {
		return GameData.GetInstance().IsNightMode() ? nightColorSchemes : dayColorSchemes;
    }

	/// <summary>
	/// Bonus balk prefabs; SpawnBonusBalk reads indices 0 to 3, so the list needs at least four
	/// entries.
	/// </summary>
	public List<GameObject> bonusBalks = new List<GameObject>();

    /// <summary>
    /// The pedestal first, then every dropped shape and bonus balk in order; the top and bottom
    /// scans walk it, Lose removes its last entry, and DisableHiddenStaticBodies walks it from
    /// disableIterator.
    /// </summary>
    private List<GameObject> allObjects = new List<GameObject>();

	/// <summary>
	/// Target height above startTowerOffsetY; IsGoalReached compares against it and
	/// OnReachGoalHeight raises it.
	/// </summary>
	private float goalHeight = 500;

	/// <summary>
	/// Seconds until the next quarter turn in rotating-figures mode; reset to 1 when a shape comes
	/// into hand and to 1.6 after each turn.
	/// </summary>
	private float timeBeforeRotatingFigure = 1;

	/// <summary>
	/// Palette for the confetti pieces of ShowPappersEffect.
	/// </summary>
	private Color[] pappersColors = new Color[]{
		DNUtils.ToUnityColor(0xfae449), DNUtils.ToUnityColor(0xf75f6f), DNUtils.ToUnityColor(0x00b7f7), DNUtils.ToUnityColor(0x0ae572), DNUtils.ToUnityColor(0xaf9bf5)
	};

	/// <summary>
	/// Overwritten by SmartShuffleColors before the first NextColor, so the round starts at a
	/// random palette entry; e.g. a shuffle to 4 makes the first colour entry 5.
	/// </summary>
	private int colorIterator = -1;

	/// <summary>
	/// Offset added to HIGHLIGHT_BASE for the perfect chime, climbing from 1 and capped at 8.
	/// </summary>
	private int soundCounter = 1;

    /// <summary>
    /// Duration of the preview fade and scale tweens, also used as the delay before the new preview
    /// appears.
    /// </summary>
    private float nextShapeAnimationTime = 0.15f;

	/// <summary>
	/// Sparrows spawned by the upgrade methods; all of them fly away on the first drop of the
	/// round.
	/// </summary>
	private List<SparrowController> sparrows = new List<SparrowController>();

    public static PlayState GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Order matters here: the pedestal must be in allObjects before the tower top is measured, and
	/// the top must be known before the goal line and flag are placed.
	/// </summary>
	public override void Init()
	{
        buttonPause.SetHandler(OnPauseTouch);
        buttonBoosters.SetHandler(OnBoostersTouch);
        buttonPause.gameObject.SetActive(false);

		instance = this;
		base.Init();

		// Random.Range with int bounds excludes the upper one, so the first special shape comes
		// after 2 to 5 spawns.
		shapesToNextSpecialShape = UnityEngine.Random.Range(2, 6);
        // Must run before anything that indexes lighthouses or boats.
        ApplyDayOrNight();

		// Picks a random palette start, and NextColor then advances it once so colorScheme is set
		// before any shape is made.
		SmartShuffleColors();
		NextColor();

		// The game camera is found by object name and given the same orthographic size as the
		// state manager's 2D camera, at the origin.
		gameCamera = GameObject.Find("GameCamera").GetComponent<Camera>();
        gameCamera.orthographicSize = DNStateManager.GetInstance().camera2D.orthographicSize;
        gameCamera.transform.localPosition = Vector3.zero;

        // With only the pedestal listed, CalcTopY below yields the pedestal top, which becomes the
        // zero of the score.
        allObjects.Add(pedestal);
        // Gravity is assigned outright, not multiplied, so a new round starts from the same value:
        // -981 * 1.5 * 1.3 * 1.3 * 1.1 is about -2735.5; BeforeFirstUpdate then applies the mode
        // factors to it.
        Physics2D.gravity = new Vector2(0, -981f * 1.5f * 1.3f * 1.3f * 1.1f);

        Physics2D.positionIterations = 10;
        Physics2D.velocityIterations = 10;
        Physics2D.linearSleepTolerance = 15;
        Physics2D.angularSleepTolerance = 3;
        Physics2D.timeToSleep = 0.3f;
        Physics2D.maxTranslationSpeed = 100 * 50;
        Physics2D.maxLinearCorrection *= 100;


        // startTowerOffsetY is the score baseline; resultFlagY and towerOffsetY start at the same
        // height so the flag and the hand shape start at the pedestal.
        startTowerOffsetY = CalcTopY();
        resultFlagY = startTowerOffsetY;
		towerOffsetY = CalcTopY();
		aim = CreateSprite("aim", layer);
        aim.gameObject.layer = 8;

		// Places the goal line at startTowerOffsetY + 500, so it has to follow the baseline
		// measurement.
		SetGoalHeight(goalHeight);
        MoveResultFlag();

        // Completes the tween just started by MoveResultFlag so the flag is already at the
        // pedestal on the first frame.
        resultFlag.transform.DOComplete();
        resultFlag.DOComplete();

        // The crown stays hidden until the best score reaches 20.
        if (GameData.GetInstance().GetBestScore() < 20)
        {
            bestScoreCrown.gameObject.SetActive(false);
        }

        // Crown height mirrors the score scale: a best of 40 puts it ScoreToHeight(40) = 1000
        // units above the baseline.
        bestScoreCrown.transform.localPosition = new Vector3(
            bestScoreCrown.transform.localPosition.x, startTowerOffsetY + ScoreToHeight(GameData.GetInstance().GetBestScore()), bestScoreCrown.transform.localPosition.z);
        UpdateBestScoreCrownAlpha();

        // Everything starts fully transparent; RunGame fades these items back in.
        HideGameplayElements();
        UpdateResultFlagPosition();

		// The preview sprite sits slightly in front of its frame (z -0.1) so it draws on top.
		nextShapeSprite = new GameObject().AddComponent<SpriteRenderer>();
		nextShapeSprite.transform.SetParent(nextFigureFrame.transform);
        nextShapeSprite.transform.localPosition = new Vector3(0, 0, -0.1f);

        buttonBoosters.SetZeroAlpha();

		coinsText.text = GameData.GetInstance().GetCoins().ToString();

        GameData.GetInstance().ApplyUpgrades();

        // A zero-time tick positions the flag and score label before the first real frame.
        UpdateLogic(0);

        GameData.GetInstance().ReportCharacterChallengeAction(CharacterChallengeAction.startRound);
    }

	/// <summary>
	/// Hook called after the crown is placed in Init.
	/// </summary>
	private void UpdateBestScoreCrownAlpha()
	{
	}

	/// <summary>
	/// Picks a random starting index into whichever palette matches the current night setting.
	/// </summary>
	private void SmartShuffleColors()
	{
		if (GameData.GetInstance().IsNightMode()) {
			colorIterator = UnityEngine.Random.Range(0, nightColorSchemes.Length);
		} else {
			colorIterator = UnityEngine.Random.Range(0, dayColorSchemes.Length);
		}
	}

	/// <summary>
	/// Only the alpha channel is zeroed, so each element keeps its colour for the later fade-in.
	/// </summary>
	public void HideGameplayElements()
	{
		bestScoreCrown.color = new Color(bestScoreCrown.color.r, bestScoreCrown.color.g, bestScoreCrown.color.b,  0);
		nextFigureFrame.color = new Color(nextFigureFrame.color.r, nextFigureFrame.color.g, nextFigureFrame.color.b, 0);
        goalLine.color = new Color(goalLine.color.r, goalLine.color.g, goalLine.color.b, 0);
        scoreLabel.color = new Color(scoreLabel.color.r, scoreLabel.color.g, scoreLabel.color.b, 0);
        resultFlag.color = new Color(resultFlag.color.r, resultFlag.color.g, resultFlag.color.b, 0);
        SpriteRenderer pause_button_renderer = buttonPause.GetComponent<SpriteRenderer>();
        pause_button_renderer.color = new Color(pause_button_renderer.color.r, pause_button_renderer.color.g, pause_button_renderer.color.b, 0);
    }

    public Camera GetGameCamera()
    {
        return gameCamera;
    }

	/// <summary>
	/// Mode factors multiply the gravity set in Init, so they combine: low and high gravity
	/// together give 0.5 * 3 = 1.5 times the base, and wind adds a constant push of 300 along +x.
	/// </summary>
	public override void BeforeFirstUpdate()
	{
		if (lowGravityMode)
		{
			Physics2D.gravity *= 0.5f;
		}
		if (highGravityMode || Constants.PERMANENT_HIGH_GRAVITY)
		{
			Physics2D.gravity *= 3f;
		}
		if (windMode)
		{
			Physics2D.gravity += new Vector2(300, 0);
		}
	}

	/// <summary>
	/// Starts play after Init: fades the UI in, fills the preview and puts the first shape in hand;
	/// the start report is wrapped so an exception there is only logged and does not stop the
	/// round.
	/// </summary>
	public void RunGame()
    {
        try
        {
            VoodooSauce.OnGameStarted();
        }
        catch (Exception e)
        {
            Debug.LogWarning(e);
        }
        // The extended flag is enabled but invisible; AnimateExtendedResultFlag pulses it whenever
        // the score rises.
        resultFlagExtended.gameObject.SetActive(true);
		resultFlagExtended.color = new Color(resultFlagExtended.color.r, resultFlagExtended.color.g, resultFlagExtended.color.b, 0);

        buttonBoosters.RunShowWithAlphaAnim();


        buttonPause.gameObject.SetActive(true);
        buttonPause.GetComponent<SpriteRenderer>().DOFade(1, 0.25f).SetEase(Ease.OutCubic);
        resultFlag.DOFade(1, 0.3f).SetEase(Ease.OutCubic);
		nextFigureFrame.DOFade(1, 0.3f).SetEase(Ease.OutCubic);
		goalLine.DOFade(1, 0.3f).SetEase(Ease.OutCubic);
		bestScoreCrown.DOFade(1, 0.3f);
		scoreLabel.DOFade(1, 0.3f).SetEase(Ease.OutCubic);
        // InitNextShape must run before MoveShapeFromNextToHand, which takes nextShape into hand
        // and then spawns the following preview itself.
        InitNextShape(false);
		MoveShapeFromNextToHand(false);
        // The tutorial is shown only outside challenges, and it hides the pause and boosters
        // buttons while it runs.
        if (GameData.GetInstance().NeedShowTutorial() && challenge == null)
        {
            DNStateManager.GetInstance().PushState(States.TUTORIAL_ANIMATION_STATE);
            buttonPause.gameObject.SetActive(false);
            buttonPause.inputEnabled = false;
            buttonBoosters.gameObject.SetActive(false);
        }


        // Baseline for the coins earned this round, which GoNextGameState passes to the lose
        // screen as a difference.
        startCoinsCount = GameData.GetInstance().GetCoins();
	}

    /// <summary>
    /// Runs each tick after the base update; it handles the timed modes that move or drop the held
    /// shape without input.
    /// </summary>
    public override void UpdateLogic(float dt)
	{
		base.UpdateLogic(dt);

        // Reset here so the win chord only suppresses perfect chimes within a single tick.
        forbidPerfectSound = false;

        UpdateResultFlagPosition();

		// Rock mode swings the held shape by sin(liveTime * 4) * rockValue degrees; liveTime is
		// reset on grab, so each grab starts the swing at 0. The aim is refitted every tick
		// because the width changes with the angle.
		if (rock && currentShape)
		{
			currentShape.transform.localRotation = Quaternion.Euler(0, 0, Mathf.Sin(liveTime * 4) * rockValue);
            OnUpdateInRotateFigure();
        }

        // The shape under the finger takes priority over the one waiting in hand; after the first
        // second, it gets a 90 degree turn every 1.6 seconds, with the aim refitted during the
        // turn.
        if (rotatingFigures)
		{
			GameObject shape = null;
			if (currentShape)
			{
				shape = currentShape;
			} else if (spawnedShape)
			{
				shape = spawnedShape;
			}
			timeBeforeRotatingFigure -= dt;
			if (shape && timeBeforeRotatingFigure <= 0)
			{
				shape.transform.DORotate(new Vector3(0, 0, 90), 0.3f, RotateMode.LocalAxisAdd).OnUpdate(OnUpdateInRotateFigure);
				timeBeforeRotatingFigure = 1.6f;
			}
		}

		// After 0.85 s of aiming, the shape drops by itself; if nothing was grabbed, a touch at
		// zero first takes the hand shape so FallFigure has a shape to drop. aimTime is reset on
		// grab, on drop and when a new shape comes into hand.
		if (noTimeToAim)
		{
			aimTime += dt;
			if (aimTime > 0.85f)
			{
				if (!currentShape)
				{
					OnMouseDown(Vector2.zero);
				}
				FallFigure();
			}
		}
    }

    /// <summary>
    /// The flag is placed at resultFlagY minus the camera y, so it tracks the tower height as the
    /// camera scrolls; the score label sits 45 units above it.
    /// </summary>
    private void UpdateResultFlagPosition()
    {
        resultFlag.transform.localPosition = new Vector3(resultFlag.transform.localPosition.x, resultFlagY - gameCamera.transform.localPosition.y, resultFlag.transform.localPosition.z);
        scoreLabel.transform.localPosition = new Vector3(scoreLabel.transform.localPosition.x, resultFlag.transform.localPosition.y + 45, scoreLabel.transform.localPosition.z);
    }

	/// <summary>
	/// Returns whether a UI button took the touch; only when none did, and the round is live, is
	/// the hand shape grabbed.
	/// </summary>
	public override bool OnMouseDown(Vector2 pos)
	{
		bool is_button_pressed = base.OnMouseDown(pos);
		if (!is_button_pressed && state != GamePlayState.waitNextState)
        {
            if (spawnedShape)
            {
				// The drag is measured from this x, so the shape keeps x = 0 until the finger
				// moves.
				touchX = pos.x;
                currentShape = spawnedShape;
				liveTime = 0;
				aimTime = 0;
				// A slide back to centre from CancelDrag may still be running; killing it stops
				// the tween from pulling the shape away from the finger.
				if (cancelMoving)
				{
					currentShape.transform.DOKill();
					aim.DOKill();
					aim.transform.DOKill();
				}
				// Completes the drop-in tween from MoveShapeFromNextToHand so the shape is at its
				// final hand height and scale before edges are measured.
				currentShape.transform.DOComplete();
                spawnedShape = null;
                ShowAimWithColor();
				SetAimPosition();
				// spawnedShape is now null, so this nested call goes no further than the base
				// handler.
				OnMouseDown(pos);
                DNUtils.Haptic(iOSHapticFeedback.iOSFeedbackType.SelectionChange);
            }
		}
		return is_button_pressed;
	}

    float touchX;

    /// <summary>
    /// The shape x follows the raw finger delta, then is clamped so its sprites stay within x =
    /// -485 to 485; e.g. leftEdge -120 and a delta of -400 gives -520, so x becomes -365.
    /// </summary>
    public override void OnMouseMove(Vector2 pos)
    {
        if (currentShape && state != GamePlayState.waitNextState)
        {
            float delta = pos.x - touchX;
            currentShape.transform.localPosition = new Vector3(delta, currentShape.transform.localPosition.y, -0.01f);
            if (currentShape.transform.localPosition.x + leftEdge < -485)
            {
                currentShape.transform.localPosition = new Vector3(-485 - leftEdge, currentShape.transform.localPosition.y, -0.01f);
            }
            if (currentShape.transform.localPosition.x + rightEdge > 485)
            {
                currentShape.transform.localPosition = new Vector3(485 - rightEdge, currentShape.transform.localPosition.y, -0.01f);
            }

            // The cancel test uses the unclamped delta: with rightEdge 100, a delta of 650 gives
            // 750 > 515 + 230, so the drag is cancelled and the shape slides back to the hand.
            float dis = 230;
            if (delta + rightEdge > 515 + dis || delta + leftEdge < -515 - dis)
            {
                CancelDrag();
            }

            SetAimPosition();
        }
        base.OnMouseMove(pos);
    }

    /// <summary>
    /// Smallest world x of any child sprite, measured at the shape's full target scale; the scale
    /// is swapped in only for the measurement and restored, so a running scale tween (shapes start
    /// at 0.7) does not shrink the result. Returns 1000 if the shape has no sprites.
    /// </summary>
    private float CalcLeftEdge(GameObject obj)
    {
        float result = 1000;

        Vector3 old_scale = obj.transform.localScale;
        if (smallShapesMode)
        {
            obj.transform.localScale = Vector3.one * Constants.SMALL_SHAPES_SCALE;
        }
        else if (bigShapesMode)
        {
			obj.transform.localScale = Vector3.one * Constants.BIG_SHAPES_SCALE;
        } else
        {
            obj.transform.localScale = Vector3.one;
        }

        foreach (SpriteRenderer p in obj.GetComponentsInChildren<SpriteRenderer>())
        {
            if (p.bounds.min.x < result)
            {
                result = p.bounds.min.x;
            }
        }

        obj.transform.localScale = old_scale;

        return result;
    }

    /// <summary>
    /// Mirror of CalcLeftEdge: largest world x of any child sprite at the target scale, or -1000 if
    /// there are none.
    /// </summary>
    private float CalcRightEdge(GameObject obj)
    {
        float result = -1000;

		Vector3 old_scale = obj.transform.localScale;
		if (smallShapesMode)
		{
			obj.transform.localScale = Vector3.one * Constants.SMALL_SHAPES_SCALE;
		}
		else if (bigShapesMode)
		{
			obj.transform.localScale = Vector3.one * Constants.BIG_SHAPES_SCALE;
		}
		else
		{
			obj.transform.localScale = Vector3.one;
		}

		foreach (SpriteRenderer p in obj.GetComponentsInChildren<SpriteRenderer>())
        {
            if (p.bounds.max.x > result)
            {
                result = p.bounds.max.x;
            }
        }

		obj.transform.localScale = old_scale;

		return result;
    }

	/// <summary>
	/// Releasing the finger drops the held shape unless a button handled the release.
	/// </summary>
	public override bool OnMouseUp(Vector2 pos)
	{
		bool is_button_pressed = base.OnMouseUp(pos);
		if (!is_button_pressed)
        {
            FallFigure();
		}
		return is_button_pressed;
	}

	/// <summary>
	/// Hands the shape to physics and records it in allObjects so later top-of-tower scans include
	/// it; does nothing after the round ends or when nothing is held.
	/// </summary>
	private void FallFigure()
	{
        if (state != GamePlayState.waitNextState)
        {
            if (currentShape)
			{
				// Only the first drop of the round scares the sparrows off, 0.4 s later.
				if (shapesCount == 0)
				{
					AddGameObject(new DNTimer(FlyAwaySparrows, 0.4f));
				}

				aimTime = 0;
                currentShape.GetComponent<ShapeController>().Fall();
                allObjects.Add(currentShape);
                ReportChallengeAction(ChallengeAction.touched);
                aim.DOKill();
                aim.DOFade(0, 0.3f);
                currentShape = null;
                DNUtils.Haptic(iOSHapticFeedback.iOSFeedbackType.SelectionChange);
            }
        }
	}

    /// <summary>
    /// Needs nextShape to be set: it activates it, shrinks the preview away, and makes it the hand
    /// shape at towerOffsetY + 1000 - 287 = towerOffsetY + 713, starting 300 higher and sliding
    /// down over 0.3 s.
    /// </summary>
    private void MoveShapeFromNextToHand(bool with_animation = true)
    {
		aimTime = 0;
		timeBeforeRotatingFigure = 1;
		GameObject shape;
        shape = nextShape;

        shape.SetActive(true);
        nextShapeSprite.DOFade(0, nextShapeAnimationTime);
        nextShapeSprite.transform.DOScale(nextShapeSprite.transform.localScale * 0.5f, nextShapeAnimationTime);

        shape.transform.SetParent(layer);
		// Kinematic but simulated, so the shape hangs in place and still touches nothing until
		// ShapeController.Fall runs.
		shape.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        shape.GetComponent<Rigidbody2D>().simulated = true;
        shape.transform.localPosition = new Vector3(0, towerOffsetY + 1000 + 300 - 287, -0.01f);

        shape.transform.DOLocalMove(new Vector3(0, towerOffsetY + 1000 - 287, -0.01f), 0.3f, false);

        // The shape grows from 70% to its mode scale over the same 0.3 s as the slide in.
        if (smallShapesMode)
        {
			shape.transform.localScale = Vector3.one * 0.7f * Constants.SMALL_SHAPES_SCALE;
			shape.transform.DOScale(Constants.SMALL_SHAPES_SCALE, 0.3f);
		}
		else if (bigShapesMode)
		{
			shape.transform.localScale = Vector3.one * 0.7f * Constants.BIG_SHAPES_SCALE;
			shape.transform.DOScale(Constants.BIG_SHAPES_SCALE, 0.3f);
		}
		else
		{
			shape.transform.localScale = Vector3.one * 0.7f;
			shape.transform.DOScale(1f, 0.3f);
		}
        ShapeController shape_controller = shape.GetComponent<ShapeController>();
		// colorScheme was already advanced by OnShapeSleep before DoNextStep reached here, so each
		// new hand shape gets the next palette colour.
		shape_controller.SetColorScheme(colorScheme);

        shape_controller.GoFromNextToHand();

		spawnedShape = shape;
        
		// The next preview is created only after this shape has left the preview slot.
		InitNextShape(with_animation);

        if (burnMode)
        {
            shape_controller.Burn();
        }
    }

    /// <summary>
    /// Edges are stored relative to the shape's x so they stay valid while the shape is dragged;
    /// the aim is first reset to scale 1 so bounds.size is its unscaled width. E.g. extents -120 to
    /// 130 and a 50-wide aim give an x scale of 250 / 50 = 5.
    /// </summary>
    private void InitAim()
    {
        leftEdge = CalcLeftEdge(currentShape) - currentShape.transform.localPosition.x;
        rightEdge = CalcRightEdge(currentShape) - currentShape.transform.localPosition.x;
        aim.transform.localScale = Vector3.one;
        aim.transform.localScale = new Vector3((rightEdge - leftEdge) / aim.bounds.size.x, 2.3f, 1);
    }

    /// <summary>
    /// Picks a prefab and instantiates it under layer with the current colour and mode settings.
    /// The order of overrides is: list choice, forbidden-tetris list, special challenge or gift
    /// shape, then tutorial figure, so the tutorial wins over all.
    /// </summary>
    private GameObject SpawnNewShape()
    {
        List<GameObject> current_list;
        int balk_probability = 7;
        // Balk period grows with goals: 5 before the first goal, 6 after one, 7 after two to five,
        // and 8 from six on.
        switch (goalsReachedCounter)
        {
            case 0:
                balk_probability = 5;
                break;
			case 1:
                balk_probability = 6;
                break;
            case 2:
			case 3:
			case 4:
			case 5:
				balk_probability = 7;
				break;
			default:
				balk_probability = 8;
                break;
        }
		// A balk comes when (shapesCount + 3) is a multiple of the period: with period 5 that is
		// shapes 2, 7, 12. The even test comes before the multiple-of-5 test, so only odd
		// multiples (5, 15, 25) can give danger shapes, and only after three goals.
		if ((shapesCount + 3) % balk_probability == 0)
        {
			current_list = balkShapes;
		}
		else if (shapesCount % 2 == 0)
		{
			current_list = goodShapes;
		}
		else if (shapesCount % 5 == 0 && goalsReachedCounter >= 3)
		{
			current_list = dangerShapes;
		}
		else
		{
			current_list = badShapes;
		}
        if (Constants.FORBID_TETRIS_SHAPES)
        {
            current_list = trailerShapes;
        }
        GameObject shape = DNUtils.AnyOf(current_list);

        if (challengeType == ChallengeType.special)
        {
            shape = Shapes.GetInstantce().GetRandomSpecialShape();
        }
        else
        {
            int gift_shape_id = GameData.GetInstance().GetSpecialFigureID();
            // The countdown runs only when a special figure is set or the character is paid for;
            // in debug mode a percentage roll replaces the countdown.
            if (gift_shape_id != 0 || (gift_shape_id == 0 && GameData.GetInstance().IsPaidCharacter()))
            {
                shapesToNextSpecialShape--;

                bool need_spawn_gift = false;

                if (Constants.DEBUG_MODE)
                {
                    if (UnityEngine.Random.Range(0, 100) < Constants.SPECIAL_SHAPES_PERCENTAGE)
                    {
                        need_spawn_gift = true;
                    }
                }
                else
                {
                    if (shapesToNextSpecialShape <= 0)
                    {
                        need_spawn_gift = true;
                    }
                }

                if (need_spawn_gift)
                {
                    shape = Shapes.GetInstantce().GetCurrentShape();
                    shapesToNextSpecialShape = UnityEngine.Random.Range(6, 9);
                }
            }
        }

        if (GameData.GetInstance().NeedShowTutorial() && shapesCount < tutorialFigures.Length)
        {
            shape = tutorialFigures[shapesCount];
        }

        // The chosen entry is a prefab; the copy gets the camera and the colour directly, and the
        // stored colour is replaced again when it comes into hand.
        GameObject go = Instantiate(shape, layer);
		go.GetComponent<ShapeController>().SetCamera(gameCamera);
		go.GetComponent<ShapeController>().SetColorScheme(colorScheme);
		if (noTimeToAim)
		{
			go.GetComponent<ShapeController>().NoTimeToAimBlinking();
		}
		Rigidbody2D r = go.GetComponent<Rigidbody2D>();
        if (reboundMode)
		{
			r.sharedMaterial = bounceMaterial;
			go.GetComponent<Collider2D>().sharedMaterial = bounceMaterial;
		}
		if (superReboundMode)
		{
			r.sharedMaterial = superBounceMaterial;
			go.GetComponent<Collider2D>().sharedMaterial = superBounceMaterial;
		}
		if (slickMode)
		{
			r.sharedMaterial = slickMaterial;
			go.GetComponent<Collider2D>().sharedMaterial = slickMaterial;
		}
		// Random start rotation, in whole degrees from 0 to 359.
		if (randomRotationMode)
		{
			go.transform.localRotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
		}
		// Applied to every shape regardless of the other modes.
		r.angularDrag = 0.15f;
        return go;
    }
    /// <summary>
    /// Drops a bonus balk from 1500 above the tower top; skipped during challenges unless forced,
    /// and always skipped once the round has ended.
    /// </summary>
    private void SpawnBonusBalk(bool forced = false)
    {
        if (challenge != null && !forced) return;

        if (state == GamePlayState.waitNextState) return;

        GameObject balk;
        // Called by the goal timer after goalsReachedCounter has been incremented, so the first
        // goal gives bonusBalks[0], the second bonusBalks[1], the third bonusBalks[2] and later
        // goals bonusBalks[3].
        switch (goalsReachedCounter)
        {
			case 0:
			case 1:
                balk = this.bonusBalks[0];
                break;
            case 2:
                balk = this.bonusBalks[1];
                break;
			case 3:
                balk = this.bonusBalks[2];
                break;
			default:
				balk = this.bonusBalks[3];
                break;
        }
        GameObject go = Instantiate(balk.gameObject, layer);
        // The balk is white, cannot rotate, is marked as bonus so it does not count toward perfect
        // chains, and starts falling at once.
        go.GetComponent<Rigidbody2D>().freezeRotation = true;
        go.GetComponent<ShapeController>().SetColorScheme(Color.white);
        go.GetComponent<ShapeController>().SetBonus();
        go.GetComponent<ShapeController>().Fall();

        // This overwrites the shared edge fields the aim uses; InitAim recalculates them when the
        // next shape is grabbed. The values are taken before the balk is moved and serve as its
        // edge offsets for the clamp below.
        leftEdge = CalcLeftEdge(go);
        rightEdge = CalcRightEdge(go);

        go.transform.localPosition = new Vector3(CalcXForBonusBalk(), this.towerOffsetY + 1500, -0.01f);

        if (go.transform.localPosition.x + leftEdge < -485)
        {
            go.transform.localPosition = new Vector3(-485 - leftEdge, go.transform.localPosition.y, -0.01f);
        }
        if (go.transform.localPosition.x + rightEdge > 485)
        {
            go.transform.localPosition = new Vector3(485 - rightEdge, go.transform.localPosition.y, -0.01f);
        }
        // Listed like a dropped shape, so its settling goes through OnShapeSleep and brings the
        // next hand shape.
        allObjects.Add(go);

        if (burnMode)
        {
            go.GetComponent<ShapeController>().Burn();
        }
    }

    /// <summary>
    /// Last shape reported as settled; OnReachGoalHeight makes it blink.
    /// </summary>
    private ShapeController lastSpawnedShape;

	/// <summary>
	/// Entry point when a dropped shape settles: it advances the colour, updates the tower top,
	/// handles the perfect chain, snaps near-right angles, moves the camera, reports challenge
	/// actions, moves on with DoNextStep and updates the score. It is ignored once the round has
	/// ended.
	/// </summary>
	public void OnShapeSleep(ShapeController shape, bool perfect)
	{
        if (state == GamePlayState.waitNextState) return;

		NextColor();

        lastSpawnedShape = shape;
        float top_y = CalcTopY();
        // The new top must be set before OnPerfectLand, which checks IsGoalReached against it.
        towerOffsetY = top_y;
        if (!perfect)
        {
            GameData.GetInstance().ReportCharacterChallengeAction(CharacterChallengeAction.nonPerfectLand);
            StopPerfectLandingCounter();
        } else
        {
            GameData.GetInstance().ReportCharacterChallengeAction(CharacterChallengeAction.perfectLand);
            ReportChallengeAction(ChallengeAction.perfectLanding);
            OnPerfectLand(shape, IsGoalReached());
        }
        
        gameCamera.transform.DOKill();

        shapesCount++;

		// A rotation within 0.8 degrees of a right angle is tweened onto it: e.g. z = 359.5 has a
		// delta of 0.5 to 0, so the shape turns to 0.
		float[] right_angles = new float[] { 0, 90, 180, 270 };

		foreach (float right_angle in right_angles)
        {
            if (Mathf.Abs(Mathf.DeltaAngle(shape.transform.localRotation.eulerAngles.z, right_angle)) < 0.8f)
            {
				shape.transform.DORotate(new Vector3(0, 0, right_angle), 0.15f);
				break;
			}
        }

		// The camera only follows upward, keeping its y at least 150 above the top; while it
		// moves, lower static bodies that have left the view lose their colliders.
		if (gameCamera.transform.localPosition.y < towerOffsetY + 150)
		{
			gameCamera.transform.DOLocalMoveY(towerOffsetY + 150, 2.5f).OnUpdate(DisableHiddenStaticBodies);
		}

		ReportChallengeAction(ChallengeAction.shapeSleep);
		ReportChallengeAction(ChallengeAction.towerCreated);

		if (perfect && !IsGoalReached())
        {
            DNUtils.Haptic(iOSHapticFeedback.iOSFeedbackType.Success);
        }
        DoNextStep();

        // Score from height: a top 612.5 above the baseline gives floor(612.5 / 25) = 24; the
        // label counts from the old score to the new one over 0.4 s.
        float new_score_float = towerOffsetY - startTowerOffsetY;
        int prev_score = score;
        score = HeightToScore(new_score_float);
        AddGameObject(new TextAnimator(prev_score, score, scoreLabel, 0.4f));
        if (score > prev_score)
        {
            AnimateExtendedResultFlag();
        }

        if (score > GameData.GetInstance().GetBestScore())
        {
            ShowNewBestScoreAnimation();
        }
        GameData.GetInstance().ReportCharacterChallengeAction(CharacterChallengeAction.height, score);
        MoveResultFlag();
	}

	/// <summary>
	/// 25 height units per point, rounded down: 49.9 gives 1, and negative heights give negative
	/// scores.
	/// </summary>
	public static int HeightToScore(float height)
	{
		return Mathf.FloorToInt(height / 25f);
	}

	/// <summary>
	/// Inverse of HeightToScore for whole scores: 20 maps to 500.
	/// </summary>
	public static float ScoreToHeight(int score)
	{
		return score * 25f;
	}

	private float CalcTopY()
	{
		return CalcTopPoint().y;
	}

	/// <summary>
	/// Highest world-space collider vertex among allObjects; destroyed entries are skipped, objects
	/// without a PolygonCollider2D are ignored, and (0, -10000) comes back when none qualify.
	/// </summary>
	private Vector2 CalcTopPoint()
    {
        Vector2 result = new Vector2(0, -10000);
        foreach (GameObject obj in allObjects)
        {
			if (!obj)
			{
				Debug.Log("hmm???");
				continue;
			}
            PolygonCollider2D coll = obj.GetComponent<PolygonCollider2D>();
            if (coll)
            {
                foreach (Vector2 v in coll.points)
                {
                    Vector2 p = obj.transform.TransformPoint(v);
                    if (p.y > result.y)
                    {
                        result = p;
                    }
                }
            }
        }
        return result;
    }

	/// <summary>
	/// Lowest world-space collider vertex among allObjects, with (0, 10000) when none qualify; used
	/// to size the zoom-out in ShowLoseAnimation.
	/// </summary>
	private Vector2 CalcBottomPoint()
	{
		Vector2 result = new Vector2(0, 10000);
		foreach (GameObject obj in allObjects)
		{
			if (!obj)
			{
				Debug.Log("hmm???");
				continue;
			}
			PolygonCollider2D coll = obj.GetComponent<PolygonCollider2D>();
			if (coll)
			{
				foreach (Vector2 v in coll.points)
				{
					Vector2 p = obj.transform.TransformPoint(v);
					if (p.y < result.y)
					{
						result = p;
					}
				}
			}
		}
		return result;
	}

    /// <summary>
    /// Averages the x of the top vertex and of every vertex less than 10 below it and within 300
    /// across, so the balk lands over the flat part of the top; e.g. (40, 800), (-60, 795) and
    /// (140, 792) give 40. Exact copies of the top point are skipped.
    /// </summary>
    private float CalcXForBonusBalk()
    {
        Vector2 top = CalcTopPoint();
        foreach (GameObject obj in allObjects)
        {
            PolygonCollider2D coll = obj.GetComponent<PolygonCollider2D>();
            if (coll)
            {
                foreach (Vector2 v in coll.points)
                {
                    Vector2 p = obj.transform.TransformPoint(v);
                    if (p.y > top.y)
                    {
                        top = p;
                    }
                }
            }
        }
        List<Vector2> top_points = new List<Vector2>();
        top_points.Add(top);
        float max_dis = 300;
        float max_delta_y = 10;
        foreach (GameObject obj in allObjects)
        {
            PolygonCollider2D coll = obj.GetComponent<PolygonCollider2D>();
            if (coll)
            {
                foreach (Vector2 v in coll.points)
                {
                    Vector2 p = obj.transform.TransformPoint(v);
                    if (p == top) continue;
                    if (top.y - p.y < max_delta_y && Mathf.Abs(top.x - p.x) < max_dis)
                    {
                        top_points.Add(p);
                    }
                }
            }
        }
        float result = 0;
        foreach (Vector2 p in top_points)
        {
            result += p.x;
        }
        return result / top_points.Count;
    }

	/// <summary>
	/// Prevents BlinkCoins from stacking a second blink on one still running.
	/// </summary>
	private bool priceBlinking;

	/// <summary>
	/// Keeps the best-score plane to one appearance per round.
	/// </summary>
	private bool wasHighscore;

	/// <summary>
	/// Ends the round once; need_destroy_last_figure removes the last listed object entirely,
	/// otherwise it stays visible but loses its water physics and shape controller. Either way it
	/// leaves allObjects, so it no longer counts toward tower height.
	/// </summary>
	public void Lose(bool need_destroy_last_figure)
    {
        if (state != GamePlayState.waitNextState)
        {
            state = GamePlayState.waitNextState;

            if (need_destroy_last_figure)
            {
                if (allObjects.Count > 0)
                {
                    Destroy(allObjects[allObjects.Count - 1]);
                    allObjects.RemoveAt(allObjects.Count - 1);
                }

                DNSoundManager.GetInstance().PlaySound(Sounds.FALLING, 0.2f);
            }
            else
            {
                if (allObjects.Count > 0)
                {
                    Destroy(allObjects[allObjects.Count - 1].GetComponentInChildren<WaterPhysicsController>());
                    Destroy(allObjects[allObjects.Count - 1].GetComponentInChildren<ShapeController>());
                    allObjects.RemoveAt(allObjects.Count - 1);
                }
            }

            // A failure before any shape has settled just hands a new shape over, with no lose
            // screen.
            if (shapesCount == 0)
            {
                ResurrectAfterFirstMistake();
                return;
            }

			DNUtils.Haptic(iOSHapticFeedback.iOSFeedbackType.Failure);
			// If a continue is allowed, the continue screen gets Resurrect on accept and the
			// normal lose path as its fallback.
			if (CanResurrect())
			{
				(DNStateManager.GetInstance().PushState(States.CONTINUE_FOR_ADS_STATE) as ContinueForAdsState).SetCallBack(Resurrect, ShowLoseAnimationAndFailEffect);
			}
			else
			{
				ShowLoseAnimationAndFailEffect();
			}
		}
	}

	/// <summary>
	/// Challenges show the failure effect and leave after 2 s; normal rounds plant the score flag,
	/// which then starts the lose animation.
	/// </summary>
	private void ShowLoseAnimationAndFailEffect()
	{
		if (challenge != null)
		{
			ShowChallengeFailedEffect();
			WaitForLose(2f);
		}
		else
		{
			SpawnFlag();
		}
	}

	/// <summary>
	/// The finish report is wrapped so an exception is only logged and the state change below still
	/// happens.
	/// </summary>
	private void OnLoseTimerTick()
    {
		try
		{
			VoodooSauce.OnGameFinished(score);
		}
		catch (Exception e)
		{
			Debug.LogWarning(e);
		}
		GoNextGameState();

    }

    /// <summary>
    /// Challenge rounds return to the challenge list as a loss; normal rounds open the lose screen
    /// with the score and the coins gained since RunGame.
    /// </summary>
    private void GoNextGameState()
    {
        AdsManger.GetInstance().OnEndGameplay();
        if (challenge != null)
        {
            DNStateManager.GetInstance().PushState<BackToChallengesTransitionState>().SetData(false, challenge.GetNumber(), challenge.IsDaily(), false, challengeType);
        }
        else
        {
            (DNStateManager.GetInstance().PushState(States.LOSE_STATE) as LoseState).InitData(score, GameData.GetInstance().GetCoins() - startCoinsCount);
        }
    }

    private bool wasResurrection = false;
	/// <summary>
	/// A continue needs the challenge (if any) to allow one, at least 3 settled shapes, no earlier
	/// continue this round, and a rewarded video ready.
	/// </summary>
	private bool CanResurrect()
	{
		if (challenge != null && !challenge.CanResurrect())
		{
			return false;
		}
		if (shapesCount < 3) return false;
		if (wasResurrection) return false;
        if (!AdsManger.GetInstance().CanShowRewardedVideoAds())
        {
            return false;
        }
		return true;
	}

    /// <summary>
    /// Allows only one continue per round. state returns to waitInput before SpawnBonusBalk, which
    /// would otherwise return at once; outside challenges the balk's settling brings the next hand
    /// shape through OnShapeSleep, inside them the shape is handed over directly.
    /// </summary>
    private void Resurrect()
    {
        wasResurrection = true;
        nextFigureFrame.DOFade(1, 0.25f).SetEase(Ease.OutCubic);
        nextShapeSprite.DOFade(1, 0.25f).SetEase(Ease.OutCubic);
        if (challenge != null)
        {
            challenge.Unfail();
            challenge.Resurrect();
        }
        state = GamePlayState.waitInput;
        if (challenge == null)
        {
            SpawnBonusBalk();
        }
        else
        {
            MoveShapeFromNextToHand();
        }
    }

	/// <summary>
	/// Restores the preview and hands the next shape over without the continue screen; shapesCount
	/// is reset so the retry is again treated as the first drop.
	/// </summary>
	private void ResurrectAfterFirstMistake()
	{
		nextFigureFrame.DOFade(1, 0.25f).SetEase(Ease.OutCubic);
		nextShapeSprite.DOFade(1, 0.25f).SetEase(Ease.OutCubic);

		MoveShapeFromNextToHand();
		shapesCount = 0;
		state = GamePlayState.waitInput;
	}

	private float loseAnimationTime;

    /// <summary>
    /// Fades the UI, then pans or zooms the camera to show the whole tower before the lose timer;
    /// the pan takes cameraY / 1500 seconds, with values between 0.25 and 0.5 raised to 0.5 (camera
    /// y 600 gives 0.4, so 0.5).
    /// </summary>
    private void ShowLoseAnimation()
    {
        bestScoreCrown.DOFade(0, 0.25f).SetEase(Ease.OutCubic);
		goalLine.DOFade(0, 0.25f).SetEase(Ease.OutCubic);
        scoreLabel.DOFade(0, 0.25f).SetEase(Ease.OutCubic);
        resultFlag.DOFade(0, 0.25f).SetEase(Ease.OutCubic);
        nextFigureFrame.DOFade(0, 0.25f).SetEase(Ease.OutCubic);
        nextShapeSprite.DOFade(0, 0.25f).SetEase(Ease.OutCubic);
		SpriteRenderer pause_button_renderer = buttonPause.GetComponent<SpriteRenderer>();
		pause_button_renderer.DOFade(0, 0.25f).SetEase(Ease.OutCubic);

		buttonBoosters.RunHideWithAlphaAnim();

		loseAnimationTime = gameCamera.transform.localPosition.y / 1500f;
        if (loseAnimationTime > 0.25f && loseAnimationTime < 0.5f)
        {
            loseAnimationTime = 0.5f;
        }

        // Tower span plus 300 of margin; a zoom is needed only when that exceeds the screen
        // height.
        float h = CalcTopY() - CalcBottomPoint().y + 300;

        float gameCameraY = 0;
        if (h > Constants.SCREEN_HEIGHT)
        {
            // The view is scaled by f = span / SCREEN_HEIGHT * 1.07, and the camera is moved to
            // (SCREEN_HEIGHT / 2 + n / f) * f = SCREEN_HEIGHT * f / 2 + n, which puts the lower
            // edge of the scaled view at the tower bottom n. When n / f is at or below
            // -SCREEN_HEIGHT / 2, the camera goes to 0 instead.
            float f = h / Constants.SCREEN_HEIGHT * 1.07f;
            float n = CalcBottomPoint().y;
            if (n / f > -Constants.SCREEN_HEIGHT / 2)
            {
                gameCameraY = (Constants.SCREEN_HEIGHT / 2 + n / f) * f;
            }

            gameCamera.DOOrthoSize(gameCamera.orthographicSize * f, loseAnimationTime).SetDelay(0.6f);
            // Hides the shark, and the water and clouds are told the same scale factor so they
            // match the zoomed view.
            OnChangeCameraScale();
            if (water != null)
            {
                water.SetCameraScale(f);
            }
            if (clouds != null)
            {
                clouds.SetCameraScale(f);
            }
            gameCamera.transform.DOLocalMoveY(gameCameraY, loseAnimationTime).SetDelay(0.6f).OnComplete(() => WaitForLose(0.5f));
        }
        else if (gameCamera.transform.localPosition.y > 350)
        {
            gameCamera.transform.DOLocalMoveY(0, loseAnimationTime).SetDelay(0.6f).OnComplete(() => WaitForLose(0.5f));
        }
        else
        {
            WaitForLose(0.1f);
        }
    }

	/// <summary>
	/// Schedules OnLoseTimerTick after tm seconds through the state's timer objects.
	/// </summary>
	private void WaitForLose(float tm)
	{
		AddGameObject(new DNTimer(OnLoseTimerTick, tm));
	}

	/// <summary>
	/// Runs two rounds of effects at the contact point: in burn mode each round throws 3 sparks (6
	/// in all), otherwise each throws one particle in a lighter tint of the shape colour.
	/// </summary>
	public void OnCollisionAt(Vector2 point, Color color)
    {
        int effects_count = 2;
        for (int i = 0; i < effects_count; i++)
        {
            if (burnMode)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Sparks live 0.25 to 0.5 s and fade over their last 0.25 s, so the fade delay
                    // never goes negative; the angle spans 0 to pi, so they fly into the upper
                    // half, 100 to 350 units out, turned to face their heading.
                    float sec = UnityEngine.Random.Range(0.25f, 0.5f);
                    GameObject spark = CreateResource("spark");
                    spark.transform.position = point;
                    spark.transform.localPosition = new Vector3(spark.transform.localPosition.x, spark.transform.localPosition.y, 0.1f);
                    spark.GetComponent<SpriteRenderer>().color = burnColors[UnityEngine.Random.Range(0, burnColors.Length)];

                    float speed = UnityEngine.Random.Range(100f, 350f);
                    float angle = UnityEngine.Random.Range(-Mathf.PI / 2, Mathf.PI / 2) + Mathf.PI / 2;
                    Vector3 baseVector = point + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * speed;
                    baseVector.z = spark.transform.position.z;
                    spark.transform.DOMove(baseVector, sec);
                    spark.transform.localRotation = Quaternion.Euler(0, 0, DNUtils.RadToGrad(angle));
                    spark.GetComponent<SpriteRenderer>().DOFade(0, 0.25f).SetDelay(sec - 0.25f).SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        Destroy(spark);
                    }
                        );
                }
            }
            else
            {

                GameObject particle = Instantiate(DNUtils.AnyOf(particles), layer);
                particle.GetComponent<SpriteRenderer>().color = color + new Color(0.15f, 0.15f, 0.15f);
                particle.GetComponent<OutOfBoundsDestructor>().SetCamera(gameCamera);
                particle.transform.position = point;
                Rigidbody2D r = particle.GetComponent<Rigidbody2D>();
                // Particles launch up to 300 sideways and 170 to 850 up, doubled vertically under
                // permanent high gravity so they still rise against the stronger pull.
                r.velocity = new Vector3(
                    UnityEngine.Random.Range(-300f, 300f),
                    UnityEngine.Random.Range(100f, 500f) * 1.7f * (Constants.PERMANENT_HIGH_GRAVITY ? 2f : 1f)
                );
                r.angularVelocity = UnityEngine.Random.Range(-500f, 500f);
            }
        }
    }

    /// <summary>
    /// A 3-unit tolerance: with goalHeight 500, a tower 497.5 above the baseline counts as reaching
    /// the goal.
    /// </summary>
    private bool IsGoalReached()
    {
        return towerOffsetY - startTowerOffsetY > goalHeight - 3;
    }

    /// <summary>
    /// Moves on after a shape settles: nothing after the round or a finished challenge, the goal
    /// sequence when the goal is reached, otherwise the next shape in hand.
    /// </summary>
    public void DoNextStep()
    {
        if (state == GamePlayState.waitNextState) return;
        if (challenge != null)
        {
            if (challenge.IsFailed() || challenge.IsCompleted()) return;
        }
        if (IsGoalReached())
        {
            OnReachGoalHeight();
        }
        else
        {
            MoveShapeFromNextToHand();
        }
    }

    /// <summary>
    /// Celebrates a reached goal, raises the goal, schedules a bonus balk and pays coins. The goal
    /// step uses the counter before it is incremented: 600 + min(counter * 80, 200) gives 600, 680,
    /// 760, then 800 for every later goal, so the first goals sit at 500, 1100 and 1780.
    /// </summary>
    private void OnReachGoalHeight()
    {
        if (GameData.GetInstance().IsVibrationEnabled())
        {
            if (DNStateManager.GetInstance().hapticFeedback.IsSupported())
            {
                DNUtils.Haptic(iOSHapticFeedback.iOSFeedbackType.Success);
            }
            else
            {
                Handheld.Vibrate();
            }
        }

		lastSpawnedShape.BlinkGoalReached();
        PlayWinSound();

        goalHeight += 600 + Mathf.Min((goalsReachedCounter) * 80f, 200);
        BlinkGoalLine();


        if (challenge == null)
        {
            // Only normal rounds move the goal line; challenge rounds leave it where it is.
            goalLine.transform.DOLocalMoveY(startTowerOffsetY + goalHeight, 0.5f).SetDelay(0.6f);
        }
        NextColor();

		// The balk appears 0.3 s later, after goalsReachedCounter has been incremented below.
		AddGameObject(new DNTimer(() =>
		{
			SpawnBonusBalk();
		}, 0.3f));
        goalsReachedCounter++;
        bool was_challenge_completed = false;
        if (challenge != null)
        {
            // Read before the goal is reported, so a challenge already completed in an earlier
            // session pays no coins again.
            was_challenge_completed = isDailyChallenge ? GameData.GetInstance().IsDaylyChallengeCompleted(challenge.GetNumber())
                : GameData.GetInstance().IsChallengeCompleted(challenge.GetNumber(), challengeType);
        }
        ReportChallengeAction(ChallengeAction.goalReached);
        if (challenge == null)
        {
            AddCoinsForReachGoal();
            ShowPappersEffect();
        }
        else if (challenge.IsCompleted())
		{
            if (!was_challenge_completed)
            {
                AddCoinsForReachGoal();
            }
            ShowSuperPappersEffect();
        }
    }

    /// <summary>
    /// Normal rounds pay COINS_PER_GOAL for the first goal and COINS_PER_GOAL_STEP more for each
    /// later one, since the counter is already incremented; challenges pay COINS_PER_CHALLENGE.
    /// </summary>
    private void AddCoinsForReachGoal()
    {
        int coins = challenge == null ? Constants.COINS_PER_GOAL + Constants.COINS_PER_GOAL_STEP * (goalsReachedCounter - 1) : Constants.COINS_PER_CHALLENGE;

        AddCoins(coins);
    }

    /// <summary>
    /// Pays one coin for a burning perfect landing; the popup starts 200 above the shape, is
    /// clamped to x between -350 and 350 and placed relative to the camera, and the stored total is
    /// updated at once while the counter text animates over 0.1 s.
    /// </summary>
    public void AddCoinsForPerfectChain(ShapeController shape)
    {
        int coins = 1;

        float time = 0.1f;
        if (Constants.AB_EXPLAIN_MONEY_FOR_PERFECTS)
        {
            Vector2 pos = shape.transform.localPosition + new Vector3(0, 200);
            float x = pos.x;
            x = Mathf.Clamp(pos.x, -350, 350);

            shape.HighlightToYellow();
            AddGameObject(new DNTimer(() =>
            {
                ShowCoinsEffectExplainPerfects(new Vector3(x, pos.y - gameCamera.transform.localPosition.y + 50, -0.5f), coins);
            }, time));

        } else
        {
            Vector2 pos = shape.transform.localPosition + new Vector3(0, 200);
            float x = pos.x;
            x = Mathf.Clamp(pos.x, -350, 350);
            AddGameObject(new DNTimer(() =>
            {
                ShowCoinsEffect(new Vector3(x, pos.y - gameCamera.transform.localPosition.y + 50, -0.5f), coins);
            }, time));
        }

        AddGameObject(new TextAnimator(GameData.GetInstance().GetCoins(), GameData.GetInstance().GetCoins() + coins, coinsText, time));
        GameData.GetInstance().AddCoins(coins);
    }

    /// <summary>
    /// Pops the coin amount near the tower top, after 0.35 s in normal rounds and at once in
    /// challenges, and adds the coins to the stored total immediately.
    /// </summary>
    private void AddCoins(int coins)
    {
        float delay = 0;
        if (challenge != null)
        {
            delay = 0;
        }
        else
        {
            delay = 0.35f;
        }

        Vector2 pos = CalcTopPoint();
        float x = pos.x;
        x = Mathf.Clamp(pos.x, -350, 350);
        AddGameObject(new DNTimer(() =>
        {
            ShowCoinsEffect(new Vector3(x, pos.y - gameCamera.transform.localPosition.y + 50, -0.5f), coins);
        }, delay));
        AddGameObject(new TextAnimator(GameData.GetInstance().GetCoins(), GameData.GetInstance().GetCoins() + coins, coinsText, delay));
        GameData.GetInstance().AddCoins(coins);
    }

    private void ShowCoinsEffect(Vector3 pos, int coins)
    {
		CoinsEffect effect = CreateResource("coins_effect", layer).GetComponent<CoinsEffect>();
		effect.SetText(coins);
        effect.transform.localPosition = pos;
        effect.transform.DOLocalMoveY(effect.transform.localPosition.y + 130, 1);
    }

	/// <summary>
	/// This variant flies the popup toward the coin counter at (395, SCREEN_HEIGHT / 2 - 55) and
	/// shrinks it as it goes.
	/// </summary>
	private void ShowCoinsEffectExplainPerfects(Vector3 pos, int coins)
	{
		CoinsEffect effect = CreateResource("coins_effect", layer).GetComponent<CoinsEffect>();
		effect.SetText(coins);
		effect.transform.localPosition = pos;
		effect.transform.DOLocalMove(new Vector3(395, Constants.SCREEN_HEIGHT / 2 - 55), 1);
		effect.transform.DOScale(0.9f, 0.7f).SetDelay(0.3f);
	}

    /// <summary>
    /// Two green flashes over 0.6 s, returning each time to the colour captured before the first
    /// tween.
    /// </summary>
    private void BlinkGoalLine()
    {
        Color c = goalLine.color;
        goalLine.DOColor(Color.green, 0.15f).SetEase(Ease.OutCubic);
        goalLine.DOColor(c, 0.15f).SetDelay(0.15f).SetEase(Ease.OutCubic);
        goalLine.DOColor(Color.green, 0.15f).SetDelay(0.30f).SetEase(Ease.OutCubic);
        goalLine.DOColor(c, 0.15f).SetDelay(0.45f).SetEase(Ease.OutCubic);
    }

    /// <summary>
    /// 30 confetti pieces placed relative to the camera so they appear on screen; each falls 120 to
    /// 360 units while spinning, fades in over 0.4 s, fades out over its last 0.4 s and is then
    /// destroyed. Lifetimes start at 0.8 s, so the fade-out delay is never negative.
    /// </summary>
    private void ShowPappersEffect()
    {

        int paper_count = 30;
        for (int i = 0; i < paper_count; i++)
        {
            float time = UnityEngine.Random.Range(0.8f, 1.1f);
            SpriteRenderer paper = CreateResource("win_paper", layer).GetComponent<SpriteRenderer>();
            paper.color = pappersColors[UnityEngine.Random.Range(0, pappersColors.Length)];
            paper.transform.localScale = Vector3.one * UnityEngine.Random.Range(0.5f, 0.8f);
            paper.transform.localPosition = new Vector3(UnityEngine.Random.Range(-500f, 500f), UnityEngine.Random.Range(100f, 500f), -0.6f)
                + gameCamera.transform.localPosition;
            paper.transform.DOLocalMoveY(paper.transform.localPosition.y - UnityEngine.Random.Range(200f, 600f) * 0.6f, time).SetEase(Ease.Linear);
            paper.transform.DORotate(new Vector3(0, 0, UnityEngine.Random.Range(-700f, 700f)), time, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
            paper.color = new Color(paper.color.r, paper.color.g, paper.color.b, 0);
            paper.DOFade(1, 0.4f).SetEase(Ease.Linear);
            paper.DOFade(0, 0.4f).SetDelay(time - 0.4f).SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                Destroy(paper.gameObject);
            }
            );
        }
    }

    /// <summary>
    /// Larger confetti burst: 60 pieces living 1.7 to 3.5 s, falling 200 to 600 units and spinning
    /// further.
    /// </summary>
    private void ShowSuperPappersEffect()
    {

		Color[] pappersColors = new Color[]{
            DNUtils.ToUnityColor(0xfae449), DNUtils.ToUnityColor(0xf75f6f), DNUtils.ToUnityColor(0x00b7f7), DNUtils.ToUnityColor(0x0ae572), DNUtils.ToUnityColor(0xaf9bf5)
        };

        int paper_count = 60;
        for (int i = 0; i < paper_count; i++)
        {
            float time = UnityEngine.Random.Range(1.7f, 3.5f);
            SpriteRenderer paper = CreateResource("win_paper", layer).GetComponent<SpriteRenderer>();
			paper.color = pappersColors[UnityEngine.Random.Range(0, pappersColors.Length)];
			paper.transform.localScale = Vector3.one * UnityEngine.Random.Range(0.5f, 0.8f);
            paper.transform.localPosition = new Vector3(UnityEngine.Random.Range(-500f, 500f), UnityEngine.Random.Range(0f, 800f), -0.6f)
                + gameCamera.transform.localPosition;
            paper.transform.DOLocalMoveY(paper.transform.localPosition.y - UnityEngine.Random.Range(200f, 600f), time).SetEase(Ease.Linear);
            paper.transform.DORotate(new Vector3(0, 0, UnityEngine.Random.Range(-1000f, 1000f)), time, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);
            paper.color = new Color(paper.color.r, paper.color.g, paper.color.b, 0);
            paper.DOFade(1, 0.4f).SetEase(Ease.Linear);
            paper.DOFade(0, 0.4f).SetDelay(time - 0.4f).SetEase(Ease.Linear)
            .OnComplete(() =>
            {
                Destroy(paper.gameObject);
            }
            );
        }
    }

	/// <summary>
	/// Advances the palette index and wraps it with a modulo, so it can keep counting for the whole
	/// round.
	/// </summary>
	public void NextColor()
	{
		colorIterator++;
		Color[] schemes = GetCurrentColorSchemes();
		colorScheme = schemes[colorIterator % schemes.Length];
	}

	/// <summary>
	/// The chime steps up one note per perfect landing, capped at HIGHLIGHT_BASE + 8, and is
	/// skipped on a goal landing, on bonus shapes and after the win chord. Bonus shapes also leave
	/// the perfect chain unchanged.
	/// </summary>
	public void OnPerfectLand(ShapeController shape, bool goal_reached)
    {
		if (!forbidPerfectSound && !goal_reached && !shape.IsBonus())
        {
            DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + soundCounter, 0.8f);
            soundCounter++;
            if (soundCounter > 8)
            {
                soundCounter = 8;
            }
        }
        if (!shape.IsBonus())
        {
            perfectCounter++;
            if (!goal_reached)
            {
                shape.ShowPerfectBlinking();
            }
            if (!goal_reached)
            {
                if (burnMode)
                {
                    AddCoinsForPerfectChain(shape);
                }
                else
                {
                    ShowPerfectEffect(shape);
                }
            }
			shape.ShowPerfectWave();

			// Every perfect from PERFECTS_IN_A_ROW_FOR_BURNING on keeps burn mode on;
			// EnterBurnMode ignores repeats.
			if (perfectCounter >= Constants.PERFECTS_IN_A_ROW_FOR_BURNING)
            {
                EnterBurnMode();
            }
        }
    }

    private void EnterBurnMode()
    {
        if (!burnMode)
        {
            burnMode = true;

        }
    }

    /// <summary>
    /// Shows the perfect message 200 above the shape's highest collider vertex and lets it rise 250
    /// more over 1.4 s. The x is clamped so the label stays within ±500 with 55% of its width as
    /// margin: a 400-wide label keeps x between -280 and 280.
    /// </summary>
    private void ShowPerfectEffect(ShapeController shape)
    {
        PolygonCollider2D coll = shape.GetComponent<PolygonCollider2D>();
        float max_y = -10000;
        if (coll)
        {
            foreach (Vector2 v in coll.points)
            {
                Vector2 p = shape.transform.TransformPoint(v);
                if (p.y > max_y)
                {
                    max_y = p.y;
                }
            }
        }

        GameObject perfect = CreateResource("perfect_effect", layer);

        string message = Strings.PERFECT_1;
        switch (perfectCounter)
        {
            case 0:
            case 1:
                message = Strings.PERFECT_1;
                break;
            case 2:
                message = Strings.PERFECT_2;
                break;
            case 3:
                message = Strings.PERFECT_3;
                break;
            default:
                message = Strings.PERFECT_4;
                break;
        }

        PerfectEffect perfect_effect = perfect.GetComponent<PerfectEffect>();
        perfect_effect.SetColor(shape.GetColor());
        perfect_effect.label.text = DNStringManager.GetInstance().GetString(message);
        perfect_effect.SetPower(perfectCounter);
        float perfect_width = CalculateLengthOfMessage(perfect.GetComponent<PerfectEffect>().label);
        float x = Mathf.Clamp(shape.transform.localPosition.x, -500f + perfect_width * 0.55f, 500f - perfect_width * 0.55f);
        perfect.transform.localPosition = new Vector3(x, max_y + 200, -0.3f);
        perfect.transform.DOLocalMoveY(max_y + 450, 1.4f)
        .OnComplete(() =>
        {
            Destroy(perfect);
        }
        );
    }

    /// <summary>
    /// Sums the font's character advances and rescales from the font's native size to the label
    /// size; characters missing from the font add whatever advance GetCharacterInfo leaves in
    /// characterInfo.
    /// </summary>
    private float CalculateLengthOfMessage(Text text)
    {
        float totalLength = 0;

        CharacterInfo characterInfo;
        characterInfo = new CharacterInfo();

        char[] arr = text.text.ToCharArray();

        foreach (char c in arr)
        {
            text.font.GetCharacterInfo(c, out characterInfo);
            totalLength += characterInfo.advance;
        }

        return totalLength * text.fontSize / text.font.fontSize;
    }

    /// <summary>
    /// A non-perfect landing ends the chain: the chime drops back to the first note and burn mode
    /// ends.
    /// </summary>
    public void StopPerfectLandingCounter()
    {
        soundCounter = 1;
        perfectCounter = 0;
        burnMode = false;
    }

    /// <summary>
    /// InitAim must run first so the aim is sized to the grabbed shape; it then fades in from clear
    /// to 0.25 alpha in the shape's aim colour.
    /// </summary>
    private void ShowAimWithColor()
    {
        InitAim();
        aim.DOKill();
        var c = currentShape.GetComponent<ShapeController>().GetAimColor();
        aim.color = new Color(c.r, c.g, c.b, 0);
        if (GameData.GetInstance().IsNightMode())
        {
            aim.DOFade(0.25f, 0.5f);
        }
        else
        {
            aim.DOFade(0.25f, 0.5f);
        }
    }

    /// <summary>
    /// The aim x is the held shape's x plus the middle of its sprite extents, and the aim y is
    /// offset by the shape's own aimOffsetY.
    /// </summary>
    private void SetAimPosition()
    {
        if (currentShape)
        {
            aim.transform.localPosition = new Vector3(currentShape.transform.localPosition.x + (rightEdge + leftEdge) / 2, currentShape.transform.localPosition.y + currentShape.GetComponent<ShapeController>().aimOffsetY, Constants.AIM_Z);
        }
    }

    /// <summary>
    /// Creates and hides the next shape. With animation, the preview waits nextShapeAnimationTime
    /// so the old preview's fade-out finishes first; without it, the preview updates at once.
    /// </summary>
    public void InitNextShape(bool with_animation)
    {
        this.nextShape = SpawnNewShape();
        nextShape.gameObject.SetActive(false);

        if (with_animation)
        {
            this.AddGameObject(new DNTimer(() =>
            {
                ShowNextShapeAnim(with_animation);
            }, nextShapeAnimationTime));
        }
        else
        {
            ShowNextShapeAnim(true);
        }
    }

    /// <summary>
    /// Fits the preview into 75% of the frame using the sprite's bounds at scale 1, keeping any
    /// mirroring of the real shape. E.g. a 200 by 200 frame and a 400 by 100 sprite give min(0.5,
    /// 2) * 0.75 = 0.375.
    /// </summary>
    private void ShowNextShapeAnim(bool with_animation)
    {
        SpriteRenderer renderer = nextShape.GetComponent<ShapeController>().shapePic;
        nextShapeSprite.sprite = renderer.sprite;
        nextShapeSprite.transform.localRotation = renderer.transform.localRotation;

        Vector3 prev_scale = nextShapeSprite.transform.localScale;
        nextShapeSprite.transform.localScale = Vector3.one;

        Bounds bounds = nextShapeSprite.bounds;
        nextShapeSprite.transform.localScale = prev_scale;

        float scale_x = nextFigureFrame.bounds.size.x / bounds.size.x;
        float scale_y = nextFigureFrame.bounds.size.y / bounds.size.y;

        float x_pol = DNUtils.Sign(renderer.transform.lossyScale.x);
        float y_pol = DNUtils.Sign(renderer.transform.lossyScale.y);
        float width_to_frame_width_ratio = 0.75f;

        float scale_ratio = Mathf.Min(scale_x, scale_y) * width_to_frame_width_ratio;

        // Night mode and special shapes show the preview in white; day shapes get a fixed tint. It
        // then grows from half size as it fades in.
        if (with_animation)
        {
            nextShapeSprite.DOKill();
            if (GameData.GetInstance().IsNightMode())
            {
                nextShapeSprite.color = new Color(1, 1, 1, 0);
            }
            else
            {
                if (nextShape.GetComponent<ShapeController>().special)
                {
                    nextShapeSprite.color = new Color(1, 1, 1, 0);
                }
                else
                {
                    nextShapeSprite.color = DNUtils.ToUnityColor(0xc7d2d7, 0);
                }
            }
            nextShapeSprite.DOFade(1, nextShapeAnimationTime).SetEase(Ease.OutCubic);
            nextShapeSprite.transform.DOKill();
            nextShapeSprite.transform.localScale = new Vector3(scale_ratio * x_pol * 0.5f, scale_ratio * y_pol * 0.5f, 1f);
            nextShapeSprite.transform.DOScale(new Vector3(scale_ratio * x_pol, scale_ratio * y_pol, 1f), nextShapeAnimationTime);
        }
    }

    private void OnPauseTouch()
    {
        DNSoundManager.GetInstance().PlaySound(Sounds.CLICK, 1f);
        DNStateManager.GetInstance().PushState(States.PAUSE_STATE);
    }

    private void OnBoostersTouch()
    {
        DNStateManager.GetInstance().PushState(States.BOOSTERS_STATE);
    }

    private ChallengeBase challenge;

    private bool isDailyChallenge = false;

    /// <summary>
    /// Loads the daily, normal or special challenge by number, records it in the game data and
    /// analytics, and hands this state to challenge.OnRun.
    /// </summary>
    public void RunChallenge(int challenge_number, bool daily, ChallengeType challenge_type)
    {
        this.challengeType = challenge_type;

        if (daily) {
            challenge = GameData.GetInstance().GetDaylyChallenge(challenge_number);
        } else {
            switch (challenge_type)
            {
                case ChallengeType.normal:
                    challenge = new Challenges().all[challenge_number];
                    break;

                case ChallengeType.special:
                    challenge = new Challenges().special[challenge_number];
                    break;
            }
        }

        isDailyChallenge = daily;

        GameData.GetInstance().OnPlayChallenge();
        challenge.SetNumber(challenge_number, daily);

        StatisticsManager.GetInstance().Report("run challenge", challenge_number);
		GameAnalyticsSDK.Events.GA_Progression.NewEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "game_in_challenge_mode", challenge_number.ToString());

		challenge.OnRun(this);
    }

    private void UpdateChallengeStatus()
    {
    }

    /// <summary>
    /// Forwards actions only while a challenge is live; a completed or failed result is handled
    /// here first, and the challenge object is marked afterwards.
    /// </summary>
    public void ReportChallengeAction(ChallengeAction action, int data = 0)
    {
        if (challenge != null && !challenge.IsCompleted() && !challenge.IsFailed())
        {

            ChallengeResult result = challenge.ReportAction(action, data);
            if (result == ChallengeResult.completed)
            {
                CompleteChallenge();
                challenge.Complete();
            }
            else if (result == ChallengeResult.failed)
            {
                FailChallenge();
                challenge.Fail();
            }
            UpdateChallengeStatus();
        }
    }

    /// <summary>
    /// Stops play at once, records the completion (which also reports whether every challenge is
    /// now done), shows the effect after 0.7 s and returns to the challenge list after 3 s.
    /// </summary>
    private void CompleteChallenge()
    {
        state = GamePlayState.waitNextState;
        bool all_completed = GameData.GetInstance().CompleteChallenge(challenge.GetNumber(), isDailyChallenge, challengeType);
        StatisticsManager.GetInstance().Report("complete challenge", challenge.GetNumber());
        GameAnalyticsSDK.Events.GA_Progression.NewEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "game_in_challenge_mode", challenge.GetNumber().ToString());
        AddGameObject(new DNTimer(ShowChallengeCompletedEffect, 0.7f));
        AddGameObject(new DNTimer(() =>
        {
            OnCompleteChallengeDelayEnded(true, all_completed);
        }, 3f));
    }

    /// <summary>
    /// Shows the failure effect and returns to the challenge list after 3 s as a loss; state is
    /// left unchanged here.
    /// </summary>
    private void FailChallenge()
    {
        if (challenge != null)
        {
			StatisticsManager.GetInstance().Report("fail challenge", challenge.GetNumber());
			GameAnalyticsSDK.Events.GA_Progression.NewEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "game_in_challenge_mode", challenge.GetNumber().ToString());
        }
        ShowChallengeFailedEffect();
        AddGameObject(new DNTimer(() => {
            OnCompleteChallengeDelayEnded(false, false);
        }, 3f));
    }

    private void OnCompleteChallengeDelayEnded(bool win, bool all_completed)
    {
        DNStateManager.GetInstance().PushState<BackToChallengesTransitionState>().SetData(win, challenge.GetNumber(), challenge.IsDaily(), all_completed, challengeType);
    }

    private ChallengeType challengeType;
    private int startCoinsCount;

    /// <summary>
    /// The goal line is placed relative to startTowerOffsetY, so this is only correct once Init has
    /// measured the baseline.
    /// </summary>
    public void SetGoalHeight(float height)
    {
        goalHeight = height;
		goalLine.transform.localPosition = new Vector3(goalLine.transform.localPosition.x, startTowerOffsetY + goalHeight, Constants.GOAL_LINE_Z);
    }

    /// <summary>
    /// Each of these mode setters only sets a flag; shape modes affect only shapes instantiated
    /// after the call, and the gravity modes are read once in BeforeFirstUpdate.
    /// </summary>
    public void SetRebound()
    {
        reboundMode = true;
    }

    private bool reboundMode;

    public void SetSuperRebound()
    {
        superReboundMode = true;
    }

    private bool superReboundMode;

    public void SetSlick()
    {
        slickMode = true;
    }

    private bool slickMode;

    public void SetLowGravity()
    {
        lowGravityMode = true;
    }

    private bool lowGravityMode;

    public void SetSmallShapesMode()
    {
        smallShapesMode = true;
    }

    private bool smallShapesMode;

	public void SetBigShapesMode()
	{
		bigShapesMode = true;
	}

	private bool bigShapesMode;

	public void SetRandomRotationMode()
	{
		randomRotationMode = true;
	}

	private bool randomRotationMode;

	/// <summary>
	/// Besides the flag, which BeforeFirstUpdate turns into sideways gravity, 20 wind particles are
	/// created right away.
	/// </summary>
	public void SetWindMode()
	{
		windMode = true;
		for (int i = 0; i < 20; i++)
		{
			CreateResource("wind_particle", layer);
		}
	}

	private bool windMode;

    public void SetHighGravity()
    {
        highGravityMode = true;
    }

	private bool highGravityMode;

    private bool cancelMoving;

    /// <summary>
    /// Tweens resultFlagY to the current tower top over 0.4 s; UpdateResultFlagPosition turns it
    /// into an on-screen position every tick.
    /// </summary>
    private void MoveResultFlag()
    {
        DOTween.To(
            () => resultFlagY,
            x => resultFlagY = x,
            CalcTopY(), 0.4f).SetEase(Ease.OutCubic);
    }

    /// <summary>
    /// Kills any earlier pulse so a quick run of score increases restarts it instead of stacking
    /// fades.
    /// </summary>
    private void AnimateExtendedResultFlag()
    {
        resultFlagExtended.DOKill();
        resultFlagExtended.DOFade(0.6f, 0.3f).SetEase(Ease.OutCubic);
        resultFlagExtended.DOFade(0f, 0.8f).SetDelay(0.3f).SetEase(Ease.OutCubic);
    }

    /// <summary>
    /// Puts the dragged shape back in hand: it slides to x = 0 over 0.25 s, and cancelMoving stays
    /// true until the slide ends so a new grab can stop it.
    /// </summary>
    private void CancelDrag()
    {
        cancelMoving = true;
        spawnedShape = currentShape;
        currentShape.transform.DOLocalMoveX(0, 0.25f).OnComplete(() => { cancelMoving = false; });
        currentShape = null;
        aim.DOFade(0, 0.25f).SetEase(Ease.OutCubic);
        aim.transform.DOLocalMoveX(0, 0.25f);
    }

    /// <summary>
    /// Starts the swinging of the held shape in UpdateLogic, with rock_value as the peak angle in
    /// degrees.
    /// </summary>
    public void Rock(float rock_value)
    {
        rock = true;
        rockValue = rock_value;
    }

	private bool rotatingFigures;

	public void SetRotatingFigures()
	{
		rotatingFigures = true;
	}

	private bool rock;
    private float rockValue;

	private bool noTimeToAim;

	public void NoTimeToAim()
	{
		noTimeToAim = true;
	}

	private float aimTime;

	// challenge effects

	private void ShowChallengeCompletedEffect()
    {
        // Shown under this state's own transform at its origin, not under the scrolling layer.
        GameObject effect = CreateResource("win_challenge_effect", transform);
        effect.transform.localPosition = new Vector3(0, 0, 0);
    }

    private void ShowChallengeFailedEffect()
    {
        PlayFailChallengeSound();
        GameObject effect = CreateResource("fail_challenge_effect", transform);
        effect.transform.localPosition = new Vector3(0, 0, 0);
    }

    // scroll camera

    public void ScrollGameCameraUp()
    {
        // Kills any camera tween first so the scroll does not fight the tower-follow move.
        gameCamera.transform.DOKill();
        gameCamera.transform.DOLocalMoveY(500, 0.4f);
    }

    public void ScrollGameCameraDown()
    {
        // Jumps to y = 500 and then scrolls down to 0 over 0.4 s.
        gameCamera.transform.DOKill();
        gameCamera.transform.localPosition = new Vector3(gameCamera.transform.localPosition.x, 500, gameCamera.transform.localPosition.z);
        gameCamera.transform.DOLocalMoveY(0, 0.4f);
    }

    // water
    private WaterController water;

    /// <summary>
    /// The water is kept so the lose zoom can pass its scale on to it.
    /// </summary>
    public void CreateWater()
    {
        water = CreateResource("water", layer).GetComponent<WaterController>();
        water.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// Splashes where the body fell: its position is built by adding local positions up to layer, 7
    /// splash sprites scatter within ±50, each sized by the body's speed, and the round is lost
    /// with the shape left in place.
    /// </summary>
    public void CreateWaterSplash(GameObject go)
    {
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body)
        {
            Vector3 velocity = body.velocity;
            Vector3 position = go.transform.localPosition;
            Transform parent = go.transform.parent;
            while (parent != null && parent != layer.transform)
            {
                position += parent.transform.localPosition;
                parent = parent.parent;
            }
            DNSoundManager.GetInstance().PlaySound(Sounds.WATER_SPLASH, 0.4f);
            for (int i = 0; i < 7; i++)
            {
                GameObject splash = CreateResource("water_splash", layer);
                splash.transform.localPosition = new Vector3(position.x + UnityEngine.Random.Range(-50f, 50f), position.y, Constants.WATER_SPLASH_Z);
                splash.GetComponent<SplashController>().SetVelocity(velocity.magnitude);
            }
        }
        Lose(false);
    }
    /// <summary>
    /// The target y is read before the water is dropped 500, so it rises back to where it was after
    /// a 0.7 s delay.
    /// </summary>
    public void ShowWaterUpgrade()
    {
        water.transform.DOLocalMoveY(water.transform.localPosition.y, 1.5f).SetDelay(0.7f);
        water.transform.localPosition += new Vector3(0, -500);
        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2));
    }

    /// <summary>
    /// Common end of every upgrade showcase: confetti and the completion effect, then the
    /// tap-to-continue state 2 s later.
    /// </summary>
    private void OnShowNewUpgradeCompleted()
    {
        ShowSuperPappersEffect();
        GameObject effect = CreateResource("upgrade_completed_effect", transform);
        effect.transform.localPosition = new Vector3(0, 0, 0);

        AddGameObject(new DNTimer(ShowTapTocontinueState, 2f));
    }

    private void ShowTapTocontinueState()
    {
        DNStateManager.GetInstance().PushState(States.TAP_TO_CONTINUE_STATE);
        // The app rater is offered only after exactly 2, 4, 6, 10 or 15 purchased upgrades.
        switch (GameData.GetInstance().GetUpgradesPurchased())
        {
            case 2:
            case 4:
            case 6:
            case 10:
            case 15:
                VoodooSauce.TryToShowAppRater();
                break;
        }
    
    }

    public void SpawnAirship()
    {
        // The airship starts off to the left at x = -750, at its own startY.
        BirdController bird = CreateResource("airship", layer).GetComponent<BirdController>();
        bird.transform.localPosition = new Vector3(-750, bird.startY, Constants.BIRD_Z);
    }

    public void ShowAirshipUpgrade()
    {
        // Showcase pattern: pan the camera to where the upgrade lives, add and blink it, then
        // finish after 2.3 s.
        gameCamera.transform.DOLocalMoveY(1200, 0.8f).OnComplete(() => ShowAirshipUpgradeStep2());
    }

    private void ShowAirshipUpgradeStep2()
    {
        BirdController bird = CreateResource("airship", layer).GetComponent<BirdController>();
        bird.transform.localPosition = new Vector3(-300, bird.startY, Constants.BIRD_Z);
        BlinkSpawnedUpgrade(bird.gameObject);

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public void SpawnBirds1()
    {
        BirdController bird = CreateResource("birds_1/bird_1_1", layer).GetComponent<BirdController>();
        // Each bird starts on the side it flies away from: a leftward velocity starts it at x =
        // 600, otherwise at -600.
        bird.transform.localPosition = new Vector3(bird.velocity.x < 0 ? 600 : -600, bird.startY, Constants.BIRD_Z);

        bird = CreateResource("birds_1/bird_1_2", layer).GetComponent<BirdController>();
        bird.transform.localPosition = new Vector3(bird.velocity.x < 0 ? 600 : -600, bird.startY, Constants.BIRD_Z);

        bird = CreateResource("birds_1/bird_1_3", layer).GetComponent<BirdController>();
        bird.transform.localPosition = new Vector3(bird.velocity.x < 0 ? 600 : -600, bird.startY, Constants.BIRD_Z);
    }

    public void ShowBird1Upgrade()
    {
        gameCamera.transform.DOLocalMoveY(300, 0.8f).OnComplete(() => ShowBird1UpgradeStep2());
    }

    private void ShowBird1UpgradeStep2()
    {
        // Fixed positions for the three showcase birds; each stays paused while it blinks and
        // resumes when the blinking ends.
        Vector3[] positions = new Vector3[] { new Vector3(285, 411), new Vector3(0, 232), new Vector3(316, 80) };
        for (int i = 0; i < 3; i++)
        {
            Vector3 position = positions[i];
            BirdController bird = CreateResource("birds_1/tutorial_bird_1_" + (i + 1), layer).GetComponent<BirdController>();
            bird.transform.localPosition = position;
            bird.PauseAnimation();
            BlinkSpawnedUpgrade(bird.gameObject, () =>
            {
                bird.ResumeAnimation();
            });
        }

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public void SpawnBirds2()
    {
        BirdController bird = CreateResource("birds_2/bird_2_1", layer).GetComponent<BirdController>();
        bird.transform.localPosition = new Vector3(bird.velocity.x < 0 ? 600 : -600, bird.startY, Constants.BIRD_Z);

        bird = CreateResource("birds_2/bird_2_2", layer).GetComponent<BirdController>();
        bird.transform.localPosition = new Vector3(bird.velocity.x < 0 ? 600 : -600, bird.startY, Constants.BIRD_Z);

        bird = CreateResource("birds_2/bird_2_3", layer).GetComponent<BirdController>();
        bird.transform.localPosition = new Vector3(bird.velocity.x < 0 ? 600 : -600, bird.startY, Constants.BIRD_Z);
    }

    public void ShowBird2Upgrade()
    {
        gameCamera.transform.DOLocalMoveY(300, 0.8f).OnComplete(() => ShowBird2UpgradeStep2());
    }

    private void ShowBird2UpgradeStep2()
    {
        // Same layout as the first flock but mirrored across x = 0.
        Vector3[] positions = new Vector3[] { new Vector3(-285, 411), new Vector3(0, 232), new Vector3(-316, 80) };
        for (int i = 0; i < 3; i++)
        {
            Vector3 position = positions[i];
            BirdController bird = CreateResource("birds_2/tutorial_bird_2_" + (i + 1), layer).GetComponent<BirdController>();
            bird.transform.localPosition = position;
            bird.PauseAnimation();
            BlinkSpawnedUpgrade(bird.gameObject, () =>
            {
                bird.ResumeAnimation();
            });
        }

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public void SpawnBoat1()
    {
        // The boat's sprite comes from the day or night set chosen by ApplyDayOrNight.
        boat = CreateResource("boat_1", layer);
        boat.transform.localPosition = new Vector3(-370, Constants.BOAT_Y, Constants.BOAT_Z);
		boat.GetComponent<SpriteRenderer>().sprite = boats[0];
    }
    public void UpdateBoat1()
	{
		boat.GetComponent<SpriteRenderer>().sprite = boats[0];
	}
    public void ShowBoatUpgrade1()
    {
        SpawnBoat1();
        BlinkSpawnedUpgrade(boat);

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public void SpawnBoat2()
    {
		boat.GetComponent<SpriteRenderer>().sprite = boats[1];
    }
    public void ShowBoatUpgrade2()
    {
        // Flips between the old and new boat sprites and settles on the new one.
        BlinkSprite(boat, boats[0], boats[1]);
    }

    public GameObject SpawnSpaceStation()
    {
        GameObject main_base = CreateResource("space_station", layer);
        main_base.transform.localPosition = new Vector3(Constants.STATION_X, Constants.STATION_Y, 0.25f);
        return main_base;
    }

    public void ShowSpaceStationUpgrade()
    {
        gameCamera.transform.DOLocalMoveY(3900, 0.8f).OnComplete(() => ShowSpaceStationUpgradeStep2());
    }

    /// <summary>
    /// Waits 0.3 s after the camera arrives before the station appears.
    /// </summary>
    private void ShowSpaceStationUpgradeStep2()
    {
        AddGameObject(new DNTimer(ShowSpaceStationUpgradeStep3, 0.3f));
    }

    void ShowSpaceStationUpgradeStep3()
    {
        GameObject space_station = SpawnSpaceStation();
        BlinkSpawnedUpgrade(space_station);

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public GameObject SpawnMoon()
    {
        GameObject moon = CreateResource("moon", layer);
        moon.transform.localPosition = new Vector3(Constants.MOON_X, Constants.MOON_Y, Constants.MOON_Z);
        return moon;
    }

    public void ShowMoonUpgrade()
    {
        gameCamera.transform.DOLocalMoveY(2000, 0.8f).OnComplete(() => ShowMoonUpgradeStep2());
    }

    private void ShowMoonUpgradeStep2()
    {
        AddGameObject(new DNTimer(ShowMoonUpgradeStep3, 0.3f));
    }

    void ShowMoonUpgradeStep3()
    {
        GameObject moon = SpawnMoon();
        BlinkSpawnedUpgrade(moon);

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public GameObject SpawnSaturn()
    {
        GameObject saturn = CreateResource("saturn", layer);
        saturn.transform.localPosition = new Vector3(Constants.SATURN_X, Constants.SATURN_Y, 0.25f);
        return saturn;
    }

    public void ShowSaturnUpgrade()
    {
        gameCamera.transform.DOLocalMoveY(3050, 0.8f).OnComplete(() => ShowSaturnUpgradeStep2());
    }

    private void ShowSaturnUpgradeStep2()
    {
        AddGameObject(new DNTimer(ShowSaturnUpgradeStep3, 0.3f));
    }

    void ShowSaturnUpgradeStep3()
    {
        GameObject saturn = SpawnSaturn();
        BlinkSpawnedUpgrade(saturn);

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }
    public GameObject SpawnAerostat()
    {
        GameObject aerostat = CreateResource("aerostat", layer);
        aerostat.transform.localPosition = new Vector3(Constants.AEROSTAT_X, Constants.AEROSTAT_Y, Constants.AEROSTAT_Z);
        return aerostat;
    }

    public void ShowAerostatUpgrade()
    {
        gameCamera.transform.DOLocalMoveY(700, 0.8f).OnComplete(() => ShowAerostatUpgradeStep2());
    }

    private void ShowAerostatUpgradeStep2()
    {
        AddGameObject(new DNTimer(ShowAerostatUpgradeStep3, 0.3f));
    }

    void ShowAerostatUpgradeStep3()
    {
        AerostatController aerostat = SpawnAerostat().GetComponent<AerostatController>();
        aerostat.PauseAnimation();

        BlinkSpawnedUpgrade(aerostat.gameObject, () =>
        {
            aerostat.ResumeAnimation();
        });

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public void ShowSparrowsUpgrade1()
    {
        BlinkSpawnedUpgrade(SpawnSparrows1());
        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public void ShowSparrowsUpgrade2()
    {
		BlinkSpawnedUpgrade(SpawnSparrows2());
		AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    /// <summary>
    /// Spawned sparrows are tracked so FlyAwaySparrows can send them all off on the first drop.
    /// </summary>
    public GameObject SpawnSparrows1()
    {
		SparrowController sparrow = CreateResource("sparrow_1", layer).GetComponent<SparrowController>();
        sparrow.transform.localPosition = new Vector3(-112, -438, Constants.SPARROW_Z);
        sparrows.Add(sparrow);
        return sparrow.gameObject;
    }

    public GameObject SpawnSparrows2()
    {
		SparrowController sparrow = CreateResource("sparrow_2", layer).GetComponent<SparrowController>();
        sparrow.transform.localPosition = new Vector3(150, -438, Constants.SPARROW_Z);
        sparrows.Add(sparrow);
        return sparrow.gameObject;
    }

    public void FlyAwaySparrows()
    {
        if (sparrows != null)
        {
            foreach (SparrowController sparrow in sparrows)
            {
                sparrow.FlyAway();
            }
        }
    }

    public void SpawnFish()
    {
        CreateResource("fish", layer);
    }

    public void ShowFishUpgrade()
    {
        // The fish holds still while it blinks and starts moving again when the blinking ends.
        FishController fish = CreateResource("fish", layer).GetComponent<FishController>();
        fish.StopMovingAnimation();
        BlinkSpawnedUpgrade(fish.gameObject, () =>
        {
            fish.ResumeMovingAnimation();
        });

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    

    /// <summary>
    /// Clouds are a timer-driven game object of this state that follow the game camera and draw
    /// into cloudsLayer.
    /// </summary>
    public void CreateClouds()
    {
        clouds = new Clouds();
        clouds.SetCamera(gameCamera);
        clouds.SetLayer(cloudsLayer.transform);
        AddGameObject(clouds);
        clouds.SpawnStartClouds();
    }

    public void ShowCloudsUpgrade()
    {
        gameCamera.transform.DOLocalMoveY(300, 0.6f).OnComplete( () => ShowCloudsUpgrade2() );
    }

    /// <summary>
    /// Every starting cloud blinks together as the upgrade reveal.
    /// </summary>
    private void ShowCloudsUpgrade2()
    {
        CreateClouds();
        foreach (CloudController cloud in clouds.GetClouds())
        {
            BlinkSpawnedUpgrade(cloud.gameObject);
        }

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public void SpawnShark()
    {
        shark = CreateResource("shark", layer).GetComponent<SharkController>();
    }

    /// <summary>
    /// The shark stays paused while it blinks; OnChangeCameraScale hides it when the lose animation
    /// zooms out.
    /// </summary>
    public void ShowSharkUpgrade()
    {
        
        shark = CreateResource("shark", layer).GetComponent<SharkController>();
        shark.PauseMovingAnimation();
        BlinkSpawnedUpgrade(shark.gameObject, () =>
        {
            shark.ResumeMovingAnimation();
        });

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    /// <summary>
    /// Needs an id that is a valid index into pedestals.
    /// </summary>
    public void SetPedestalID(int id)
    {
        pedestal.GetComponent<SpriteRenderer>().sprite = pedestals[id];
    }

    /// <summary>
    /// Alternates between pedestal id and id - 1 every 0.2 s from 0.5 s to 1.7 s and ends on id, so
    /// id must be at least 1.
    /// </summary>
    public void ShowChangePedestalAnimation(int id)
    {
        AddGameObject(new DNTimer(() => {
            SetPedestalID(id);
        }, 0.5f));
        AddGameObject(new DNTimer(() => {
            SetPedestalID(id - 1);
        }, 0.7f));
        AddGameObject(new DNTimer(() => {
            SetPedestalID(id);
        }, 0.9f));
        AddGameObject(new DNTimer(() => {
            SetPedestalID(id - 1);
        }, 1.1f));
        AddGameObject(new DNTimer(() => {
            SetPedestalID(id);
        }, 1.3f));
        AddGameObject(new DNTimer(() => {
            SetPedestalID(id - 1);
        }, 1.5f));
        AddGameObject(new DNTimer(() => {
            SetPedestalID(id);
        }, 1.7f));
        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 1.7f));
    }

    /// <summary>
    /// Same flip timing as the pedestal: seven swaps from 0.5 s to 1.7 s ending on sprite_2, then
    /// the completion sequence.
    /// </summary>
    public void BlinkSprite(GameObject go, Sprite sprite_1, Sprite sprite_2)
    {
        AddGameObject(new DNTimer(() => {
            go.GetComponent<SpriteRenderer>().sprite = sprite_2;
        }, 0.5f));
        AddGameObject(new DNTimer(() => {
            go.GetComponent<SpriteRenderer>().sprite = sprite_1;
        }, 0.7f));
        AddGameObject(new DNTimer(() => {
            go.GetComponent<SpriteRenderer>().sprite = sprite_2;
        }, 0.9f));
        AddGameObject(new DNTimer(() => {
            go.GetComponent<SpriteRenderer>().sprite = sprite_1;
        }, 1.1f));
        AddGameObject(new DNTimer(() => {
            go.GetComponent<SpriteRenderer>().sprite = sprite_2;
        }, 1.3f));
        AddGameObject(new DNTimer(() => {
            go.GetComponent<SpriteRenderer>().sprite = sprite_1;
        }, 1.5f));
        AddGameObject(new DNTimer(() =>
        {
            go.GetComponent<SpriteRenderer>().sprite = sprite_2;
        }, 1.7f));
        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 1.7f));
    }

	/// <summary>
	/// The rising chime starts 0.8 s from now, together with the upgrade's own animation.
	/// </summary>
	public void ShowUpgradeAnimation(IUpgrade upgrade)
    {

        PlayUpgradeCompletedSound(0.8f);
        AddGameObject(new DNTimer(() => { upgrade.ShowApplyAnimation(); }, 0.8f));
    }

    /// <summary>
    /// Toggles the object every 0.35 s, hidden at odd steps and shown at even ones, ending visible
    /// at 2.1 s, when on_blink_ended runs if given.
    /// </summary>
    public void BlinkSpawnedUpgrade(GameObject obj, Action on_blink_ended = null)
    {
        float blinking_time = 0.35f;
        AddGameObject(new DNTimer(() => {
            obj.SetActive(false);
        }, blinking_time * 1));
        AddGameObject(new DNTimer(() => {
            obj.SetActive(true);
        }, blinking_time * 2));
        AddGameObject(new DNTimer(() => {
            obj.SetActive(false);
        }, blinking_time * 3));
        AddGameObject(new DNTimer(() => {
            obj.SetActive(true);
        }, blinking_time * 4));
        AddGameObject(new DNTimer(() => {
            obj.SetActive(false);
        }, blinking_time * 5));
        AddGameObject(new DNTimer(() => {
            obj.SetActive(true);
            if (on_blink_ended != null)
            {
                on_blink_ended();
            }
        }, blinking_time * 6));
    }

    public GameObject SpawnFog()
    {
        GameObject fog = CreateResource("fog", layer);
        fog.transform.localPosition = new Vector3(37, -162, Constants.FOG_Z);
        return fog;
    }

    public void ShowFogUpgrade()
    {
        GameObject fog = SpawnFog();
        BlinkSpawnedUpgrade(fog);

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.3f));
    }

    public void SpawnLighthouse1()
    {
        lighthouse = CreateResource("lighthouse_1", layer);
        lighthouse.transform.localPosition = new Vector3(350, -384, Constants.LIGHTHOUSE_Z);
		lighthouse.GetComponent<SpriteRenderer>().sprite = lighthouses[0];
    }

    public void UpdateLightHouse1()
	{
		lighthouse.GetComponent<SpriteRenderer>().sprite = lighthouses[0];
	}

    /// <summary>
    /// The lighthouse rises from 250 below its spot over 2 s while fading in, both after 0.7 s.
    /// </summary>
    public void ShowLighthouseUpgrade1()
    {
        SpawnLighthouse1();
        lighthouse.transform.DOLocalMoveY(lighthouse.transform.localPosition.y, 2).SetDelay(0.7f);
        lighthouse.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        lighthouse.GetComponent<SpriteRenderer>().DOFade(1, 0.5f).SetDelay(0.7f);
        lighthouse.transform.localPosition += new Vector3(0, -250);

        AddGameObject(new DNTimer(OnShowNewUpgradeCompleted, 2.5f));
    }

	public void SpawnLighthouse2()
	{
		lighthouse.GetComponent<SpriteRenderer>().sprite = lighthouses[1];
	}

	public void ShowLighthouseUpgrade2()
	{
        // Each lighthouse upgrade flips from the previous sprite to the next one in the array.
        BlinkSprite(lighthouse, lighthouses[0], lighthouses[1]);
	}

	public void SpawnLighthouse3()
	{
		lighthouse.GetComponent<SpriteRenderer>().sprite = lighthouses[2];
	}

	public void ShowLighthouseUpgrade3()
	{
        BlinkSprite(lighthouse, lighthouses[1], lighthouses[2]);
	}

	public void SpawnLighthouse4()
	{
		lighthouse.GetComponent<SpriteRenderer>().sprite = lighthouses[3];
	}

	public void ShowLighthouseUpgrade4()
	{
        BlinkSprite(lighthouse, lighthouses[2], lighthouses[3]);
    }

    private void OnChangeCameraScale()
    {
        if (shark)
        {
            shark.gameObject.SetActive(false);
        }
    }

    private int disableIterator;

    /// <summary>
    /// Called while the camera rises: colliders of objects whose sprite top is below the camera's
    /// lower edge are disabled, and disableIterator advances over a run of such objects at the
    /// front so later calls start after them. The newest object in the list is never checked.
    /// </summary>
    private void DisableHiddenStaticBodies()
    {
        for (int i = disableIterator; i < allObjects.Count - 1; i++)
        {
            GameObject go = allObjects[i];
            if (go)
            {
                SpriteRenderer r = go.GetComponentInChildren<SpriteRenderer>();
                if (r)
                {
                    if (r.bounds.max.y < -Constants.SCREEN_HEIGHT / 2 + gameCamera.transform.localPosition.y)
                    {
                        if (i == disableIterator)
                        {
                            disableIterator++;
                        }
                        if (go.GetComponent<PolygonCollider2D>())
                        {
                            go.GetComponent<PolygonCollider2D>().enabled = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flashes the coin counter red and grows it 1.5 times for 0.15 s; completing earlier tweens
    /// first makes sure the colour and scale restored afterwards are the resting ones.
    /// </summary>
    public void BlinkCoins()
    {
        if (!priceBlinking)
        {
            priceBlinking = true;
            coinsText.DOComplete();
            coinsText.transform.DOComplete();
            coinsText.DOColor(Color.red, 0.15f);
            coinsText.DOColor(coinsText.color, 0.15f).SetDelay(0.15f);
            coinsText.transform.DOScale(coinsText.transform.localScale * 1.5f, 0.15f);
            coinsText.transform.DOScale(coinsText.transform.localScale, 0.15f).SetDelay(0.15f)
            .OnComplete(() =>
            {
                priceBlinking = false;
            }
            );
        }
    }

    /// <summary>
    /// Animates only the counter text down by the next upgrade price; the stored coin total is not
    /// changed here.
    /// </summary>
    public void AnimateCoinsForBuyUprade()
    {
        AddGameObject(new TextAnimator(GameData.GetInstance().GetCoins(), GameData.GetInstance().GetCoins() - GameData.GetInstance().GetNextUpgradePrice(), coinsText, 0.8f));
    }

    public void AnimateCoinsTo(int was_coins, int is_coins)
    {
        AddGameObject(new ForcedTextAnimator(was_coins, is_coins, coinsText, 0.8f));
    }

    private void PlayFailChallengeSound()
    {
        // Three notes of the highlight scale played together.
        DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 1, 0.6f);
        DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 4, 0.6f);
        DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 5, 0.6f);
    }

    private void PlayWinSound()
    {
		// Suppresses the perfect chime until the next UpdateLogic clears the flag.
		forbidPerfectSound = true;
		DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 1, 0.6f);
		DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 3, 0.6f);
		DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 5, 0.6f);
	}

	/// <summary>
	/// Plays the eight highlight notes in rising order, 0.24 s apart, starting after delay.
	/// </summary>
	private void PlayUpgradeCompletedSound(float delay)
    {

        float sound_pause = 0.24f;
        this.AddGameObject(new DNTimer(() => { 
        DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 1, 0.5f); }, sound_pause * 0 + delay));
        this.AddGameObject(new DNTimer(() => {
            DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 2, 0.5f); }, sound_pause * 1 + delay));
        this.AddGameObject(new DNTimer(() => {
            DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 3, 0.5f); }, sound_pause * 2 + delay));
        this.AddGameObject(new DNTimer(() => {
            DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 4, 0.5f); }, sound_pause * 3 + delay));
        this.AddGameObject(new DNTimer(() => {
            DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 5, 0.5f); }, sound_pause * 4 + delay));
        this.AddGameObject(new DNTimer(() => {
            DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 6, 0.5f); }, sound_pause * 5 + delay));
        this.AddGameObject(new DNTimer(() => {
            DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 7, 0.5f); }, sound_pause * 6 + delay));
        this.AddGameObject(new DNTimer(() => {
            DNSoundManager.GetInstance().PlaySound(Sounds.HIGHLIGHT_BASE + 8, 0.5f); }, sound_pause * 7 + delay));
    }

	/// <summary>
	/// The colour NextColor last chose, the one in play.
	/// </summary>
	public Color GetCurrentFigureColor()
	{
        return colorScheme;
	}
    /// <summary>
    /// Chooses the lighthouse and boat sprite sets for the current mode; the existing sprites
    /// change only when an update method reassigns them.
    /// </summary>
    public void ApplyDayOrNight()
    {
        bool night = GameData.GetInstance().IsNightMode();
        lighthouses = night ? nightLighthouses : dayLightHouses;
        boats = night ? nightBoats : dayBoats;
    }

    public void OnChangeNightMode()
    {
        ApplyDayOrNight();
        GameData.GetInstance().ApplyNightToUpgrades(GameData.GetInstance().IsNightMode());
    }

    /// <summary>
    /// Takes a particle from the pool and places it at a random point on a random edge of a random
    /// collider path of the shape, 20 units up; the z depends on the colour index, so particles of
    /// one colour stack at the same depth.
    /// </summary>
    public void SpawnBurnParticle(ShapeController shape)
    {
        GameObject particle = Pool.Spawn("star_particle").gameObject;
        particle.transform.SetParent(particlesLayer);
        int color_idx = UnityEngine.Random.Range(0, burnColors.Length);
        particle.GetComponent<SpriteRenderer>().color = burnColors[color_idx];
        if (!GameData.GetInstance().IsNightMode())
        {
            particle.GetComponent<SpriteRenderer>().material = defaultMaterial;
        }
        else
        {
            particle.GetComponent<SpriteRenderer>().material = additiveMaterial;
        }
        PolygonCollider2D coll = shape.GetComponent<PolygonCollider2D>();
        Vector2[] points = coll.GetPath(UnityEngine.Random.Range(0, coll.pathCount));

        int start_point_idx = UnityEngine.Random.Range(0, points.Length);
        Vector2 start_p = points[start_point_idx];
        Vector2 end_p = points[(start_point_idx + 1) % points.Length];
        Vector3 worldPos = shape.transform.TransformPoint(Vector2.Lerp(start_p, end_p, UnityEngine.Random.Range(0f, 1f))) + new Vector3(0, 20f);

        particle.transform.localPosition = new Vector3(worldPos.x, worldPos.y, 0.1f - 0.01f * color_idx);
    }

    /// <summary>
    /// Refits the aim while a shape turns, since its width changes with the angle.
    /// </summary>
    private void OnUpdateInRotateFigure()
    {
        if (currentShape)
        {
            InitAim();
            SetAimPosition();
        }
    }

    /// <summary>
    /// Losing focus mid-drag sends the shape back to the hand instead of leaving it where the
    /// finger was.
    /// </summary>
    public override void OnLostFocus()
	{
		if (currentShape) {
			CancelDrag();
		}
	}

    /// <summary>
    /// Returns the particle children to the pool's transform before DespawnAll and resets the
    /// camera rotation.
    /// </summary>
    public override void Cleanup()
    {
        Transform ppool = Pool.GetPoolTransform();
        while (particlesLayer.transform.childCount != 0)
        {
            particlesLayer.transform.GetChild(0).SetParent(ppool);
        }
        Pool.DespawnAll();

        gameCamera.transform.DOKill();
        gameCamera.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Swaps the hand shape for a forced bonus balk, even inside challenges; state is reset first
    /// because SpawnBonusBalk returns in waitNextState.
    /// </summary>
    public void RunRainbowBooster()
    {
        state = GamePlayState.waitInput;
        HideFigure();
        SpawnBonusBalk(true);
        GameData.GetInstance().SpentRainbowBooster();
    }

    /// <summary>
    /// Discards the hand shape and brings the next one after 0.45 s; nothing is used up when no
    /// shape is waiting.
    /// </summary>
    public void RunDropBooster()
    {
        if (spawnedShape)
        {
            HideFigure();
            AddGameObject(new DNTimer(() => { MoveShapeFromNextToHand(); }, 0.45f));
            GameData.GetInstance().SpentDropBooster();
        }
    }

    /// <summary>
    /// Turns the waiting shape a quarter turn the other way from rotating-figures mode and keeps
    /// the aim fitted during the turn.
    /// </summary>
    public void RunRotateBooster()
    {
        if (spawnedShape)
        {
            spawnedShape.transform.DORotate(new Vector3(0, 0, -90), 0.3f, RotateMode.LocalAxisAdd).OnUpdate(OnUpdateInRotateFigure);
            GameData.GetInstance().SpentRotateBooster();
        }
    }

    /// <summary>
    /// Hides the waiting shape and clears the reference, so a touch has nothing to grab until the
    /// next shape arrives.
    /// </summary>
    private void HideFigure()
    {
        if (state != GamePlayState.waitNextState)
        {
            if (spawnedShape)
            {
                spawnedShape.GetComponent<ShapeController>().Hide();
                spawnedShape = null;
            }
        }
    }

    private void EnterMirrorMode()
    {
        // Turns the view upside down, moves the flag baseline to -startTowerOffsetY and completes
        // the flag tween at once.
        gameCamera.transform.localRotation = Quaternion.Euler(0, 0, 180);
        resultFlagY = -startTowerOffsetY;
        MoveResultFlag();
        resultFlag.transform.DOComplete();
    }

    public override void OnBuyCoins()
    {
        coinsText.text = GameData.GetInstance().GetCoins().ToString();
    }

    /// <summary>
    /// Plants a score flag on the tower top, flipped when the top is right of x = 300, dropping
    /// from 400 above with a bounce; the lose animation starts 1.4 s later.
    /// </summary>
    private void SpawnFlag()
    {
        Vector2 pos = CalcTopPoint();
        FlagController flag = CreateResource("roof_flag", layer).GetComponent<FlagController>();
        if (pos.x > 300)
        {
            flag.Flip();
        }
        float time = 0.6f;
        flag.sprite.color = new Color(1, 1, 1, 0);
        flag.sprite.DOFade(1, time).SetDelay(0.2f).SetEase(Ease.OutCubic);
        flag.transform.localPosition = new Vector3(pos.x, pos.y + 400, 0.1f);

        flag.transform.DOLocalMove(new Vector3(pos.x, pos.y, 0.1f), time).SetDelay(0.1f).SetEase(Ease.OutBounce);
        flag.text.SetText(score.ToString());
        flag.text.SetColor(new Color(1, 1, 1, 0));
        flag.text.DOFade(1, time, 0.1f);
        AddGameObject(new DNTimer(ShowLoseAnimation, 1.4f));
    }

    private void ShowNewBestScoreAnimation()
    {
        // Shown once per round, and only when an earlier best score exists, so a first game with
        // no best does not trigger it.
        if (!wasHighscore && GameData.GetInstance().GetBestScore() > 0)
        {
            wasHighscore = true;
            GameObject plane = CreateResource("best_score_plane");
            plane.transform.localPosition = new Vector3(-1000, CalcTopY() + 150, -0.3f);
        }
    }
}
