/*
 * Stand-in for the iTween animation library, written from how the game's scripts call it. A tween
 * is a component on the tweened object that moves, turns, scales or fades over "time" seconds of
 * game time after "delay", then sends "oncomplete" (with "oncompleteparams") to
 * "oncompletetarget" or the tweened object. A new tween of the same kind on an object replaces the
 * one running. A "path" names scene data that is not here: it is only carried, and the tween
 * just takes its time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInOutCirc }

    string kind;
    Hashtable args;
    float elapsed;
    float time;
    float delay;
    Vector3 start;
    Vector3 end;
    bool stopped;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", args, false); }

    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, "move", args, true); }

    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", args, false); }

    /// <summary>Amounts are whole turns.</summary>
    public static void RotateBy(GameObject target, Hashtable args) { Launch(target, "rotate", args, true); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", args, false); }

    public static void AudioTo(GameObject target, float volume, float pitch, float time)
    {
        Launch(target, "audio", Hash("x", volume, "y", pitch, "time", time), false);
    }

    static float Number(Hashtable args, string key, float otherwise)
    {
        return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise;
    }

    static void Launch(GameObject target, string kind, Hashtable args, bool relative)
    {
        foreach (iTween running in target.GetComponents<iTween>())
        {
            if (running.kind == kind && !running.stopped)
            {
                running.stopped = true;
                Destroy(running);
            }
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.args = args;
        tween.time = Number(args, "time", 1f);
        tween.delay = Number(args, "delay", 0f);
        Transform t = target.transform;
        AudioSource audio = target.GetComponent<AudioSource>();
        tween.start = kind == "move" ? t.position : kind == "rotate" ? t.eulerAngles
            : kind == "scale" ? t.localScale : new Vector3(audio != null ? audio.volume : 0f, audio != null ? audio.pitch : 0f, 0f);
        Vector3 amount = new Vector3(Number(args, "x", 0f), Number(args, "y", 0f), Number(args, "z", 0f));
        if (args.ContainsKey("path")) tween.end = tween.start;
        else if (relative) tween.end = tween.start + (kind == "rotate" ? amount * 360f : amount);
        else tween.end = new Vector3(Number(args, "x", tween.start.x), Number(args, "y", tween.start.y), Number(args, "z", tween.start.z));
    }

    void Update()
    {
        if (stopped) return;
        // Game time is always used here. iTween also reads an "ignoretimescale" argument, which
        // this stub does not.
        elapsed += Time.deltaTime;
        if (elapsed < delay) return;
        // Progress is linear whatever "easetype" says, whereas iTween eases by that argument and
        // uses easeOutExpo when none is given.
        float f = time > 0f ? Mathf.Clamp01((elapsed - delay) / time) : 1f;
        Apply(f);
        if (f < 1f) return;
        stopped = true;
        Destroy(this);
        if (args.ContainsKey("oncomplete"))
        {
            GameObject receiver = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
            receiver.SendMessage((string)args["oncomplete"], args["oncompleteparams"], SendMessageOptions.DontRequireReceiver);
        }
    }

    void Apply(float f)
    {
        Vector3 value = start + (end - start) * f;
        switch (kind)
        {
            case "move":
                transform.position = value;
                break;
            case "rotate":
                Vector3 angles = new Vector3(Mathf.LerpAngle(start.x, end.x, f), Mathf.LerpAngle(start.y, end.y, f), Mathf.LerpAngle(start.z, end.z, f));
                if (Math.Abs((end - start).x) >= 360f || Math.Abs((end - start).y) >= 360f || Math.Abs((end - start).z) >= 360f) angles = value;
                transform.eulerAngles = angles;
                break;
            case "scale":
                transform.localScale = value;
                break;
            default:
                AudioSource audio = GetComponent<AudioSource>();
                if (audio != null)
                {
                    audio.volume = value.x;
                    audio.pitch = value.y;
                }
                break;
        }
    }
}

/// <summary>
/// A tween set up on an object: Values hold its arguments, type says which tween Play starts.
/// </summary>
public class iTweenEvent : MonoBehaviour
{
    public enum TweenType { MoveTo, RotateTo, RotateBy }

    public string tweenName = string.Empty;
    public bool playAutomatically = true;
    public TweenType type = TweenType.MoveTo;

    Dictionary<string, object> values = new Dictionary<string, object>();

    public Dictionary<string, object> Values { get { return values; } set { values = value; } }

    void Start()
    {
        if (playAutomatically) Play();
    }

    public void Play()
    {
        Hashtable args = new Hashtable();
        foreach (KeyValuePair<string, object> pair in values) args[pair.Key] = pair.Value;
        switch (type)
        {
            case TweenType.MoveTo:
                iTween.MoveTo(gameObject, args);
                break;
            case TweenType.RotateTo:
                iTween.RotateTo(gameObject, args);
                break;
            default:
                iTween.RotateBy(gameObject, args);
                break;
        }
    }
}
