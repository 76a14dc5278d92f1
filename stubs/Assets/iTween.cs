// Plain stand-in for the iTween animation script: only the calls the project makes.
using System.Collections;
using UnityEngine;

/// <summary>
/// A tween lives as a component on the object it moves. It waits its "delay", moves over its
/// "time" (1 s unless given) and then sends its "oncomplete" message and removes itself.
/// Keys are case-insensitive. A new tween of the same kind on an object replaces the running one.
/// </summary>
public class iTween : MonoBehaviour
{
    enum Kind
    {
        Move,
        Scale,
        Rotate
    }

    Kind kind;
    Hashtable args;
    float time = 1f;
    float delay;
    float elapsed;
    bool isLocal;
    bool begun;
    bool done;
    Vector3 from;
    Vector3 to;
    bool hasFixedEnd;
    Vector3 fixedEnd;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        }
        return table;
    }

    /// <summary>
    /// Moves to "x" and/or "y"; the axes not given stay. "islocal" moves the local position.
    /// </summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Move);
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Scale);
    }

    /// <summary>
    /// Sets "scale" at once and grows back to the scale the object had.
    /// </summary>
    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        Vector3 end = target.transform.localScale;
        iTween t = Launch(target, args, Kind.Scale);
        t.hasFixedEnd = true;
        t.fixedEnd = end;
        target.transform.localScale = (Vector3)t.Arg("scale");
    }

    /// <summary>
    /// Turns to the Euler angles in "rotation" the short way round.
    /// </summary>
    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, Kind.Rotate);
    }

    /// <summary>
    /// Tweens still running on active objects.
    /// </summary>
    public static int Count()
    {
        return Running(FindObjectsOfType<iTween>());
    }

    public static int Count(GameObject target)
    {
        return Running(target.GetComponents<iTween>());
    }

    /// <summary>
    /// Stops every tween on active objects, with no completion.
    /// </summary>
    public static void Stop()
    {
        foreach (iTween t in FindObjectsOfType<iTween>())
        {
            t.Halt();
        }
    }

    static int Running(iTween[] tweens)
    {
        int count = 0;
        foreach (iTween t in tweens)
        {
            if (!t.done) count++;
        }
        return count;
    }

    static iTween Launch(GameObject target, Hashtable args, Kind kind)
    {
        Hashtable lower = new Hashtable();
        foreach (DictionaryEntry e in args)
        {
            lower[((string)e.Key).ToLowerInvariant()] = e.Value;
        }

        foreach (iTween old in target.GetComponents<iTween>())
        {
            if (!old.done && old.kind == kind) old.Halt();
        }

        iTween t = target.AddComponent<iTween>();
        t.kind = kind;
        t.args = lower;
        if (lower.ContainsKey("time")) t.time = System.Convert.ToSingle(lower["time"]);
        if (lower.ContainsKey("delay")) t.delay = System.Convert.ToSingle(lower["delay"]);
        if (lower.ContainsKey("islocal")) t.isLocal = (bool)lower["islocal"];
        return t;
    }

    object Arg(string key)
    {
        return args.ContainsKey(key) ? args[key] : null;
    }

    void Halt()
    {
        done = true;
        Destroy(this);
    }

    void Update()
    {
        if (done) return;
        if (!begun)
        {
            delay -= Time.deltaTime;
            if (delay > 0f) return;
            begun = true;
            Begin();
        }

        elapsed += Time.deltaTime;
        if (elapsed >= time)
        {
            Finish();
            return;
        }
        // Eases out: fast at first, slowing into the end.
        float t = 1f - System.MathF.Pow(2f, -10f * elapsed / time);
        Set(from + (to - from) * t);
        Send("onupdate");
    }

    void Begin()
    {
        from = Get();
        to = from;
        if (kind == Kind.Move)
        {
            if (args.ContainsKey("x")) to.x = System.Convert.ToSingle(args["x"]);
            if (args.ContainsKey("y")) to.y = System.Convert.ToSingle(args["y"]);
        }
        else if (kind == Kind.Scale)
        {
            to = hasFixedEnd ? fixedEnd : (Vector3)Arg("scale");
        }
        else
        {
            Vector3 angles = (Vector3)Arg("rotation");
            to = new Vector3(ShortWay(from.x, angles.x), ShortWay(from.y, angles.y), ShortWay(from.z, angles.z));
        }
    }

    void Finish()
    {
        done = true;
        if (kind == Kind.Rotate)
        {
            Set((Vector3)Arg("rotation"));
        }
        else
        {
            Set(to);
        }
        Send("onupdate");
        Send("oncomplete");
        Destroy(this);
    }

    // Sends the named message to "<name>target" (this object unless given) with "<name>params".
    void Send(string name)
    {
        string method = Arg(name) as string;
        if (string.IsNullOrEmpty(method)) return;
        GameObject receiver = Arg(name + "target") as GameObject;
        if (receiver == null) receiver = gameObject;
        receiver.SendMessage(method, Arg(name + "params"), SendMessageOptions.DontRequireReceiver);
    }

    Vector3 Get()
    {
        if (kind == Kind.Scale) return transform.localScale;
        if (kind == Kind.Rotate) return isLocal ? transform.localEulerAngles : transform.eulerAngles;
        return isLocal ? transform.localPosition : transform.position;
    }

    void Set(Vector3 v)
    {
        if (kind == Kind.Scale)
        {
            transform.localScale = v;
        }
        else if (kind == Kind.Rotate)
        {
            if (isLocal) transform.localEulerAngles = v;
            else transform.eulerAngles = v;
        }
        else if (isLocal)
        {
            transform.localPosition = v;
        }
        else
        {
            transform.position = v;
        }
    }

    static float ShortWay(float from, float to)
    {
        float d = (to - from) % 360f;
        if (d > 180f) d -= 360f;
        if (d < -180f) d += 360f;
        return from + d;
    }
}
