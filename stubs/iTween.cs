// Stand-in for the iTween animation plugin, which no registry serves: a small replacement, not
// iTween's code. Each tween is a component that moves, scales, turns or shakes its transform
// linearly over the engine's frames; a newer tween of the same kind on an object replaces the older.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
    string kind;
    Func<Transform, Vector3> get;
    Action<Transform, Vector3> set;
    Vector3 from, to, by;
    float time = 1, delay, elapsed;
    bool relative, pingPong, shake, begun;
    int frames;

    public static Hashtable Hash(params object[] args)
    {
        var hash = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
        return hash;
    }

    public static void MoveTo(GameObject target, Vector3 position, float time) => Begin(target, "move", time).to = position;
    public static void ScaleTo(GameObject target, Vector3 scale, float time) => Begin(target, "scale", time).to = scale;
    public static void MoveBy(GameObject target, Hashtable args) => By(target, "move", args, 1);
    public static void RotateBy(GameObject target, Hashtable args) => By(target, "rotate", args, 360);

    public static void ShakeScale(GameObject target, Vector3 amount, float time)
    {
        var tween = Begin(target, "shake", time);
        tween.shake = true;
        tween.by = amount;
    }

    static void By(GameObject target, string kind, Hashtable args, float unit)
    {
        float Get(string key, float otherwise) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
        var tween = Begin(target, kind, Get("time", 1));
        tween.relative = true;
        tween.by = new Vector3(Get("x", 0), Get("y", 0), Get("z", 0)) * unit;
        tween.delay = Get("delay", 0);
        // Only the string "pingPong" under the exact key "loopType" turns looping on here, whereas
        // iTween also accepts its LoopType enum.
        tween.pingPong = (args["loopType"] as string) == "pingPong";
    }

    static iTween Begin(GameObject target, string kind, float time)
    {
        var tween = target.components.OfType<iTween>().FirstOrDefault(t => t.kind == kind) ?? target.AddComponent<iTween>();
        tween.kind = kind;
        tween.time = time;
        tween.delay = tween.elapsed = 0;
        tween.relative = tween.pingPong = tween.shake = tween.begun = false;
        tween.enabled = true;
        if (kind == "move") { tween.get = t => t.position; tween.set = (t, v) => t.position = v; }
        else if (kind == "rotate") { tween.get = t => t.eulerAngles; tween.set = (t, v) => t.eulerAngles = v; }
        else { tween.get = t => t.localScale; tween.set = (t, v) => t.localScale = v; }
        return tween;
    }

    void Update()
    {
        if ((delay -= Time.deltaTime) > 0) return;
        if (!begun)
        {
            begun = true;
            from = get(transform);
            if (relative) to = from + by;
        }
        elapsed += Time.deltaTime;
        float part = Math.Min(elapsed / time, 1);
        // The shake flips between adding and subtracting by on alternate frames, where iTween
        // shakes by random offsets.
        if (shake) set(transform, part < 1 ? from + by * (frames++ % 2 == 0 ? 1 : -1) : from);
        else set(transform, from + (to - from) * part);
        if (part < 1) return;
        if (!pingPong) enabled = false;
        else
        {
            elapsed = 0;
            (from, to) = (to, from);
        }
    }
}
