/*
 * Runs the game as a stack of DNGameState screens held in one list, whose last element is the top.
 * Start sizes the camera and fills shared Constants from the screen, initializes services, loads
 * saved data, then pushes the play state with the main menu above it. Each frame, Update converts
 * pointer input into asset coordinates and sends it, the back key, UpdateLogic and LateUpdateLogic
 * only to the top state. Every state still gets its first-update hooks and ForceUpdateLogic.
 * Pushing notifies the old top with OnPushStateOver, and popping cleans up the top and notifies
 * the newly exposed state with OnPopStateOver.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.Purchasing;
using Tapjoy;
using UnityEngine.SceneManagement;

public class DNStateManager : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so GetInstance returns null until this component's Start has run.
	/// </summary>
	private static DNStateManager g_instance = null;
	public Font mainFont;
	/// <summary>
	/// Index Count-1 is the top state, the only one that receives input, pause and focus events and
	/// UpdateLogic.
	/// </summary>
	private List<DNGameState> states = new List<DNGameState>();
	private GameObject statesGameObject;
	public Camera camera2D;
	/// <summary>
	/// Multiplies Time.deltaTime before it reaches any state; holding the "a" key drops it to 0.2.
	/// </summary>
	private float timeScale = 1.0f;
    public iOSHapticFeedback hapticFeedback;

	public static DNStateManager GetInstance() {
		return g_instance;
	}

	/// <summary>
	/// Returns null on an empty stack, so callers check Count first or test the result.
	/// </summary>
	public DNGameState GetTopState() {
		if (states.Count == 0) {
			return null;
		}
		return states [states.Count - 1];
	}
    

    void Start () {
		g_instance = this;
		statesGameObject = new GameObject ();
		statesGameObject.name = "all_states";
		// InitCamera must run before any state is pushed, because Update and InitGui read the
		// SCREEN_HEIGHT it writes into Constants.
		InitCamera ();
		InitAPIs ();
        CheckABTests();

        if (!Constants.DEBUG_MODE) {
			Destroy (GameObject.Find ("Reporter"));
		}
		GameData.GetInstance ().Load ();
		GameData.GetInstance().OnVisitGame ();
        DNSoundManager.GetInstance().SetSoundEnabled(GameData.GetInstance().IsSoundOn());
        GameData.GetInstance().SetNightMode(GameData.GetInstance().IsNightMode());

        // The play state goes in first so the menu sits above it and takes input, while the play
        // state keeps getting ForceUpdateLogic.
        PushState (States.PLAY_STATE);
		PushState (States.MAIN_MENU_STATE);

        GameData.GetInstance().CheckDaylyReward();
        AdsManger.GetInstance().ShowBanner();
    }

    private void InitCamera() {
		camera2D = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<Camera> ();
		// Example: a 1080x1920 screen gives a ratio of about 1.78, and the orthographic
		// half-height becomes ASSETS_WIDTH*1.78/2, so the visible width equals ASSETS_WIDTH on any
		// device.
		Constants.ASPECT_RATIO = 1 * (float)Screen.height / Screen.width;
		camera2D.orthographicSize = Constants.ASSETS_WIDTH * Constants.ASPECT_RATIO * 0.5f;

		Constants.SCREEN_HEIGHT = Constants.ASSETS_WIDTH * Constants.ASPECT_RATIO;
		Constants.H_DIFF = (Constants.SCREEN_HEIGHT - Constants.ASSETS_HEIGHT) * 0.5f;

		// At 1.78 a device counts as long; at 4:3 (1.33) it does not.
		Constants.LONG_DEVICE = Constants.ASPECT_RATIO >= 1.5f;
		Constants.SHARE_IMAGE_HEIGHT = (int)(Constants.SHARE_IMAGE_WIDTH * Constants.ASPECT_RATIO);
	}

	private void InitAPIs() {
		DNStringManager.GetInstance ().SelectLanguage ();
		Pool.Init ();
		DOTween.Init ();
		AchievementsManager.GetInstance ().Init ();
		// A failure here is only logged, so startup carries on.
		try
		{
			NativeShare.GetInstance().Init();
		}
		catch(Exception) 
		{
			Debug.Log("Native share error");
		}
	}
	
	void Update () {
		Vector2 mousePos = new Vector3 (Constants.ASSETS_WIDTH / Screen.width * Input.mousePosition.x, Constants.SCREEN_HEIGHT / Screen.height * Input.mousePosition.y, 0);
		if (Input.touchCount > 0) {
			// When a touch is present, the first touch replaces the mouse position.
			mousePos = new Vector3 (Constants.ASSETS_WIDTH / Screen.width * Input.GetTouch (0).position.x, Constants.SCREEN_HEIGHT / Screen.height * Input.GetTouch (0).position.y, 0);
		}
		// Moves the origin by a fixed 500 on x and by half of SCREEN_HEIGHT on y, so the vertical
		// centre of the screen maps to y = 0.
		mousePos -= new Vector2 (500f, Constants.SCREEN_HEIGHT / 2);

		if (Input.GetMouseButtonDown(0)) { 
			OnMouseDown (mousePos);
		}
		if(Input.GetMouseButtonUp(0)) {
			OnMouseUp (mousePos);
		}
		if (Input.GetMouseButton(0)) {
			// Move events go out only while the button is held and the pointer actually moved.
			if (Input.GetAxis ("Mouse X") != 0 || Input.GetAxis ("Mouse Y") != 0) {
				OnMouseMove (mousePos);
			}
		}

		if (Input.GetKeyDown (KeyCode.Escape) && states.Count != 0) {
			GetTopState().OnAndroidBackTouch();
		}

		if (Input.GetKeyDown ("a")) {
			timeScale = 0.2f;
		}
		if (Input.GetKeyUp ("a")) {
			timeScale = 1;
		}

        DNSoundManager.GetInstance().UpdateSoundsData();

		// Every state, not only the top, gets BeforeFirstUpdate and then OnFirstUpdate on any
		// frame where WasFirstUpdate is still false.
		for (int i = 0; i < states.Count; i++) {
			if (!states [i].WasFirstUpdate ()) {
				states [i].BeforeFirstUpdate ();
				states [i].OnFirstUpdate ();
			}
		}
		if (states.Count != 0) {
			GetTopState().UpdateLogic (Time.deltaTime * timeScale);
		}
		// All states receive ForceUpdateLogic, so states below the top keep running logic that
		// must not stop.
		for (int i = 0; i < states.Count; i++) {
			states [i].ForceUpdateLogic (Time.deltaTime * timeScale);
		}
	}

	public float GetGlobalTimeScale() {
		return timeScale;
	}

	void LateUpdate () {
		if (states.Count != 0) {
			GetTopState().LateUpdateLogic (Time.deltaTime * timeScale);
		}
	}

	public DNGameState ChangeState(string asset_name) {
		// Each existing state receives Cleanup and Clear through PopState before the new one is
		// pushed.
		while (states.Count > 0) {
			PopState ();
		}
		return PushState (asset_name);
	}

	public DNGameState PushState(string asset_name) {
		DNGameState topState = GetTopState ();
		if (topState) {
			topState.OnPushStateOver ();
		}
		// The prefab is loaded from Resources by path and placed at the origin.
		GameObject obj = Instantiate (Resources.Load (asset_name), Vector3.zero, Quaternion.identity) as GameObject;
		if (!obj) {
			Debug.Log ("can't create state " + asset_name);
		}
		DNGameState script = obj.GetComponent<DNGameState>();
		states.Add (script);
		script.CreateRoot ();
		script.GetRoot ().transform.parent = statesGameObject.transform;
		script.transform.SetParent (script.GetRoot ().transform);
		// InitGui runs before Init, so the state's GUI objects are already registered when Init
		// executes.
		InitGui (script);
		script.Init ();
		return script;
	}

	public T PushState<T>() where T : DNGameState
	{
		DNGameState topState = GetTopState ();
		if (topState) {
			topState.OnPushStateOver ();
		}
		// Builds the state on an empty object rather than a prefab, skips InitGui, and calls Init
		// before reparenting, unlike the string overload.
		GameObject obj = new GameObject ();
        
		T script = obj.AddComponent<T>();
		states.Add (script);
		script.CreateRoot ();
		script.GetRoot ().transform.parent = statesGameObject.transform;
		script.Init ();
		script.transform.SetParent (script.GetRoot ().transform);
		return script;
	}

	private void InitGui (DNGameState state) {
		Canvas canvas = state.GetComponent<Canvas> ();
		if (canvas) {
			canvas.worldCamera = camera2D;
			// The new state is already in the list: one state gives 10+10-1 = 19, two give 18, so
			// each later state's canvas sits one unit nearer the camera.
			canvas.planeDistance = 10.0f + GetTopStateZ () - 1;
			CollectAllGuiObjects (state.transform, state);
			RunAllShowTweens (state.transform);
		}
	}

	/// <summary>
	/// Depth-first walk that registers every DNGuiObject below the state's own object, as both a
	/// game object and a GUI object.
	/// </summary>
	private void CollectAllGuiObjects(Transform transform, DNGameState state) {
		if (transform.childCount > 0) {
			foreach(Transform t in transform) {
				DNGuiObject obj = t.GetComponent<DNGuiObject>();
				if (obj) {
					state.AddGameObject(obj);
					state.AddGuiObject(obj);
				}
				CollectAllGuiObjects(t, state);
			}
		}
	}

	private void RunAllShowTweens(Transform transform) {
		if (transform.childCount > 0) {
			foreach(Transform t in transform) {
				DNShowGuiTweenBase[] tweens = t.GetComponents<DNShowGuiTweenBase>();
				foreach(DNShowGuiTweenBase tween in tweens) {
					tween.Run();
				}
				RunAllShowTweens(t);
			}
		}
	}
	
	/// <summary>
	/// Cleanup runs before Clear, and both run before removal; on an empty stack nothing is removed
	/// or notified.
	/// </summary>
	public void PopState() {
		if (states.Count != 0) {
			GetTopState().Cleanup ();
			GetTopState().Clear ();
			states.RemoveAt (states.Count - 1);
		}
		DNGameState topState = GetTopState ();
		if (topState) {
			topState.OnPopStateOver ();
		}
	}

	private void OnMouseDown(Vector2 pos) {
		if (states.Count != 0) {
			GetTopState().OnMouseDown(pos);
		}
	}

	private void OnMouseMove(Vector2 pos) {
		if (states.Count != 0) {
			GetTopState().OnMouseMove(pos);
		}
	}

	private void OnMouseUp(Vector2 pos) {
		if (states.Count != 0) {
			GetTopState().OnMouseUp(pos);
		}
	}
    
	public void OnPause() {
		if (states.Count != 0) {
			states[states.Count - 1].OnPause();
		}
	}

	public void OnResume() {
		if (states.Count != 0) {
			states[states.Count - 1].OnResume();
		}
	}

	public void OnFocus() {
		if (states.Count != 0) {
			states[states.Count - 1].OnFocus();
		}
	}
    
	public void OnLostFocus() {
		if (states.Count != 0) {
			states[states.Count - 1].OnLostFocus();
		}
	}

	void OnApplicationFocus(bool focused) {
		if(focused) {
			OnFocus();
		} else {
			OnLostFocus();
		}
	}

	void Awake ()
    {

        Application.targetFrameRate = 60;
    }

	public float GetTopStateZ() {
		// One state gives 10, two give 9, and an empty stack gives 11.
		return 10.0f - (states.Count - 1) * 1;
	}

	public int GetStatesCount() {
		return states.Count;
	}

	void OnHideUnity(bool is_game_shown) {
		if (!is_game_shown) {
			// Sets Unity's global Time.timeScale, which is separate from this manager's own
			// timeScale.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
	}

    private void CheckABTests()
    {
        // Sets at most one AB flag in Constants; any other cohort string leaves every flag
        // unchanged.
        switch (VoodooSauce.GetPlayerCohort())
        {
            case "challenge_with_wind":
                Constants.AB_CHALLENGE_WIND = true;
                break;
            case "challenge_with_random_rotation":
                Constants.AB_CHALLENGE_RANDOM_ROTATED = true;
                break;
            case "explain_money_for_perfects":
                Constants.AB_EXPLAIN_MONEY_FOR_PERFECTS = true;
                break;

            case "upgrades_cooldown":
                Constants.AB_UPGRADES_COOLDOWN = true;
                break;
        }
    }

	public void OnBuyCoins() {
		// Goes to every state from bottom to top, not only to the top.
		for (int i = 0; i < states.Count; i++) {
			states[i].OnBuyCoins();
		}
	}
}
