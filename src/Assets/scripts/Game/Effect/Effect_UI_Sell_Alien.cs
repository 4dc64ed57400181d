/*
 * Floating sell readout. SetInfo fills the experience and count labels. Play then raises the
 * object by upDis while both labels fade toward toColorAlpha over the same duration, and returns
 * the object to the pool afterwards.
 */
using UnityEngine;

public class Effect_UI_Sell_Alien : Effect
{
	public UILabel label_Exp;
	public UILabel label_SellCount;
	public WJTweenPosition mWJTweenPosition;
	public WJTweenColor mWJTweenColor_Exp;
	public WJTweenColor mWJTweenColor_SellCount;

    [Range(0.0f, 1f)]
    public float toColorAlpha = 0.1f;
    public float upDis = 200;

	public void SetInfo(string exp, string sellCountStr)
	{
		label_Exp.text = exp + " xp";
		label_SellCount.text = sellCountStr;
	}

	public void Play(float duration)
	{
        mWJTweenPosition.method = WJTweener.Method.SpeedUp;
		mWJTweenPosition.Play(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + upDis, transform.localPosition.z), duration);

        // Alpha goes back to 1 first, because a recycled object can still carry the faded colour
        // from its last play.
        label_Exp.color = new Color(label_Exp.color.r, label_Exp.color.g, label_Exp.color.b, 1);
        label_SellCount.color = new Color(label_SellCount.color.r, label_SellCount.color.g, label_SellCount.color.b, 1);

        mWJTweenColor_Exp.method = WJTweenColor.Method.SpeedUp;
        mWJTweenColor_Exp.Play(label_Exp.color, new Color(label_Exp.color.r, label_Exp.color.g, label_Exp.color.b, toColorAlpha), duration);

        mWJTweenColor_SellCount.method = WJTweenColor.Method.SpeedUp;
        mWJTweenColor_SellCount.Play(label_SellCount.color, new Color(label_SellCount.color.r, label_SellCount.color.g, label_SellCount.color.b, toColorAlpha), duration);

        // The extra 0.05 s lets the tweens end before recycling, so a duration of 1 recycles at
        // 1.05 s.
        StartCoroutine(DelayRecycle(duration + 0.05f));
	}
}
