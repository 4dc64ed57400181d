/*
 * Fades the colour of a UISprite or UILabel on the same GameObject between two colours over a
 * duration, using linear, ease-in or ease-out curves. Play sets the endpoints and applies the
 * start colour at once. Update then advances a clamped 0 to 1 factor by deltaTime/duration and
 * writes the blended colour until the factor reaches 1.
 */
using UnityEngine;

[AddComponentMenu("WJ_Script/Tween/WJTweenColor")]
public class WJTweenColor : MonoBehaviour 
{
    public enum Method : byte
    {
        Linear,
        SpeedUp,
        SpeedDown,
    }

    public enum Type : byte
    {
        Sprite,
        Label,
    }

    public Method method;
    public Type type;

   
    private UISprite mSprite;
    private UILabel mLabel;

    private bool isPlay;

    private float factor;
    private float tempFactor;
    private float factorSpeed;

    public Color fromColor = Color.white;
    public Color toColor = Color.white;

    private Color from;
    private Color to;

    private Color tempColor;

    private const float PI = 3.1415926f;
    private const float PI2 = PI / 2.0f;

    void Awake()
    {
        // Only the component matching type is fetched here, so changing type after Awake leaves
        // the needed reference unset.
        if (type == Type.Sprite)
        {
            mSprite = gameObject.GetComponent<UISprite>();

            if (mSprite == null)
            {
                Debug.LogError("Error : mSprite == null !");
            }
        }
        else if(type == Type.Label)
        {
            mLabel = gameObject.GetComponent<UILabel>();

            if (mLabel == null)
            {
                Debug.LogError("Error : mLabel == null !");
            }
        }
    }

    void Update()
    {
        if (isPlay)
        {
            factor += Time.deltaTime * factorSpeed;
            factor = Mathf.Clamp01(factor);

            switch (method)
            {
                case Method.Linear: { tempFactor = factor; break; }
                // At factor 0.5, SpeedUp gives about 0.29 and SpeedDown about 0.71, so SpeedUp
                // changes slowly at first and SpeedDown changes fast at first.
                case Method.SpeedUp: { tempFactor = 1 - Mathf.Cos(PI2 * factor); break; }
                case Method.SpeedDown: { tempFactor = Mathf.Sin(PI2 * factor); break; }
            }

            // Each RGBA channel is blended separately; halfway between white and black with Linear
            // gives (0.5, 0.5, 0.5, 1).
            tempColor = (1 - tempFactor) * from + tempFactor * to;

            // The factor is reset before the write below, but tempColor already holds this frame's
            // end colour, so the final colour is still applied.
            if (factor >= 1.0f)
            {
                isPlay = false;
                factor = 0;
            }
            
            if (type == Type.Sprite)
            {
                mSprite.color = tempColor;
            }
            else if (type == Type.Label)
            {
                mLabel.color = tempColor;
            }
        }
    }

    public void Play(Color from ,Color to ,float duration)
    {
        this.from = from;
        this.to = to;

        if (type == Type.Sprite)
        {
            mSprite.color = from;
        }
        else if (type == Type.Label)
        {
            mLabel.color = from;
        }

        isPlay = true;

        factor = 0;
        factorSpeed = 1.0f / duration;
    }

    public void Play(float duration, bool isForward)
    {
        if (isForward)
        {
            from = fromColor;
            to = toColor;
        }
        else
        {
            // With isForward false the inspector colours are swapped, so the fade runs from
            // toColor back to fromColor.
            from = toColor;
            to = fromColor;
        }

        if (type == Type.Sprite)
        {
            mSprite.color = from;
        }
        else if (type == Type.Label)
        {
            mLabel.color = from;
        }

        isPlay = true;

        factor = 0;
        factorSpeed = 1.0f / duration;
    }

    public void Play(float duration)
    {
        from = fromColor;
        to = toColor;

        if (type == Type.Sprite)
        {
            mSprite.color = from;
        }
        else if (type == Type.Label)
        {
            mLabel.color = from;
        }

        isPlay = true;

        factor = 0;
        factorSpeed = 1.0f / duration;
    }


}
