/*
 * Static helpers for the game: creating prefabs from Resources and parenting them under the
 * current top state's root, depth placement, small geometry and angle math, packed RGB color
 * conversion, random picks, staggered sound playback, text shrinking, local notification
 * scheduling and rate-limited haptics. The creation, depth, sound and haptic helpers read the
 * DNStateManager singleton. They therefore depend on its Start having run, and their results
 * depend on which state is on top when they are called.
 */
using UnityEngine;
using System.IO;
using System;
using System.Xml.Serialization;
using Assets.SimpleAndroidNotifications;
using System.Collections.Generic;

public static class DNUtils
{
    /// <summary>
    /// Time of the last triggered haptic; Haptic returns early when DateTime.Now equals it exactly.
    /// </summary>
    static DateTime lastHapticTime = DateTime.Now;

    /// <summary>
    /// The name is looked up under "prefabs/". The object is parented under the top state's root
    /// only when both exist, and otherwise stays at scene root. Exceptions are logged and the
    /// result may then be null.
    /// </summary>
    public static GameObject CreateResource(string name)
    {
        GameObject obj = null;
        try
        {
            obj = UnityEngine.Object.Instantiate(Resources.Load("prefabs/" + name), Vector3.zero, Quaternion.identity) as GameObject;
            if (!obj)
            {
                Debug.Log("can't create object " + name);
            }
            DNGameState topState = DNStateManager.GetInstance().GetTopState();
            if (topState != null)
            {
                if (topState.GetRoot() != null)
                {
                    obj.transform.SetParent(topState.GetRoot().transform);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(name + " not found. " + e.Message);
        }
        return obj;
    }


    public static GameObject CloneObject(GameObject original)
    {
        GameObject obj = null;
        try
        {
            // The clone sits at scene root while its rotation, scale and local position are
            // copied, so these act as world values, and the later SetParent keeps them by default.
            obj = UnityEngine.Object.Instantiate(original, Vector3.zero, Quaternion.identity);
            obj.transform.rotation = original.transform.rotation;
            obj.transform.localScale = original.transform.localScale;
            obj.transform.localPosition = original.transform.localPosition;
            if (!obj)
            {
                Debug.Log("can't create object " + original.name);
            }
            DNGameState topState = DNStateManager.GetInstance().GetTopState();
            if (topState != null)
            {
                if (topState.GetRoot() != null)
                {
                    obj.transform.SetParent(topState.GetRoot().transform);
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(original.name + " not found. " + e.Message);
        }
        return obj;
    }

    public static void SheduleLocalNotifications()
    {
        // Cancelling first means repeated calls leave a single pending notification, due 24 hours
        // after the latest call.
        CancelAllLocalNotifications();
        ScheduleNotificationForWithMessage("New daily challenges available!", DateTime.Now.Add(new TimeSpan(24, 0, 0)));
    }

    private static void ScheduleNotificationForWithMessage(string text, DateTime fireDate) {
        // The delay passed on is fireDate minus the current time.
        NotificationManager.SendWithAppIcon(fireDate - System.DateTime.Now,"Perfect Line", text, Color.blue, NotificationIcon.Star);
	}

	private static void CancelAllLocalNotifications() {
		NotificationManager.CancelAll ();
	}

    /// <summary>
    /// Takes degrees: 0 gives (1,0) and 90 gives (0,1).
    /// </summary>
    public static Vector2 Vector2FromAngle(float a)
    {
        a = a * Mathf.Deg2Rad;
        return new Vector2(Mathf.Cos(a), Mathf.Sin(a));
    }
    /// <summary>
    /// Counts only files directly inside path, not subdirectories, and skips files whose extension
    /// is ".meta".
    /// </summary>
    public static int GetNumberOfFilesInderectory(string path)
    {
        int filesCount = 0;
        DirectoryInfo dir = new DirectoryInfo(path);
        FileInfo[] info = dir.GetFiles();
        foreach (FileInfo f in info)
        {
            if (f.Extension != ".meta")
            {
                filesCount++;
            }
        }

        return filesCount;
    }

    /// <summary>
    /// Parents under the given state's own transform instead of the top state's root.
    /// </summary>
    public static GameObject CreateResource(string name, DNGameState state)
    {
        GameObject obj = CreateResource(name);
        obj.transform.SetParent(state.transform);
        return obj;
    }

    public static SpriteRenderer CreateSprite(string name)
    {
        // Sprites are prefabs under "prefabs/sprites/" that carry a SpriteRenderer.
        return CreateResource("sprites/" + name).GetComponent<SpriteRenderer>();
    }

    public static SpriteRenderer CreateSprite(string name, Transform parent)
    {
        SpriteRenderer sprite = CreateResource("sprites/" + name).GetComponent<SpriteRenderer>();
        sprite.transform.SetParent(parent);
        return sprite;
    }

    public static SpriteRenderer CreateSprite(string name, DNGameState state)
    {
        return CreateResource("sprites/" + name, state).GetComponent<SpriteRenderer>();
    }

    public static void InitZ(Transform transform, float offset_z)
    {
        // With two states the top z is 9, so an offset of 0.5 gives z = 9.5; the single-argument
        // Transform overload gives -9, and the GameObject overload gives 9.
        transform.position = new Vector3(transform.position.x, transform.position.y, DNStateManager.GetInstance().GetTopStateZ() + offset_z);
    }

    public static void InitZ(Transform transform)
    {
        transform.position = new Vector3(transform.position.x, transform.position.y, -DNStateManager.GetInstance().GetTopStateZ());
    }

    public static void InitZ(GameObject go)
    {
        go.transform.position = new Vector3(go.transform.position.x, go.transform.position.y, DNStateManager.GetInstance().GetTopStateZ());
    }

    public static Color ToUnityColor(this uint color)
    {
        float r, g, b;

        // Reads 0xRRGGBB, divides each channel by 256, ignores bits above 24 and sets alpha to 1,
        // so 0xFF maps to 255/256, about 0.996.
        r = (float)((color & 0xFF0000) >> 16) / 0X100;
        g = (float)((color & 0x00FF00) >> 8) / 0X100;
        b = (float)((color & 0x0000FF)) / 0X100;
        return new Color(r, g, b, 1);
    }

    public static Color ToUnityColor(uint color, float alpha)
    {
        Color c = ToUnityColor(color);
        c.a = alpha;
        return c;
    }

    public static float CalcAngle(Vector2 A, Vector2 B, Vector2 C)
    {
        // Angle at A between AB and AC in radians, from the dot product over the product of the
        // lengths. A=(0,0), B=(1,0), C=(0,1) gives acos(0) = π/2. If B or C equals A, the zero
        // length makes the result NaN.
        return Mathf.Acos(((B.x - A.x) * (C.x - A.x) + (B.y - A.y) * (C.y - A.y)) / (Vector2.Distance(A, B) * Vector2.Distance(A, C)));
    }

    /// <summary>
    /// Tests segments p1-p2 and p3-p4. f is the cross-product denominator, and zero (parallel or
    /// collinear, overlapping or not) returns false. d and e are each segment's parameter scaled by
    /// f, and each must lie between 0 and f inclusive, so touching endpoints count. Example:
    /// (0,0)-(2,2) against (0,2)-(2,0) gives f=-8 and d=e=-4, both parameters 0.5, so the result is
    /// true.
    /// </summary>
    public static bool FasterLineSegmentIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        float Ax, Bx, Cx, Ay, By, Cy, d, e, f;
        bool result = true;
        Ax = p2.x - p1.x;
        Bx = p3.x - p4.x;

        Ay = p2.y - p1.y;
        By = p3.y - p4.y;
        Cx = p1.x - p3.x;
        Cy = p1.y - p3.y;

        d = By * Cx - Bx * Cy;
        f = Ay * Bx - Ax * By;
        e = Ax * Cy - Ay * Cx;

        if (f == 0)
        {
            result = false;
        }
        else
        {
            if (f > 0)
            {
                if (d < 0 || d > f)
                {
                    result = false;
                }
            }
            else
            {
                if (d > 0 || d < f)
                {
                    result = false;
                }
            }
            if (result == true)
            {
                if (f > 0)
                {
                    if (e < 0 || e > f)
                    {
                        result = false;
                    }
                }
                else
                {
                    if (e > 0 || e < f)
                    {
                        result = false;
                    }
                }
            }
        }
        return result;
    }

    public static float RadToGrad(float rad)
    {
        // Uses a seven-decimal π rather than Mathf.PI.
        return rad * 180 / 3.1415926f;
    }

    public static float GradToRad(float grad)
    {
        return grad * 3.1415926f / 180;
    }

    public static void AddChild(GameObject parent, GameObject child)
    {
        child.transform.SetParent(parent.transform);
        // SetParent keeps the child's world x and y by default; only its world z is set to the
        // parent's.
        child.transform.position = new Vector3(child.transform.position.x, child.transform.position.y, parent.transform.position.z);
    }

    public static T AnyOf<T>(List<T> list)
    {
        // Random.Range with ints excludes the upper bound, so every index can be chosen; an empty
        // list throws on indexing.
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
    public static T AnyOf<T>(T[] list)
    {
        return list[UnityEngine.Random.Range(0, list.Length)];
    }

    /// <summary>
    /// Projects p onto seg[0]→seg[1] and reads only those two elements. c1 &lt;= 0 means p lies
    /// before the start, and c2 &lt;= c1 means past the end. Example: p=(1,1,0) with segment
    /// (0,0,0)-(2,0,0) gives c1=2, c2=4, b=0.5, foot (1,0,0), distance 1.
    /// </summary>
    public static float DistancePointToSegment(Vector3 p, Vector3[] seg)
    {
        Vector3 v = seg[1] - seg[0];
        Vector3 w = p - seg[0];

        float c1 = w.x * v.x + w.y * v.y + w.z * v.z;
        if (c1 <= 0)
            return Mathf.Sqrt((p - seg[0]).x * (p - seg[0]).x +
                              (p - seg[0]).y * (p - seg[0]).y +
                              (p - seg[0]).z * (p - seg[0]).z);

        float c2 = v.x * v.x + v.y * v.y + v.z * v.z;
        if (c2 <= c1)
            return Mathf.Sqrt((p - seg[1]).x * (p - seg[1]).x +
                              (p - seg[1]).y * (p - seg[1]).y +
                              (p - seg[1]).z * (p - seg[1]).z);

        float b = c1 / c2;
        Vector3 Pb = seg[0] + b * v;
        return Mathf.Sqrt((p - Pb).x * (p - Pb).x +
                          (p - Pb).y * (p - Pb).y +
                          (p - Pb).z * (p - Pb).z);
    }

    public static float Distance2D(Vector3 v1, Vector3 v2)
    {
        // Ignores z.
        return Mathf.Sqrt(
                          (v1.x - v2.x) * (v1.x - v2.x) +
                          (v1.y - v2.y) * (v1.y - v2.y));
    }

    public static void PlaySounds(List<string> sounds, float delay, float volume)
    {
        for (int i = 0; i < sounds.Count; i++)
        {
            // The name is copied into a local on each pass so each delegate captures its own
            // sound.
            string snd = sounds[i];
            // Each sound becomes a timer on the current top state, delayed i*delay, so the first
            // plays with no delay.
            DNStateManager.GetInstance().GetTopState().AddGameObject(new DNTimer(
                new System.Action(
                    delegate ()
                    {
                        DNSoundManager.GetInstance().PlaySound(snd, volume);
                    }), i * delay, 1
                ));
        }
    }

    public static bool IsLongDevice()
    {
        return true;
    }

    public static float Sign(float value)
    {
        // Zero counts as positive and returns 1.
        if (value < 0)
        {
            return -1;
        }
        else
        {
            return 1;
        }
    }

    public static void FitText(UnityEngine.UI.Text text)
    {
        // Two characters scale to 0.75 and three to 0.6. Other lengths leave the scale untouched,
        // so a text that shrinks back to one character keeps its earlier reduction.
        switch (text.text.Length)
        {
            case 2:
                text.transform.localScale = Vector3.one * 0.75f;
                break;
            case 3:
                text.transform.localScale = Vector3.one * 0.6f;
                break;
        }
    }

    public static void Haptic(iOSHapticFeedback.iOSFeedbackType type)
    {
        if (DateTime.Now == lastHapticTime)
        {
            return;
        }
        // Fires only when vibration is enabled in GameData and the manager's hapticFeedback
        // reports support; the time is recorded only after a trigger.
        if (GameData.GetInstance().IsVibrationEnabled() && DNStateManager.GetInstance().hapticFeedback.IsSupported())
        {
            DNStateManager.GetInstance().hapticFeedback.Trigger(type);

            lastHapticTime = DateTime.Now;
        }
    }
}
