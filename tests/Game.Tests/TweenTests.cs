// The tweens on objects placed as a scene places them, forward and back. At 8 fps every step is exact;
// values worked out from each tween's code (easing at half time: Up = 1 - cos(pi/4), Down = sin(pi/4)).
using UnityEngine;
using Xunit;
using static ScreenTests;

/// <summary>
/// One test drives nine tweens side by side, one of them started through UIPlayTween, checking each
/// at 0.25, 0.5, 0.625 and 1 s forward, then some of them back.
/// </summary>
public class TweenTests
{
    const float Up = 0.2928932f, Down = 0.7071068f;

    static void Near(Vector3 e, Vector3 a) => Near(new[] { e.x, e.y, e.z }, new[] { a.x, a.y, a.z });

    static void Near(Color e, Color a) => Near(new[] { e.r, e.g, e.b, e.a }, new[] { a.r, a.g, a.b, a.a });

    /// <summary>
    /// Compares only as many components as e has, each within 1e-3, which absorbs the float drift
    /// of the eased curves.
    /// </summary>
    static void Near(float[] e, float[] a)
    {
        for (int i = 0; i < e.Length; i++)
        {
            Assert.Equal(e[i], a[i], 1e-3);
        }
    }

    static Vector3 V(float x, float y, float z = 0) => new Vector3(x, y, z);

