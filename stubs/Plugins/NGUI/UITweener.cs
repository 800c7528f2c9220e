// Stand-in for NGUI UITweener, TweenColor: keep what is set on them (the game does not wait on them).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }
	public Style style = Style.Once;
	public float duration = 1f;
}

/// <summary>
/// Nothing is animated here; NGUI's TweenColor changes the colour over its duration.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;
}
