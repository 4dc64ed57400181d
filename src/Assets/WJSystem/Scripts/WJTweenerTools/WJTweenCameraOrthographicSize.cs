/*
 * Animates a camera's orthographic size between two values over a duration, using linear, ease-in
 * or ease-out curves. Each Play overload sets the endpoints, snaps the camera to the start size
 * and resets the factor. Update then advances a 0 to 1 factor every frame until it reaches 1 and
 * stops. The duration overloads take their endpoints from fromSize and toSize, and the isForward
 * overload can reverse them.
 */
using UnityEngine;

public class WJTweenCameraOrthographicSize : MonoBehaviour
{
    public enum Method : byte
    {
        Linear,
        SpeedUp,
        SpeedDown,
    }

    public Camera mCamera;
    public Method method;
   
    protected Transform mTransform;

    protected bool isPlay;
    protected float factor;
    protected float tempFactor;
    protected float factorSpeed;

    public float fromSize;
    public float toSize;

    protected float from;
    protected float to;

    protected float tempSize;    

    private const float PI = 3.1415926f;
    private const float PI2 = PI / 2.0f;

    void Update()
    {
        if (isPlay)
        {
            // factorSpeed is 1/duration, so a 2 second tween adds deltaTime/2 per frame; clamping
            // stops the last step at exactly 1.
            factor += Time.deltaTime * factorSpeed;
            factor = Mathf.Clamp01(factor);

            switch (method)
            {
                case Method.Linear: { tempFactor = factor; break; }
                // At factor 0.5, SpeedUp gives 1 - cos(π/4) ≈ 0.29 and SpeedDown gives sin(π/4) ≈
                // 0.71.
                case Method.SpeedUp: { tempFactor = 1 - Mathf.Cos(PI2 * factor); break; }
                case Method.SpeedDown: { tempFactor = Mathf.Sin(PI2 * factor); break; }
            }

            tempSize = (1 - tempFactor) * from + tempFactor * to;

            mCamera.orthographicSize = tempSize;

            // Every curve maps 1 to about 1, so the last frame sets the size to the target within
            // float error before stopping.
            if (factor >= 1.0f)
            {
                isPlay = false;
                factor = 0;
            }
        }
    }

    public void Play(float from, float to, float duration)
    {
        this.from = from;
        this.to = to;

        mCamera.orthographicSize = from;

        isPlay = true;
        factor = 0;
        factorSpeed = 1.0f / duration;
    }

    public void Play(float duration, bool isForward)
    {
        if (isForward)
        {
            from = fromSize;
            to = toSize;

        }
        else
        {
            from = toSize;
            to = fromSize;
        }
        
        mCamera.orthographicSize = from;

        isPlay = true;
        factor = 0;
        factorSpeed = 1.0f / duration;
    }

    public void Play(float duration)
    {
        from = fromSize;
        to = toSize;

        mCamera.orthographicSize = from;

        isPlay = true;
        factor = 0;
        factorSpeed = 1.0f / duration;
    }
}
