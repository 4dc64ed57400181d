/*
 * Shows a sale result that floats away. SetInfo fills three labels for experience, sold count and
 * price, hiding any whose value is exactly "0". Play raises the whole object by upDis while fading
 * each label toward toColorAlpha, then starts DelayRecycle 0.05 s after the duration.
 */
using UnityEngine;

public class Effect_Text_Note : Effect
{
    public UILabel label_Exp;
    public UILabel label_SellCount;
    public UILabel label_SellPrice;

    public WJTweenPosition mWJTweenPosition;
    public WJTweenColor mWJTweenColor_Exp;
    public WJTweenColor mWJTweenColor_SellCount;
    public WJTweenColor mWJTweenColor_SellPrice;

    [Range(0, 1.0f)]
    public float toColorAlpha = 0.1f;                          //卖后透明度到toColorAlpha

    public float upDis = 200;                                   //整个浮动的高度

    //设置属性值
    public void SetInfo(string exp, string sellCount, string sellPrice,string weedName)
    {
        //exp
        if (exp.Equals("0"))
        {
            // The test is an exact string match, so "0" hides the label while "00" or "0.0" would
            // show it; a null argument throws at Equals.
            if (label_Exp.gameObject.activeSelf)
            {
                label_Exp.gameObject.SetActive(false);
            }
        }
        else
        {
            label_Exp.text = exp;

            if (!label_Exp.gameObject.activeSelf)
            {
                label_Exp.gameObject.SetActive(true);
            }
        }

        //sellCount
        if (sellCount.Equals("0"))
        {
            if (label_SellCount.gameObject.activeSelf)
            {
                label_SellCount.gameObject.SetActive(false);
            }
        }
        else
        {
            // Example: sellCount "3" with weedName "Rose" shows "3 Rose".
            label_SellCount.text = sellCount + " " + weedName;

            if (!label_SellCount.gameObject.activeSelf)
            {
                label_SellCount.gameObject.SetActive(true);
            }
        }

        //sellPrice
        if (sellPrice.Equals("0"))
        {
            if (label_SellPrice.gameObject.activeSelf)
            {
                label_SellPrice.gameObject.SetActive(false);
            }
        }
        else
        {
            // The price gets the fixed suffix " cash", so "25" is shown as "25 cash".
            label_SellPrice.text = sellPrice + " cash";

            if (!label_SellPrice.gameObject.activeSelf)
            {
                label_SellPrice.gameObject.SetActive(true);
            }
        }
    }

    //播放动画特效,持续duration
    public void Play(float duration)
    {
        //位移动画
        mWJTweenPosition.method = WJTweener.Method.SpeedUp;
        // The move starts from the current local position, so the rise is relative to wherever the
        // caller placed the object.
        mWJTweenPosition.Play(transform.localPosition, new Vector3(transform.localPosition.x, transform.localPosition.y + upDis, transform.localPosition.z), duration);

        //渐变动画
        label_Exp.color = new Color(label_Exp.color.r, label_Exp.color.g, label_Exp.color.b, 1);
        // Like label_Exp above, each label's alpha is reset to 1 first, so every play starts
        // opaque even if an earlier fade left it at toColorAlpha; the fade targets below reuse
        // these reset colors.
        label_SellCount.color = new Color(label_SellCount.color.r, label_SellCount.color.g, label_SellCount.color.b, 1);
        label_SellPrice.color = new Color(label_SellPrice.color.r, label_SellPrice.color.g, label_SellPrice.color.b, 1);

        mWJTweenColor_Exp.method = WJTweenColor.Method.SpeedUp;
        // Each fade keeps RGB and changes only alpha, from 1 to toColorAlpha (0.1 by default),
        // over the same duration as the move; hidden labels are tweened as well.
        mWJTweenColor_Exp.Play(label_Exp.color,new Color(label_Exp.color.r, label_Exp.color.g, label_Exp.color.b,toColorAlpha), duration);

        mWJTweenColor_SellCount.method = WJTweenColor.Method.SpeedUp;
        mWJTweenColor_SellCount.Play(label_SellCount.color, new Color(label_SellCount.color.r, label_SellCount.color.g, label_SellCount.color.b, toColorAlpha), duration);

        mWJTweenColor_SellPrice.method = WJTweenColor.Method.SpeedUp;
        mWJTweenColor_SellPrice.Play(label_SellPrice.color, new Color(label_SellPrice.color.r, label_SellPrice.color.g, label_SellPrice.color.b, toColorAlpha), duration);

        // Recycling is scheduled 0.05 s after the tweens' length.
        StartCoroutine(DelayRecycle(duration + 0.05f));
    }
}
