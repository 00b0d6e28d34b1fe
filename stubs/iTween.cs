// Stand-in for iTween, a tweening plug-in that no registry serves: moves, rotates and scales an
// object over its frames (linear for every ease type), with delays, ping-pong loops and
// oncomplete messages. Camera fades draw on screen only, so they do nothing here.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeOutBack, easeInBounce }
    public enum LoopType { pingPong }

    string kind;
    Hashtable args;
    Vector3 from, to;
    float elapsed;
    bool running;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);

    public static void ScaleFrom(GameObject target, Hashtable args)
    {
        var back = (Hashtable)args.Clone();
        back["scale"] = target.transform.localScale;
        target.transform.localScale = (Vector3)args["scale"];
        Launch(target, "scale", back);
    }

    public static void CameraFadeAdd(Texture2D texture) { }
    public static void CameraFadeFrom(float amount, float time) { }
    public static void CameraFadeTo(float amount, float time) { }

    static void Launch(GameObject target, string kind, Hashtable args)
    {
        var tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
    }

    float Number(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    bool Local => args.ContainsKey("islocal") && (bool)args["islocal"];

    Vector3 Current
    {
        get
        {
            if (kind == "scale") return transform.localScale;
            if (kind == "rotate") return Local ? transform.localEulerAngles : transform.eulerAngles;
            return Local ? transform.localPosition : transform.position;
        }
        set
        {
            if (kind == "scale") transform.localScale = value;
            else if (kind == "rotate" && Local) transform.localEulerAngles = value;
            else if (kind == "rotate") transform.eulerAngles = value;
            else if (Local) transform.localPosition = value;
            else transform.position = value;
        }
    }

    void Begin()
    {
        foreach (var other in GetComponentsInChildren<iTween>())
            if (other != this && other.gameObject == gameObject && other.running && other.kind == kind) Destroy(other);
        running = true;
        elapsed = 0;
        from = Current;
        to = from;
        if (kind == "scale" && args.ContainsKey("scale")) to = (Vector3)args["scale"];
        if (kind == "rotate" && args.ContainsKey("rotation"))
        {
            to = (Vector3)args["rotation"];
            // Turn each angle the short way round.
            to = new Vector3(from.x + Shortest(to.x - from.x), from.y + Shortest(to.y - from.y), from.z + Shortest(to.z - from.z));
        }
        if (kind == "move")
        {
            if (args.ContainsKey("position")) to = (Vector3)args["position"];
            to = new Vector3(Number("x", to.x), Number("y", to.y), Number("z", to.z));
        }
    }

    static float Shortest(float delta) => ((delta % 360) + 540) % 360 - 180;

    void Update()
    {
        float time = Number("time", 1), delay = Number("delay", 0);
        if (!running)
        {
            delay -= Time.deltaTime;
            args["delay"] = delay;
            if (delay > 0) return;
            Begin();
            args["delay"] = 0f;
        }
        elapsed += Time.deltaTime;
        float t = time <= 0 ? 1 : Math.Min(elapsed / time, 1);
        Current = Vector3.Lerp(from, to, t);
        if (t < 1) return;
        if (args.ContainsKey("looptype"))
        {
            (from, to) = (to, from);
            elapsed = 0;
            return;
        }
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            var target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            target.SendMessage((string)args["oncomplete"]);
        }
    }
}
