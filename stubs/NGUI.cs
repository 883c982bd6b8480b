// Stand-in for the NGUI interface kit: widgets hold what the screen would show (nothing is drawn),
// and tweens really move, scale, fade and colour their object over game time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1;
    public Color color = new Color(1, 1, 1, 1);
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISpriteData
{
    public string name;
    public int width, height;
}

public class UIAtlas : Object
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName;
    public int width, height;

    public UISpriteData GetAtlasSprite() { return atlas.spriteList.FirstOrDefault(s => s.name == spriteName); }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UI2DSprite : UIWidget
{
    public Sprite sprite2D;
}

// Its frames are art, which is not rebuilt: there is nothing to rewind.
public class UI2DSpriteAnimation : MonoBehaviour
{
    public void ResetToBeginning() { }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

// Plays once, from 'from' to 'to' over duration seconds of game time, then disables itself and
// calls onFinished, where the scene hands on what a finished tween starts.
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear }

    public Method method;
    public float duration = 1;
    /// <summary>
    /// A single delegate here, where NGUI keeps a list of EventDelegate callbacks.
    /// </summary>
    public System.Action onFinished;
    float factor;

    /// <summary>
    /// This stub steps by Time.deltaTime and plays only once. NGUI's tweens, by default, ignore the
    /// time scale, and they also support a start delay and loop or ping-pong styles, which this
    /// stub does not have.
    /// </summary>
    void Update()
    {
        factor = System.Math.Min(1, factor + Time.deltaTime / duration);
        Sample(factor);
        if (factor < 1) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }

    protected abstract void Sample(float factor);

    public void PlayForward() { enabled = true; }

    public void ResetToBeginning()
    {
        factor = 0;
        Sample(0);
    }

    protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
    {
        T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
        tween.duration = duration;
        tween.factor = 0;
        tween.enabled = true;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = Begin<TweenScale>(go, duration);
        tween.from = go.transform.localScale;
        tween.to = scale;
        return tween;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 1;

    protected override void Sample(float factor) { gameObject.GetComponent<UIWidget>().alpha = from + (to - from) * factor; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Begin<TweenAlpha>(go, duration);
        tween.from = go.GetComponent<UIWidget>().alpha;
        tween.to = alpha;
        return tween;
    }
}

public class TweenColor : UITweener
{
    public Color from, to;

    protected override void Sample(float factor) { gameObject.GetComponent<UIWidget>().color = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor tween = Begin<TweenColor>(go, duration);
        tween.from = go.GetComponent<UIWidget>().color;
        tween.to = color;
        return tween;
    }
}
