/*
 * Base for a screen or game state. It owns IUpdatable objects that UpdateLogic and
 * ForceUpdateLogic tick and prune, and DNGuiObjects that receive pointer events in insertion order
 * until one consumes them. Hiding a Canvas-based state runs each hide tween under it and blocks
 * input until EnableAllButtons; Clear destroys the root and this component.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DNGameState : MonoBehaviour
{
    /// <summary>
    /// An entry leaves this list when it is null, or when it reports IsDead after its update.
    /// </summary>
    private List<IUpdatable> gameObjects = new List<IUpdatable>();

    /// <summary>
    /// Earlier entries get the first chance to consume a pointer event.
    /// </summary>
    private List<DNGuiObject> gui = new List<DNGuiObject>();

    protected float liveTime = 0;
    protected float forceLiveTime = 0;

    /// <summary>
    /// When set, a press that no gui object consumes and that lands outside this sprite's bounds
    /// triggers OnOutOfModalTouch.
    /// </summary>
    public SpriteRenderer modal = null;
    protected GameObject root = null;

    /// <summary>
    /// Blocks all three pointer dispatchers. RunHideGuiTweens sets it, and only EnableAllButtons
    /// clears it.
    /// </summary>
    private bool allButtonsDisabled = false;
    private bool wasFirstUpdate = false;

    protected void DisableAllButtons()
    {
        allButtonsDisabled = true;
    }

    protected void EnableAllButtons()
    {
        allButtonsDisabled = false;
    }

    public virtual void Init() { }
    public virtual void BeforeFirstUpdate() { }

    public bool WasFirstUpdate()
    {
        return wasFirstUpdate;
    }

    public void OnFirstUpdate()
    {
        wasFirstUpdate = true;
    }

    /// <summary>
    /// Input is disabled even when there is no Canvas and no tween runs.
    /// </summary>
    protected void RunHideGuiTweens()
    {
        DisableAllButtons();

        Canvas cnv = GetComponent<Canvas>();
        if (cnv)
        {
            RunHideGuiTweens(transform);
        }
    }

    /// <summary>
    /// Depth-first over descendants, not this transform itself. Each child's hide tweens run before
    /// the walk descends into that child.
    /// </summary>
    void RunHideGuiTweens(Transform transform)
    {
        if (transform.childCount > 0)
        {
            foreach (Transform element in transform)
            {
                foreach(var c in element.GetComponents<DNHideGuiTweenBase>())
                {
                    c.Run();
                }
                RunHideGuiTweens(element.transform);
            }
        }
    }

    public void CreateRoot()
    {
        root = new GameObject();
        root.name = GetType().Name;
    }

    public GameObject GetRoot()
    {
        return root;
    }

    public virtual void Clear()
    {
        // Destroys only the root and this component; the GameObject holding this state stays.
        Destroy(root);
        Destroy(this);
    }

    public virtual bool OnMouseDown(Vector2 pos)
    {
        if (!allButtonsDisabled)
        {
           foreach (DNGuiObject element in gui)
            {
                // The first gui object that returns true consumes the press and skips the modal
                // check.
                if (element != null && element.OnMouseDown(pos))
                {
                    return true;
                }
            }

            if (modal)
            {

                // Testing at the modal's own z makes only x and y count. A press outside the modal
                // still returns false.
                Bounds bounds = modal.bounds;
                if (!bounds.Contains(new Vector3(pos.x, pos.y, modal.transform.position.z)))
                {
                    OnOutOfModalTouch();
                }
            }

        }

        return false;
    }

    public virtual void OnOutOfModalTouch()
    {
        OnAndroidBackTouch();
    }

    public virtual void OnMouseMove(Vector2 pos)
    {
        if (!allButtonsDisabled)
        {
            foreach (DNGuiObject element in gui)
            {
                if (element != null && element.OnMouseMove(pos))
                {
                    return;
                }
            }

        }
    }

    public virtual bool OnMouseUp(Vector2 pos)
    {
        if (!allButtonsDisabled)
        {
            foreach (DNGuiObject element in gui)
            {
                if (element != null && element.OnMouseUp(pos))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void AddGuiObject(DNGuiObject gui_object)
    {
        gui.Add(gui_object);
    }

    public virtual void LateUpdateLogic(float dt)
    {
        // Null entries are skipped but not removed here, and dead objects are left for UpdateLogic
        // to prune.
        for (int i = 0; i < gameObjects.Count; ++i)
        {
            if (gameObjects[i] != null)
            {
                gameObjects[i].LateUpdateLogic(dt);
            }
        }
    }

    public virtual void UpdateLogic(float dt)
    {
        liveTime += dt;

        // Count is reread on each pass, so objects added during the loop are updated in the same
        // tick.
        for (int i = 0; i < gameObjects.Count; ++i)
        {
            var element = gameObjects[i];
            
            if (element == null)
            {
                gameObjects.RemoveAt(i);
                // Stepping i back keeps the next element from being skipped. In [A, null, B],
                // removing index 1 moves B there, and the loop's ++i returns to 1.
                --i;
                continue;
            }

            element.UpdateLogic(dt);

            // Checked after the update, so an object that kills itself gets OnDead and is removed
            // in the same tick.
            if (element.IsDead())
            {
                element.OnDead();
                gameObjects.RemoveAt(i);
                --i;
            }
        }
    }

    /// <summary>
    /// Same pruning as UpdateLogic, but each object gets ForceUpdate, and the state advances
    /// forceLiveTime instead of liveTime.
    /// </summary>
    public virtual void ForceUpdateLogic(float dt)
    {
        forceLiveTime += dt;

        for (int i = 0; i < gameObjects.Count; ++i)
        {
            var element = gameObjects[i];

            if (element == null)
            {
                gameObjects.RemoveAt(i);
                --i;
                continue;
            }

            element.ForceUpdate(dt);

            if (element.IsDead())
            {
                element.OnDead();
                gameObjects.RemoveAt(i);
                --i;
            }
        }
    }
    public void AddGameObject(IUpdatable obj)
    {
        gameObjects.Add(obj);
        // Init runs after insertion, so the object is already in the list when it initialises.
        obj.Init();
    }

    public virtual void OnPause()
    {
    }

    public virtual void OnResume()
    {
    }

    public virtual void OnAndroidBackTouch()
    {
    }

    public virtual void OnLostFocus()
    {
    }

    public virtual void OnFocus()
    {
    }

    public virtual void OnPushStateOver()
    {
    }

    public virtual void OnPopStateOver()
    {
    }
    protected void SetHandler(string gui_obj_name, System.Action action)
    {
        // Transform.Find searches this state's children by name or slash-separated path, not the
        // whole scene.
        var controller = transform.Find(gui_obj_name);
        if (controller)
        {
            
			DNGuiObject gui_obj = controller.GetComponent<DNGuiObject>();

            if (gui_obj)
            {
                gui_obj.SetHandler(action);
            }
            else
            {
                Debug.LogWarning("Gui object has no DNGuiObject script component.");
            }
        }
        else
        {
            Debug.LogWarning("Can't find gui object with name: +\"" + gui_obj_name + "\"");
        }
    }

    public virtual void Cleanup()
    {
    }

    public GameObject CreateResource(string name)
    {
        return DNUtils.CreateResource(name, this);
    }

    public GameObject CreateResource(string name, Transform trans)
    {
        var go = DNUtils.CreateResource(name, this);
        go.transform.SetParent (trans);
        return go;
    }

    public SpriteRenderer CreateSprite(string name)
    {
        return DNUtils.CreateSprite(name, this);
    }

    public SpriteRenderer CreateSprite(string name, Transform trans)
    {
        var sprite_obj = CreateSprite (name);
        sprite_obj.transform.SetParent (trans);
        return sprite_obj;
    }

    public void CompleteAllShowGuiTweens()
    {
        // Finishes every show tween under a Canvas-based state at once; without a Canvas nothing
        // happens.
        Canvas cnv = GetComponent<Canvas>();
        if (cnv)
        {
            CompleteAllShowGuiTweens(transform);
        }
    }

    void CompleteAllShowGuiTweens(Transform transform)
    {
        if (transform.childCount > 0)
        {
            foreach (Transform element in transform)
            {
                foreach (var c in element.GetComponents<DNShowGuiTweenBase>())
                {
                    c.Complete();
                }
                CompleteAllShowGuiTweens(element.transform);
            }
        }
    }

    public virtual void OnBuyCoins(){
    }
}
