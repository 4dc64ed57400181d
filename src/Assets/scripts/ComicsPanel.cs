/*
 * Shows the comic for a result. Play activates the panel and restarts PlayAsync, which hides the
 * tap prompt and picks the sprite "Comics_" plus the result name. It shows noteText only for
 * Attack_Win, and pops the picture from fromScale to toScale. After duration_ShowDuration plus
 * 0.05 s the tap prompt appears, and tapping hides the panel.
 */
using UnityEngine;
using System.Collections;

//漫画面板: 特殊客户被赶走,强攻成功或失败
public class ComicsPanel : MonoBehaviour
{
    public GameObject obj_TapHere;

    public WJTweenScale mWJTweenScale_Anim;

    public UISprite icon_Comics;
    public UILabel label_Note;

    public Vector3 fromScale = new Vector3(0.1f, 0.1f, 1.0f);
    public Vector3 toScale = Vector3.one;
    public float duration_AnimDuration = 0.5f;
    public float duration_ShowDuration = 1.5f;

    //强攻成功时显示的奖励文本
    [HideInInspector]
    public string noteText = string.Empty;

    private VisitHumanType curVisitHumanType;

    public void Play(VisitHumanType mVisitHumanType)
    {
        curVisitHumanType = mVisitHumanType;

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        StopCoroutine("PlayAsync");
        StartCoroutine("PlayAsync");
    }

    private IEnumerator PlayAsync()
    {
        if (obj_TapHere.activeSelf)
        {
            obj_TapHere.SetActive(false);
        }

        //该结果的漫画
        icon_Comics.spriteName = "Comics_" + curVisitHumanType.ToString();
        icon_Comics.MakePixelPerfect();

        label_Note.text = curVisitHumanType == VisitHumanType.Attack_Win ? noteText : string.Empty;

        //播放弹出动画
        mWJTweenScale_Anim.method = WJTweener.Method.SpeedDown;
        mWJTweenScale_Anim.Play(fromScale, toScale, duration_AnimDuration);

        // With the defaults the prompt appears 1.55 s in, well after the 0.5 s pop-up has ended.
        yield return new WaitForSeconds(duration_ShowDuration + 0.05f);

        if (!obj_TapHere.activeSelf)
        {
            obj_TapHere.SetActive(true);
        }
    }

    private void Button_TapHere()
    {
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }
}
