// Stand-in for the NGUI plug-in (global namespace, like NGUI). Nothing is drawn: the widgets keep
// their values (label text, sprite name, input value, colors, sizes, depths) so the console
// player can print them. UIGrid/UITable lay their children out; tweens move values over time.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] int mDepth;

    public Color color { get => mColor; set => mColor = value; }
    public float alpha { get => mColor.a; set => mColor.a = value; }
    public int width { get => mWidth; set => mWidth = Math.Max(2, value); }
    public int height { get => mHeight; set => mHeight = Math.Max(2, value); }
    public int depth { get => mDepth; set => mDepth = value; }
    public virtual Texture mainTexture { get => null; set { } }
    public virtual Material material { get => null; set { } }

    /// <summary>Anchors are not computed in the stand-in.</summary>
    public void SetAnchor(GameObject go, int left, int bottom, int right, int top) { }
    public void UpdateAnchors() { }
    /// <summary>
    /// Does nothing here, unlike NGUI, where it resizes the widget to the native size of its sprite
    /// or texture.
    /// </summary>
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] bool mApplyGradient;
    [SerializeField] Color mGradientTop = Color.white;
    [SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);

    public string text { get => mText; set => mText = value ?? ""; }
    public int fontSize { get => mFontSize; set => mFontSize = value; }
    public Effect effectStyle { get => mEffectStyle; set => mEffectStyle = value; }
    public Color effectColor { get => mEffectColor; set => mEffectColor = value; }
    public bool applyGradient { get => mApplyGradient; set => mApplyGradient = value; }
    public Color gradientTop { get => mGradientTop; set => mGradientTop = value; }
    public Color gradientBottom { get => mGradientBottom; set => mGradientBottom = value; }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    public string spriteName { get => mSpriteName; set => mSpriteName = value ?? ""; }
}

public class UITexture : UIWidget
{
    [SerializeField] Texture mTexture;
    [SerializeField] Material mMaterial;
    public override Texture mainTexture { get => mTexture; set => mTexture = value; }
    public override Material material { get => mMaterial; set => mMaterial = value; }
}

/// <summary>An input field: value is the typed text; its label shows the value (or defaultText when empty).</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int characterLimit;
    [SerializeField] string mDefaultText;
    [SerializeField] string mValue = "";

    public string defaultText { get => mDefaultText ?? ""; set { mDefaultText = value; UpdateLabel(); } }

    public string value
    {
        get => mValue;
        set
        {
            value = value ?? "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            mValue = value;
            UpdateLabel();
        }
    }

    void Awake()
    {
        if (label == null) label = GetComponentInChildren<UILabel>(true);
        if (mDefaultText == null) mDefaultText = label != null && mValue.Length == 0 ? label.text : "";
        UpdateLabel();
    }

    void UpdateLabel()
    {
        if (label != null) label.text = mValue.Length > 0 ? mValue : defaultText;
    }
}

public class UIButton : MonoBehaviour
{
    [SerializeField] bool mIsEnabled = true;
    /// <summary>A disabled button ignores taps (its collider, if any, is switched off too).</summary>
    public bool isEnabled
    {
        get => mIsEnabled && enabled;
        set
        {
            mIsEnabled = value;
            var c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
        }
    }
}

/// <summary>Turns NGUI's messages on its object into delegate calls.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void ObjectDelegate(GameObject go, GameObject obj);

    public object parameter;
    public VoidDelegate onSubmit, onClick, onDoubleClick;
    public BoolDelegate onHover, onPress, onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;

    void OnSubmit() => onSubmit?.Invoke(gameObject);
    void OnClick() => onClick?.Invoke(gameObject);
    void OnDoubleClick() => onDoubleClick?.Invoke(gameObject);
    void OnHover(bool isOver) => onHover?.Invoke(gameObject, isOver);
    void OnPress(bool isPressed) => onPress?.Invoke(gameObject, isPressed);
    void OnSelect(bool selected) => onSelect?.Invoke(gameObject, selected);
    void OnScroll(float delta) => onScroll?.Invoke(gameObject, delta);
    void OnDrag(Vector2 delta) => onDrag?.Invoke(gameObject, delta);
    void OnDrop(GameObject go) => onDrop?.Invoke(gameObject, go);

    public static UIEventListener Get(GameObject go)
    {
        var l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }
}

/// <summary>Places its active children in cells, in child order.</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() => Reposition();
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        int i = 0;
        foreach (Transform t in transform)
        {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            int line = maxPerLine > 0 ? i / maxPerLine : 0, pos = maxPerLine > 0 ? i % maxPerLine : i;
            var z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * pos, 0f - cellHeight * line, z)
                : new Vector3(cellWidth * line, 0f - cellHeight * pos, z);
            i++;
        }
    }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }
}

