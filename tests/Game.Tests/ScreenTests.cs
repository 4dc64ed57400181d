// The screen-fitting helpers on objects placed as a scene places them (under the UI root);
// every expected value is worked out from the helper's own code.
using UnityEngine;
using Xunit;

public class ScreenTests
{
    /// <summary>
    /// Makes a GameObject with the given name, sets its parent (null keeps it at the top level),
    /// adds one T and returns that component; TweenTests builds its scenes with it too.
    /// </summary>
    internal static T Add<T>(string name, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    // One size per branch of the ratio code: wide, 3:2, tall, portrait 4:3.
    // ui: the UI's size (manualHeight is its height); dx, dy: an anchor's shift toward its edge; sx, sy: WJ_Scale_AudoScale's factors.
    [Theory]
    [InlineData(1136, 640, 1136, 640, 88, 0, 1.183333f, 1f)]
    [InlineData(960, 640, 960, 640, 0, 0, 1f, 1f)]
    [InlineData(640, 1136, 640, 1136, 0, 88, 1f, 1.183333f)]
    [InlineData(768, 1024, 720, 960, 40, 0, 1.125f, 1f)]
    public void SizesAndPositionsFollowTheScreenRatio(int w, int h, int uiW, int uiH, float dx, float dy, float sx, float sy)
    {
        Engine.Reset();
        // The size is set before BeginScene so the scene is built at it; the finally block puts
        // back 960x640, the second row's size, where nothing moves or scales.
        Screen.width = w;
        Screen.height = h;
        try
        {
            Engine.BeginScene();
            UIRoot root = Add<UIRoot>("UI Root");
            root.gameObject.AddComponent<ScreenAutoScale>();
            Transform ui = root.transform;
            var anchors = new WJAnchor[10];   // one per Direction, the last one Manual
            for (int i = 0; i < 10; i++)
            {
                anchors[i] = Add<WJAnchor>("Anchor" + i, ui);
                // i % 9 gives anchors 0 to 8 one Direction each, in order; anchor 9 wraps to
                // Direction 0 and is then made Manual.
                anchors[i].dir = (WJAnchor.Direction)(i % 9);
                anchors[i].transform.localPosition = new Vector3(10, 20, 5);
            }
            anchors[9].method = WJAnchor.Method.Manual;
            Transform bg = Add<WJ_Scale_AudoScale>("BG", ui).transform;   // border 0.02
            UISprite sprite = Add<UISprite>("Sprite", ui);
            sprite.gameObject.AddComponent<WJ_Sprite_AutoScale>();        // border 2
            UITexture tex = Add<UITexture>("Texture", ui);
            // Border 0 makes the texture exactly the UI size, against the sprite's uiW + 4 with
            // its default border.
            tex.gameObject.AddComponent<WJ_Texture_AutoScale>().border = 0;
            UITexture sea = Add<UITexture>("Sea", ui);
            sea.gameObject.AddComponent<WJUITextureUVMove>().isAutoScale_Height = false;
            Engine.EndScene();

            // This is the UI height, not the screen's: a 768x1024 screen gives a 720x960 UI in the
            // fourth row.
            Assert.Equal(uiH, root.manualHeight);
            // Shift signs per anchor: from index 1 to 8 they go round clockwise, starting straight
            // up, while index 0 and the Manual anchor at 9 stay put.
            int[] signX = { 0, 0, 1, 1, 1, 0, -1, -1, -1, 0 }, signY = { 0, 1, 1, 0, -1, -1, -1, 0, 1, 0 };
            for (int i = 0; i < 10; i++)
            {
                // dx is half the UI width past 960: (1136 - 960) / 2 = 88, so in the first row
                // anchor 3 ends at (98, 20, 5) and anchor 6 at (-78, 20, 5).
                Assert.Equal(new Vector3(10 + signX[i] * dx, 20 + signY[i] * dy, 5), anchors[i].transform.localPosition);
            }
            // The factor is the UI size over 960x640, here 1136 / 960 = 1.183333 or 720 / 640 =
            // 1.125, plus the 0.02 border, so the first row expects 1.203333 on x and 1.02 on y.
            Assert.Equal(sx + 0.02f, bg.localScale.x, 1e-4);
            Assert.Equal(sy + 0.02f, bg.localScale.y, 1e-4);
            Assert.Equal(1f, bg.localScale.z);
            // A border of 2 on each side adds 4, giving 1140x644 in the first row.
            Assert.Equal((uiW + 4, uiH + 4), (sprite.width, sprite.height));
            Assert.Equal((uiW, uiH), (tex.width, tex.height));
            Assert.Equal((uiW + 4, 100), (sea.width, sea.height));
            Assert.Empty(Debug.errors);
        }
        finally
        {
            Screen.width = 960;
            Screen.height = 640;
        }
    }

    [Fact]
    public void FramesCycleUVsScrollFpsShowsAndLabelsSizeTheirSprites()
    {
        Engine.Reset();
        float frameTime = Engine.frameTime;
        Engine.frameTime = 0.125f;   // 8 fps: every step exact
        try
        {
            Engine.BeginScene();
            Transform ui = Add<UIRoot>("UI Root").transform;
            WJ_Animation anim = Add<WJ_Animation>("Fire", ui);
            // The 3-frame clip named Fire set below makes the sprite names run Fire_0 to Fire_2
            // and wrap, and the loop further down reads them as digits.
            UISprite fire = anim.gameObject.AddComponent<UISprite>();
            (anim.frames, anim.animClipFrameCount, anim.clipName) = (4, 3, "Fire");
            WJUITextureUVMove sea = Add<WJUITextureUVMove>("Sea", ui);
            UITexture seaTex = sea.gameObject.AddComponent<UITexture>();
            // Speed is in UV units per second: after 7 frames of 0.125 s, 0.875 s in all, x =
            // 0.4375 and y = -0.21875.
            sea.speed = new Vector2(0.5f, -0.25f);
            UILabel fps = Add<UILabel>("Label_FPS", ui);
            Add<FPS>("FPS", ui).label_FPS = fps;
            WJDialog dialog = Add<WJDialog>("Dialog", ui);
            dialog.mSprite = Add<UISprite>("Bg", dialog.transform);
            dialog.label = Add<UILabel>("Text", dialog.transform);
            (dialog.label.width, dialog.label.height, dialog.originSpriteWidth, dialog.originSpriteHeight) = (200, 40, 30, 20);
            WJUnderLine line = Add<WJUnderLine>("Task", ui);
            line.label = Add<UILabel>("Label", line.transform);
            line.label_UnderLine = Add<UILabel>("UnderLine", line.transform);
            (line.label.text, line.label.width, line.label.height, line.label.fontSize) = ("Buy", 60, 40, 20);
            line.underLineCharWinth = 10;
            line.isShowUnderLine = true;
            Engine.EndScene();

            // The sprite is expected to wrap the label plus its origin size: 200 + 30 by 40 + 20.
            Assert.Equal((230, 60), (dialog.mSprite.width, dialog.mSprite.height));
            dialog.label.width = 320;   // NGUI sizes a label to its text
            dialog.SetDialog("Hello there");
            Assert.Equal(("Hello there", 350), (dialog.label.text, dialog.mSprite.width));

            Assert.Equal(new string('_', 12), line.label_UnderLine.text);   // 60/10 a line, 40/20 lines
            line.IsShowUnderLine = false;
            Assert.Equal("", line.label_UnderLine.text);
            // Width 30 at 10 per underscore gives 3 a line, times 2 lines of 20 in a height of 40,
            // so 6 underscores.
            line.label.width = 30;
            line.SetText("Go");
            line.IsShowUnderLine = true;
            Assert.Equal(("Go", "______"), (line.label.text, line.label_UnderLine.text));

            // a frame every 1/4 s (the first one held two frames: rate < delta is strict), 3 frames, round again
            string shown = "";
            for (int i = 1; i <= 7; i++)
            {
                Engine.Frame();
                shown += fire.spriteName.Substring("Fire_".Length);
                Assert.Equal(i < 4 ? "" : "8.00 FPS", fps.text);   // written each 0.5 s
            }
            Assert.Equal("0011220", shown);
            Assert.Equal(Color.red, fps.color);
            Assert.Equal((0.4375f, -0.21875f, 1f, 1f), (seaTex.uvRect.x, seaTex.uvRect.y, seaTex.uvRect.width, seaTex.uvRect.height));

            // After Stop the sprite is expected back at Fire_0, and with isPlay off the UVs stay
            // where they were.
            anim.Stop();
            sea.isPlay = false;
            Engine.Frame();
            Assert.Equal(("Fire_0", 0.4375f), (fire.spriteName, seaTex.uvRect.x));

            // At 1/16 s a frame, 8 frames fill 0.5 s and the label reads 16.00 FPS; at 1/64 s, 32
            // frames give 64.00.
            Engine.frameTime = 0.0625f;
            Engine.Run(0.5f);
            Assert.Equal(("16.00 FPS", Color.yellow), (fps.text, fps.color));
            Engine.frameTime = 1f / 64;
            Engine.Run(0.5f);
            Assert.Equal(("64.00 FPS", Color.green), (fps.text, fps.color));
            Assert.Empty(Debug.errors);
        }
        finally
        {
            Engine.frameTime = frameTime;
        }
    }
}
