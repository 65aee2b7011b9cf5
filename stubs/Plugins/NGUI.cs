/*
 * Stand-in for the NGUI interface library, written from how the game's scripts call it. Widgets
 * hold what they are given (nothing is drawn); tweens and springs move their values over game
 * frames and report when they finish; grids and tables lay out their children.
 */
using UnityEngine;
using StandIn;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public int depth;
    public Pivot pivot = Pivot.Center;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
    public UIFont font;
    public int lineWidth;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = string.Empty;

    public void UpdateUVs(bool force) { }

    public void Update() { }
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite
{
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Material material;

    /// <summary>The texture of the widget's material.</summary>
    public Texture mainTexture
    {
        get { return material != null ? material.mainTexture : null; }
        set
        {
            if (material == null) material = new Material(null);
            material.mainTexture = value;
        }
    }
}

public class UIFont : MonoBehaviour { }

public class UIAtlas : MonoBehaviour { }

public class UIPanel : MonoBehaviour { }

public class UIInput : MonoBehaviour
{
    public string text = string.Empty;
    public UILabel label;
    public bool selected;
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
}

/// <summary>Places the active children in a row, one cell width apart.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(cellWidth * index++, 0f, child.localPosition.z);
        }
    }
}

/// <summary>Places the active children in a row, padding.x apart, in the order they are held.</summary>
public class UITable : MonoBehaviour
{
    public Vector2 padding = new Vector2(90f, 0f);

    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(padding.x * index++, 0f, child.localPosition.z);
        }
    }
}

/// <summary>A scrolling panel: letting go of it ends a drag and calls onDragFinished.</summary>
public class UIDraggablePanel : MonoBehaviour
{
    public delegate void OnDragFinished();

    public OnDragFinished onDragFinished;

    void OnPress(bool isPressed)
    {
        if (!isPressed && onDragFinished != null) onDragFinished();
    }
}

/// <summary>
/// Moves a value from "from" to "to" over duration seconds of real time, forward or back; at
/// the end it sends callWhenFinished to eventReceiver; with none set, nothing is notified.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float factor;
    float direction = 1f;

    public void Play(bool forward)
    {
        direction = forward ? 1f : -1f;
        enabled = true;
    }

    void Update()
    {
        float delta = ignoreTimeScale ? EngineHost.realDeltaTime : Time.deltaTime;
        factor += duration > 0f ? direction * delta / duration : direction;
        if (style == Style.Loop && factor > 1f) factor -= 1f;
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = factor > 1f ? 2f - factor : -factor;
            direction = -direction;
        }
        bool finished = style == Style.Once && (factor >= 1f || factor <= 0f);
        factor = Mathf.Clamp01(factor);
        Sample(method == Method.EaseIn ? factor * factor : method == Method.EaseOut ? 1f - (1f - factor) * (1f - factor) : factor);
        if (finished)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    protected abstract void Sample(float f);

    /// <summary>Adds the tween to go, or reuses the one there, and plays it from the start.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.factor = 0f;
        tween.direction = 1f;
        tween.enabled = true;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f) { transform.localPosition = from + (to - from) * f; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float f) { transform.localRotation = Quaternion.Euler(from + (to - from) * f); }
}

/// <summary>Colours the widget on its object.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    protected override void Sample(float f)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = Color.Lerp(from, to, f);
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Begin<TweenColor>(go, duration);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.color : Color.white;
        tween.to = color;
        return tween;
    }
}

/// <summary>Fades the alpha of the widget on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void Sample(float f)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, from + (to - from) * f);
    }
}

/// <summary>Pulls the local position toward target, faster with more strength, then switches off.</summary>
public class SpringPosition : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool ignoreTimeScale;

    void Update()
    {
        float delta = ignoreTimeScale ? EngineHost.realDeltaTime : Time.deltaTime;
        float t = 1f - (float)System.Math.Exp(-strength * delta);
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, t);
        if (Vector3.Distance(transform.localPosition, target) < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public static class NGUITools
{
    /// <summary>The object's box collider, added when it has none.</summary>
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        return box != null ? box : go.AddComponent<BoxCollider>();
    }
}