    [Fact]
    public void TweensMoveFromTheirStartThroughTheirMiddleToTheirEndAndBack()
    {
        Engine.Reset();
        float frameTime = Engine.frameTime;
        // At 0.125 s a frame, Run(0.25) is 2 frames and Run(0.375) is 3.
        Engine.frameTime = 0.125f;
        try
        {
            Engine.BeginScene();
            Transform ui = Add<UIRoot>("UI Root").transform;
            WJTweenPosition shop = Add<WJTweenPosition>("Shop", ui);
            shop.method = WJTweener.Method.SpeedUp;
            shop.toValue = V(100, 200);
            WJTweenScale pop = Add<WJTweenScale>("Pop", ui);
            pop.method = WJTweener.Method.SpeedDown;
            WJTweenPositionEx jump = Add<WJTweenPositionEx>("Jump", ui);   // midPos 0.5, front Linear
            (jump.method_Back, jump.midValue, jump.toValue) = (WJTweenerEx.Method.SpeedDown, V(100, 0), V(100, 100));
            WJTweenScaleEx bounce = Add<WJTweenScaleEx>("Bounce", ui);      // back Linear
            bounce.method_Front = WJTweenerEx.Method.SpeedUp;
            WJTweenPositionEx slide = Add<WJTweenPositionEx>("Slide", ui);   // midPos 0: the back half only
            (slide.midPos, slide.midValue, slide.toValue) = (0f, V(0, 100), V(100, 100));
            UISprite fadeSprite = Add<UISprite>("Fade", ui);
            WJTweenColor fade = fadeSprite.gameObject.AddComponent<WJTweenColor>();   // Sprite, Linear
            fade.toColor = Color.clear;
            UILabel blinkLabel = Add<UILabel>("Blink", ui);
            WJTweenColor blink = blinkLabel.gameObject.AddComponent<WJTweenColor>();
            (blink.type, blink.method) = (WJTweenColor.Type.Label, WJTweenColor.Method.SpeedUp);
            Camera cam = Add<Camera>("Camera");
            WJTweenCameraOrthographicSize zoom = cam.gameObject.AddComponent<WJTweenCameraOrthographicSize>();
            (zoom.mCamera, zoom.method, zoom.fromSize, zoom.toSize) = (cam, WJTweenCameraOrthographicSize.Method.SpeedDown, 5, 3);
            TweenPosition panel = Add<TweenPosition>("Panel", ui);
            (panel.from, panel.duration) = (V(0, -640), 0.5f);
            UIPlayTween button = Add<UIPlayTween>("Button", ui);
            button.tweenTarget = panel.gameObject;
            Engine.EndScene();

            // It is moved off zero before Play, and the check right after Play expects it back at
            // its unset start value, zero.
            shop.transform.localPosition = V(7, 7);
            shop.Play(1f, true);
            pop.Play(Vector3.one, V(2, 3, 1), 1f);
            jump.Play(1f, true);
            slide.Play(1f);
            // It goes from 1 up to 2 over a 0.5 s front half, then back down to 1.5 over 0.25 s,
            // which the checks at 0.25, 0.5 and 0.625 s trace.
            bounce.Play(Vector3.one, V(2, 2, 1), V(1.5f, 1.5f, 1), 0.5f, 0.25f);
            fade.Play(1f, true);
            blink.Play(Color.red, Color.blue, 1f);
            // Played backward, so it starts at toSize 3 and eases toward fromSize 5.
            zoom.Play(1f, false);
            button.Play(true);
            Near(Vector3.zero, shop.transform.localPosition);
            Assert.Equal(3f, cam.orthographicSize);
            Near(V(0, -640), panel.transform.localPosition);

            Engine.Run(0.25f);
            // The front half runs linear over 0.5 s (midPos 0.5 of 1 s) to (100, 0), so at 0.25 s
            // x is 50.
            Near(V(50, 0), jump.transform.localPosition);
            // A SpeedUp front half at half of its 0.5 s gives 1 + (2 - 1) * Up.
            Near(V(1 + Up, 1 + Up, 1), bounce.transform.localScale);
            // Linear over 0.5 s from -640 to 0, so half way is -320.
            Near(V(0, -320), panel.transform.localPosition);

            Engine.Run(0.25f);
            Assert.True(shop.IsPlay);
            Near(V(100 * Up, 200 * Up), shop.transform.localPosition);
            // SpeedDown from (1, 1) to (2, 3) at half time gives 1 + 1 * Down and 1 + 2 * Down.
            Near(V(1 + Down, 1 + 2 * Down, 1), pop.transform.localScale);
            Near(new Color(0.5f, 0.5f, 0.5f, 0.5f), fadeSprite.color);
            // Red to blue with SpeedUp: red falls by Up and blue rises by Up.
            Near(new Color(1 - Up, 0, Up, 1), blinkLabel.color);
            Assert.Equal(3 + 2 * Down, cam.orthographicSize, 1e-3);
            Near(V(0, 0), panel.transform.localPosition);
            // the front half ends at frame 4 and the back half takes its first step in that same Update
            Near(V(100, 38.26834f), jump.transform.localPosition);   // sin(pi/8)
            // This is the back half's one step of 0.125 s out of 0.25 s, linear from 2 to 1.5.
            Near(V(1.75f, 1.75f, 1), bounce.transform.localScale);
            // midPos 0 skips the front half, so the whole 1 s goes from midValue (0, 100) to (100,
            // 100), reaching 50 half way.
            Near(V(50, 100), slide.transform.localPosition);

            Engine.Frame();
            // Two of the back half's four steps put y at sin(pi/4) of the 100 up.
            Near(V(100, 100 * Down), jump.transform.localPosition);
            Near(V(1.5f, 1.5f, 1), bounce.transform.localScale);

            Engine.Run(0.375f);
            Assert.False(shop.IsPlay);
            Near(V(100, 200), shop.transform.localPosition);
            Near(V(2, 3, 1), pop.transform.localScale);
            Near(V(100, 100), jump.transform.localPosition);
            Near(Color.clear, fadeSprite.color);
            Near(Color.blue, blinkLabel.color);
            // Played backward, the camera ends at fromSize 5.
            Assert.Equal(5f, cam.orthographicSize, 1e-5);

            shop.Play(1f, false);
            jump.Play(1f, false);
            fade.Play(1f, false);
            button.Play(false);
            // Played back, each one starts from where it ended, not from its start value.
            Near(V(100, 200), shop.transform.localPosition);
            Near(V(0, 0), panel.transform.localPosition);
            Engine.Run(0.5f);
            Near(V(100 * (1 - Up), 200 * (1 - Up)), shop.transform.localPosition);
            Engine.Frame();
            // y is already 0 here: the back half has been undone and the front half has begun.
            Near(V(100 * (1 - Down), 0), jump.transform.localPosition);
            Engine.Run(0.375f);
            Near(Vector3.zero, shop.transform.localPosition);
            Near(Vector3.zero, jump.transform.localPosition);
            Near(Color.white, fadeSprite.color);
            // The panel is back at its from value; its 0.5 s ran out within the first Run.
            Near(V(0, -640), panel.transform.localPosition);
            Assert.Empty(Debug.errors);
        }
        finally
        {
            Engine.frameTime = frameTime;
        }
    }
}
