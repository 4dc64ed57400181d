/*
 * A reusable visitor. Init parks it hidden and free. Show marks it busy and tweens it in x from
 * fromX to toX over duration, then waits leaveTime seconds. LeaveAsync then walks it back to
 * fromPos over the same duration and frees and hides it. A click while shown opens the sell panel
 * and starts the leave at once. IsCanUse stays false from Show until that leave ends.
 */
using UnityEngine;
using System.Collections;

//来访的客户: 走进来,停留leaveTime秒后离开,点击打开交易界面
public class VisitItem : MonoBehaviour
{
    public UITexture icon_Head;                     //头像
    public WJTweenPosition mWJTweenPosition;        //走进/离开的移动动画

    private VisitInfo mVisitInfo;
    private Vector3 fromPos;
    private Vector3 toPos;
    private float duration;
    private int leaveTime;

    private bool isCanUse;
    private bool isShow;                            //已出现,可以点击

    public bool IsCanUse
    {
        get { return isCanUse; }
    }

    //初始化,parent->放置到哪个父级下，pos->相对于父级的位置
    public void Init(Transform parent, Vector3 pos)
    {
        this.transform.parent = parent;
        this.transform.localScale = Vector3.one;
        this.transform.localPosition = pos;

        isCanUse = true;
        isShow = false;

        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }

    //客户从fromX走到toX,停留leaveTime秒后离开
    public void Show(VisitInfo info, float fromX, float toX, float duration, int leaveTime)
    {
        mVisitInfo = info;
        // Only x changes: at localPosition (0, -100, 0), Show with fromX 800 gives fromPos (800,
        // -100, 0).
        fromPos = new Vector3(fromX, transform.localPosition.y, transform.localPosition.z);
        toPos = new Vector3(toX, transform.localPosition.y, transform.localPosition.z);
        this.duration = duration;
        this.leaveTime = leaveTime;

        isCanUse = false;
        isShow = true;

        //设置头像
        icon_Head.mainTexture = ObjectPools.Self.GetNeedTexture(info.id + "_N");
        icon_Head.MakePixelPerfect();

        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        StartCoroutine("ShowAsync");
    }

    private IEnumerator ShowAsync()
    {
        mWJTweenPosition.method = WJTweener.Method.SpeedDown;
        mWJTweenPosition.Play(fromPos, toPos, duration);

        // The wait covers walking in plus staying, e.g. 1 + 5 = 6 seconds, before the leave
        // starts.
        yield return new WaitForSeconds(duration + leaveTime);

        //没有被点击的特殊客户离开,隐藏警告
        if (mVisitInfo.mVisitHumanType == VisitHumanType.Robber ||
            mVisitInfo.mVisitHumanType == VisitHumanType.Police ||
            mVisitInfo.mVisitHumanType == VisitHumanType.Alien)
        {
            Managers.Self.HideWarning();
        }
        StartCoroutine("LeaveAsync");
    }

    //离开,之后可以再次使用
    private IEnumerator LeaveAsync()
    {
        isShow = false;
        mWJTweenPosition.method = WJTweener.Method.SpeedUp;
        // The leave starts from wherever the visitor stands, so one sent away mid-walk turns back
        // from that point.
        mWJTweenPosition.Play(mWJTweenPosition.transform.localPosition, fromPos, duration);

        yield return new WaitForSeconds(duration);

        isCanUse = true;
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void Click()
    {
        // Clicks before Show or after the leave has begun are ignored.
        if (!isShow)
        {
            return;
        }

        // Stopping ShowAsync keeps it from starting a second leave or calling HideWarning after
        // this click.
        StopCoroutine("ShowAsync");
        Managers.Self.ShowSellPanel(mVisitInfo);
        StartCoroutine("LeaveAsync");
    }
}
