// Stand-in for the iTween plug-in (global namespace). Each tween is a hidden iTween component on
// its target that runs over "time" (or distance / "speed") after "delay", with linear easing,
// and reports through SendMessage: "onstart", "onupdate" (ValueTo passes the value), "oncomplete",
// each with "...target" (default: the tweened object) and "...params". Keys are case-insensitive.
// Supported: MoveTo ("position" or "x"/"y"/"z", "islocal"), ScaleTo ("scale" or x/y/z),
// RotateTo ("rotation" or x/y/z, "islocal"), ValueTo ("from"/"to": float, Vector2/3, Color).
// A new tween of the same kind on an object replaces the running one, as in iTween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, easeInBounce, easeOutBounce,
        easeInOutBounce, easeInBack, easeOutBack, easeInOutBack, easeInElastic, easeOutElastic,
        easeInOutElastic, punch
    }

    /// <summary>
    /// Loop types are declared but never read, so a "looptype" argument is ignored and every tween
    /// runs once; in iTween, loop restarts the tween and pingPong plays it back and forth.
    /// </summary>
    public enum LoopType { none, loop, pingPong }

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return h; }
        for (int i = 0; i < args.Length - 1; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, "move", args);
    public static void MoveTo(GameObject target, Vector3 position, float time) => MoveTo(target, Hash("position", position, "time", time));
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, "scale", args);
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => ScaleTo(target, Hash("scale", scale, "time", time));
    public static void RotateTo(GameObject target, Hashtable args) => Launch(target, "rotate", args);
    public static void ValueTo(GameObject target, Hashtable args) => Launch(target, "value", args);

    public static void Stop(GameObject target)
    {
        if (!target) return;
        foreach (var t in target.GetComponents<iTween>()) t.Kill();
    }
    public static void Stop(GameObject target, string type)
    {
        if (!target) return;
        foreach (var t in target.GetComponents<iTween>()) if (string.Equals(t.kind, type, StringComparison.OrdinalIgnoreCase) || string.Equals(type, t.kind + "to", StringComparison.OrdinalIgnoreCase)) t.Kill();
    }

    static void Launch(GameObject target, string kind, Hashtable raw)
    {
        if (!target) return;
        var args = new Hashtable();
        foreach (DictionaryEntry e in raw) args[e.Key.ToString().ToLowerInvariant()] = e.Value;
        // a new tween replaces a running one of the same kind; value tweens run side by side (iTween's conflict check)
        if (kind != "value") foreach (var old in target.GetComponents<iTween>()) if (old.kind == kind) old.Kill();
        var tw = target.AddComponent<iTween>();
        tw.kind = kind;
        tw.args = args;
        tw.delayLeft = F(args["delay"], 0f);
    }

    // ------------------------------------------------------------------ one running tween

    string kind;
    Hashtable args;
    float delayLeft, duration, elapsed;
    bool started, killed;
    Vector3 fromV, toV;
    Color fromC, toC;
    int valueKind; // 0 float, 1 Vector3, 2 Vector2, 3 Color
    bool local;

    void Kill()
    {
        killed = true;
        Destroy(this);
    }

    static float F(object o, float d) => o == null ? d : Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture);

    void Update()
    {
        if (killed) return;
        if (delayLeft > 0) { delayLeft -= Time.deltaTime; if (delayLeft > 0) return; }
        if (!started) { Begin(); started = true; Callback("onstart"); if (killed) return; }
        elapsed += Time.deltaTime;
        // Progress follows elapsed time directly whatever "easetype" says, while iTween defaults
        // to easeOutExpo; "ignoretimescale" is also never read, so the scaled Time.deltaTime
        // always drives the tween, unlike iTween, which can run on real time.
        float t = duration <= 0 ? 1f : Mathf.Clamp01(elapsed / duration);
        Apply(t);
        if (killed) return;
        if (t >= 1f)
        {
            killed = true;
            Callback("oncomplete");
            Destroy(this);
        }
    }

    void Begin()
    {
        local = args["islocal"] is bool b && b;
        var tr = transform;
        switch (kind)
        {
            case "move":
                fromV = local ? tr.localPosition : tr.position;
                toV = Target(args["position"], fromV, p => local ? p.localPosition : p.position);
                break;
            case "scale":
                fromV = tr.localScale;
                toV = Target(args["scale"], fromV, p => p.localScale);
                break;
            case "rotate":
                fromV = local ? tr.localEulerAngles : tr.eulerAngles;
                toV = Target(args["rotation"], fromV, p => local ? p.localEulerAngles : p.eulerAngles);
                break;
            case "value":
                var from = args["from"]; var to = args["to"];
                if (from is Color c1) { valueKind = 3; fromC = c1; toC = to is Color c2 ? c2 : c1; }
                else if (from is Vector3 v3) { valueKind = 1; fromV = v3; toV = to is Vector3 w3 ? w3 : v3; }
                else if (from is Vector2 v2) { valueKind = 2; fromV = v2; toV = to is Vector2 w2 ? (Vector3)w2 : (Vector3)v2; }
                else { valueKind = 0; fromV = new Vector3(F(from, 0), 0, 0); toV = new Vector3(F(to, 0), 0, 0); }
                break;
        }
        duration = F(args["time"], 1f);
        if (args["time"] == null && args["speed"] != null)
        {
            float speed = F(args["speed"], 0);
            duration = speed > 0 ? Vector3.Distance(fromV, toV) / speed : 0;
        }
    }

    Vector3 Target(object given, Vector3 from, Func<Transform, Vector3> ofTransform)
    {
        Vector3 v = from;
        if (given is Vector3 gv) v = gv;
        else if (given is Vector2 g2) v = g2;
        else if (given is Transform gt && gt) v = ofTransform(gt);
        if (args["x"] != null) v.x = F(args["x"], v.x);
        if (args["y"] != null) v.y = F(args["y"], v.y);
        if (args["z"] != null) v.z = F(args["z"], v.z);
        return v;
    }

    void Apply(float t)
    {
        var tr = transform;
        var v = Vector3.LerpUnclamped(fromV, toV, t);
        switch (kind)
        {
            case "move": if (local) tr.localPosition = v; else tr.position = v; break;
            case "scale": tr.localScale = v; break;
            case "rotate": if (local) tr.localEulerAngles = v; else tr.eulerAngles = v; break;
            case "value":
                object val = valueKind == 0 ? v.x : valueKind == 1 ? v : valueKind == 2 ? (object)(Vector2)v
                    : new Color(fromC.r + (toC.r - fromC.r) * t, fromC.g + (toC.g - fromC.g) * t, fromC.b + (toC.b - fromC.b) * t, fromC.a + (toC.a - fromC.a) * t);
                Callback("onupdate", val, true);
                return;
        }
        Callback("onupdate");
    }

    void Callback(string name) => Callback(name, args[name + "params"], false);

    void Callback(string name, object param, bool isValue)
    {
        var cb = args[name];
        if (cb == null) return;
        if (cb is Delegate d) { d.DynamicInvoke(d.Method.GetParameters().Length == 0 ? new object[0] : new[] { param }); return; }
        var target = args[name + "target"] as GameObject;
        if (!target) target = gameObject;
        if (!target) return;
        target.SendMessage(cb.ToString(), param, SendMessageOptions.DontRequireReceiver);
    }
}