/// <summary>Places its active children in rows of `columns` (0: one row), sized by their widgets.</summary>
public class UITable : MonoBehaviour
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() => Reposition();
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        float x = 0, y = 0, rowHeight = 0;
        int col = 0;
        foreach (Transform t in transform)
        {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            var w = t.GetComponent<UIWidget>();
            float width = w != null ? w.width : 0, height = w != null ? w.height : 0;
            t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
            x += width + padding.x * 2;
            rowHeight = Math.Max(rowHeight, height + padding.y * 2);
            if (columns > 0 && ++col >= columns) { col = 0; x = 0; y -= rowHeight; rowHeight = 0; }
        }
    }
}

public class UIScrollView : MonoBehaviour
{
    /// <summary>
    /// All three do nothing here, unlike NGUI, where they move the scrolled content and update its
    /// scroll bars.
    /// </summary>
    public void ResetPosition() { }
    public void UpdatePosition() { }
    public void UpdateScrollbars() { }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public float value { get => mValue; set => mValue = Mathf.Clamp01(value); }
}

public class UIScrollBar : UIProgressBar
{
    [SerializeField] float mSize = 1f;
    public float barSize { get => mSize; set => mSize = Mathf.Clamp01(value); }
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    public float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }
    public int depth { get => mDepth; set => mDepth = value; }
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 640;
    /// <summary>
    /// Fixed at 1 and manualHeight here, unlike NGUI, where both follow the screen height and the
    /// root's scaling style.
    /// </summary>
    public float pixelSizeAdjustment => 1f;
    public int activeHeight => manualHeight;
}

/// <summary>NGUI's event camera. Engine.Click sets lastHit/hoveredObject/selectedObject.</summary>
public class UICamera : MonoBehaviour
{
    public static RaycastHit lastHit;
    public static GameObject hoveredObject;
    public static GameObject selectedObject;
}

/// <summary>
/// Both have no behaviour here, unlike NGUI, where they keep a widget placed on or stretched over
/// the screen or another widget.
/// </summary>
public class UIAnchor : MonoBehaviour { }
public class UIStretch : MonoBehaviour { }

/// <summary>Runs while enabled: moves tweenFactor 0→1 over duration (after delay) and applies it, then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay;
    [SerializeField] float mFactor;
    [SerializeField] int mDirection = 1;
    [SerializeField] float mDelayLeft;

    public float tweenFactor { get => mFactor; set { mFactor = Mathf.Clamp01(value); Sample(mFactor, false); } }
    public int direction => mDirection;

    void OnEnable() => mDelayLeft = delay;

    void Update()
    {
        float dt = Time.deltaTime;
        if (mDelayLeft > 0) { mDelayLeft -= dt; return; }
        mFactor += (duration > 0 ? dt / duration : 1f) * mDirection;
        bool finished = false;
        if (style == Style.Loop && mFactor > 1f) mFactor -= 1f;
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) { mFactor = Mathf.Clamp01(mFactor); mDirection = -mDirection; }
        else if (mFactor > 1f || mFactor < 0f) { mFactor = Mathf.Clamp01(mFactor); finished = true; }
        Sample(mFactor, finished);
        if (finished) enabled = false;
    }

    public void Sample(float factor, bool isFinished) => OnUpdate(Mathf.Clamp01(factor), isFinished);
    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play() => Play(true);
    public void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        mDelayLeft = delay;
        enabled = true;
    }
    public void PlayForward() => Play(true);
    public void PlayReverse() => Play(false);
    public void ResetToBeginning() { mFactor = mDirection < 0 ? 1f : 0f; Sample(mFactor, false); }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        var t = go.GetComponent<T>() ?? go.AddComponent<T>();
        t.duration = duration;
        t.mFactor = 0;
        t.mDirection = 1;
        t.style = Style.Once;
        t.enabled = true;
        return t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get => transform.localScale; set => transform.localScale = value; }
    protected override void OnUpdate(float factor, bool isFinished) => value = Vector3.LerpUnclamped(from, to, factor);

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        var t = Begin<TweenScale>(go, duration);
        t.from = t.value;
        t.to = scale;
        if (duration <= 0) { t.Sample(1f, true); t.enabled = false; }
        return t;
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component => go == null ? null : go.GetComponentInParent<T>();
    public static T FindInParents<T>(Transform trans) where T : Component => trans == null ? null : trans.gameObject.GetComponentInParent<T>();
    public static void SetActive(GameObject go, bool state) { if (go) go.SetActive(state); }

    public static GameObject AddChild(GameObject parent)
    {
        var go = new GameObject();
        if (parent != null) Attach(go, parent);
        return go;
    }

    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null) Attach(go, parent);
        return go;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        var t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    public static void Destroy(UnityEngine.Object obj)
    {
        if (!obj) return;
        if (obj is GameObject go) go.transform.parent = null;
        UnityEngine.Object.Destroy(obj);
    }
}

public static class NGUIDebug
{
    public static void Log(params object[] objs) => Debug.Log(string.Join(", ", objs.Select(o => o?.ToString() ?? "null")));
}
