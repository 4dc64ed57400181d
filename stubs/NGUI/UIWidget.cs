// Stand-in for NGUI's widgets (UIWidget, UISprite, UILabel, UITexture): they only hold their values here; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public void MakePixelPerfect()
    {
    }
}

public class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";
    // as in NGUI, null text shows nothing
    public string text { get { return mText; } set { mText = value ?? ""; } }
    // NGUI's default font size: never 0 (WJUnderLine divides by it)
    public int fontSize = 16;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
