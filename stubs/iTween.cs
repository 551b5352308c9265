// Stand-in for the iTween library: tweens an object's SpriteRenderer alpha, its position or its scale
// over scaled time, linearly. "time" 0 sets the end value at once; "delay" waits first.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each call adds an iTween component that tweens a SpriteRenderer's alpha, a position or a scale
/// toward the value in args, and Update steps it until it finishes. No "easetype" is read, so every
/// tween is linear, unlike iTween, whose default ease is easeOutExpo.
/// </summary>
public class iTween : MonoBehaviour
{
    public enum EaseType { linear }

    enum Kind { Fade, Move, Scale }

    Kind kind;
    Hashtable args;
    float startAt, time;
    bool begun;
    float fromAlpha;
    Vector3 from;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void FadeTo(GameObject target, Hashtable args) => Launch(target, Kind.Fade, args);
    public static void MoveTo(GameObject target, Hashtable args) => Launch(target, Kind.Move, args);
    public static void ScaleTo(GameObject target, Hashtable args) => Launch(target, Kind.Scale, args);

    static void Launch(GameObject target, Kind kind, Hashtable args)
    {
        // A new tween of a kind replaces the one running on the object.
        foreach (iTween running in target.components.FindAll(c => c is iTween t && t.kind == kind)) DestroyImmediate(running);
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number(args, "time", 1);
        tween.startAt = Time.time + Number(args, "delay", 0);
        if (tween.time <= 0 && tween.startAt <= Time.time) tween.Step();
    }

    static float Number(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

    bool Local => args.ContainsKey("islocal") && (bool)args["islocal"];

    void Update()
    {
        if (Time.time >= startAt) Step();
    }

    void Step()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        if (!begun)
        {
            begun = true;
            fromAlpha = sprite != null ? sprite.color.a : 1;
            from = kind == Kind.Scale ? transform.localScale : Local ? transform.localPosition : transform.position;
        }
        float k = time <= 0 ? 1 : Mathf.Clamp01((Time.time - startAt) / time);
        if (kind == Kind.Fade && sprite != null)
        {
            Color c = sprite.color;
            c.a = Mathf.Lerp(fromAlpha, Number(args, "alpha", 0), k);
            sprite.color = c;
        }
        else if (kind == Kind.Scale) transform.localScale = Vector3.Lerp(from, (Vector3)args["scale"], k);
        else if (kind == Kind.Move && Local) transform.localPosition = Vector3.Lerp(from, (Vector3)args["position"], k);
        else if (kind == Kind.Move) transform.position = Vector3.Lerp(from, (Vector3)args["position"], k);
        if (k >= 1) DestroyImmediate(this);
    }
}
