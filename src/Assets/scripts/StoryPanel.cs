/*
 * Plays a multi-part story intro as one coroutine. The first parts play lists of AnimItem text
 * effects, then pause until the next-button handler raises curStep. A final stage part then runs a
 * looping sprite animation, background moves, a camera size tween and two text items. A speed-up
 * flag shortens the remaining waits of the current part to duration_SpeedUp and is cleared after
 * each part and at the end. isPlay blocks overlapping runs, and the ok handler resets the camera,
 * hides the stage and deactivates the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryPanel : MonoBehaviour
{
    public GameObject button_SpeedUp;
    public GameObject button_Ok;
    public GameObject button_Next;
    //第四部分的背景层
    public GameObject obj_BG_Part4;

    public List<AnimItem> mAnimItemList_Part1;
    public List<AnimItem> mAnimItemList_Part2;
    public List<AnimItem> mAnimItemList_Part3;
    public AnimItem mAnimItem_Part4_Text_0;
    public AnimItem mAnimItem_Part4_Text_1;
    public AnimItem mAnimItem_Part4_BG_1;
    public AnimItem mAnimItem_Part4_BG_2;

    public StoryAnim mStoryAnim_Part4;

    public WJTweenCameraOrthographicSize mWJTweenCameraOrthographicSize_Part4;
    [Range(0, 10)]
    public float duration_Start = 1f;
    [Range(0, 10)]
    public float duration_Part1 = 1f;
    [Range(0, 10)]
    public float duration_Part2 = 1f;
    [Range(0, 10)]
    public float duration_Part3 = 1f;
    [Range(0, 10)]
    public float duration_Part4_0 = 0.5f;
    [Range(0, 10)]
    public float duration_CameraSize = 0.5f;
    //加速的动画播放时间
    [Range(0, 1)]
    public float duration_SpeedUp = 0.2f;
    //开场动画的部分数
    [Range(1, 10)]
    public int partLimit = 3;

    //是否加速播放动画
    public bool isSpeedUp = false;

    /// <summary>
    /// Set by the switch in PlayAsync for parts 0 to 2.
    /// </summary>
    private List<AnimItem> tempAnimItemList;

    /// <summary>
    /// Captured in Awake so each run can put the two part-four backgrounds back before playing them
    /// again.
    /// </summary>
    private Vector3 originPos_BG_Part4_1;
    private Vector3 originPos_BG_Part4_2;

    private float tempDuration;

    /// <summary>
    /// Count of next-button presses in this run; part k waits until it exceeds k.
    /// </summary>
    private int curStep;

    /// <summary>
    /// True from Play until PlayAsync finishes, so a second Play in between does nothing.
    /// </summary>
    private bool isPlay = false;

    private void Awake()
    {
        originPos_BG_Part4_1 = mAnimItem_Part4_BG_1.transform.localPosition;
        originPos_BG_Part4_2 = mAnimItem_Part4_BG_2.transform.localPosition;
    }

    public void Play()
    {
        if (isPlay)
            return;
        isPlay = true;

        //播放音乐
        WJMusics.Self.Play(SoundId.sound_43);

        // Activated before StartCoroutine, because Unity cannot start a coroutine on an inactive
        // object.
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        StartCoroutine(PlayAsync());
    }

    private IEnumerator PlayAsync()
    {
        if (button_Ok.activeSelf)
        {
            button_Ok.SetActive(false);
        }

        if (!button_SpeedUp.activeSelf)
        {
            button_SpeedUp.SetActive(true);
        }

        // Pressing speed-up before this point skips the opening delay.
        if (!isSpeedUp)
        {
            yield return new WaitForSeconds(duration_Start);
        }

        // Reset for each run so the k-based gate below starts from zero.
        curStep = 0;
        for (int k = 0; k < partLimit; k++)
        {
            switch (k)
            {
                case 0:
                    tempAnimItemList = mAnimItemList_Part1;
                    tempDuration = duration_Part1;
                    break;
                case 1:
                    tempAnimItemList = mAnimItemList_Part2;
                    tempDuration = duration_Part2;
                    break;
                case 2:
                    tempAnimItemList = mAnimItemList_Part3;
                    tempDuration = duration_Part3;
                    break;
            }

            //开场动画前3部分的文本动效
            for (int i = 0; i != tempAnimItemList.Count; i++)
            {
                //是否加速处理
                if (isSpeedUp)
                {
                    // isSpeedUp is read again for each item, so a mid-part press speeds up only
                    // the items not yet played; e.g. duration 1 and waitTime 0.5 normally wait 1.5
                    // s, but only 0.2 s under speed-up.
                    tempAnimItemList[i].Play(duration_SpeedUp);
                    yield return new WaitForSeconds(duration_SpeedUp);
                }
                else
                {
                    tempAnimItemList[i].Play();
                    yield return new WaitForSeconds(tempAnimItemList[i].duration + tempAnimItemList[i].waitTime);
                }
            }

            // The closing pause of a part is skipped if speed-up was pressed at any point during
            // it.
            if (!isSpeedUp)
            {
                yield return new WaitForSeconds(tempDuration);
            }

            //重置加速的参数
            isSpeedUp = false;

            //隐藏加速的按钮
            if (!button_Next.activeSelf)
            {
                button_Next.SetActive(true);
            }

            if (button_SpeedUp.activeSelf)
            {
                button_SpeedUp.SetActive(false);
            }

            // Holds here each frame until curStep is greater than k; part 0 needs one press, part
            // 1 a second press, and so on.
            while (curStep <= k)
            {
                yield return null;
            }

            // Items are hidden only after the press, so the finished text stays on screen while
            // waiting.
            for (int i = 0; i != tempAnimItemList.Count; i++)
            {
                tempAnimItemList[i].Hide();
            }
        }
        
        //这里是清除所有的效果，并且开启开场的最后一段动画
        //舞台动画
        if (!obj_BG_Part4.activeSelf)
        {
            obj_BG_Part4.SetActive(true);
        }

        // Restarts the looping sprite flip, which Button_Ok stops later; the backgrounds then
        // return to the positions captured in Awake.
        mStoryAnim_Part4.Play();

        //开始播放最后一部分的效果
        mAnimItem_Part4_BG_1.transform.localPosition = originPos_BG_Part4_1;
        mAnimItem_Part4_BG_2.transform.localPosition = originPos_BG_Part4_2;
        // Only this stage delay is skipped; the flag reflects presses made since it was cleared
        // after the last part.
        if (!isSpeedUp)
        {
            yield return new WaitForSeconds(duration_Part4_0);
        }        
        //留下舞台动画，进行两段文本之间的效果
        if (isSpeedUp)
        {
            // Text_0 plays twice, first with true and then with false, each followed by its own
            // duration plus waitTime, or by duration_SpeedUp.
            mAnimItem_Part4_Text_0.Play(duration_SpeedUp, true);
            yield return new WaitForSeconds(duration_SpeedUp);
        }
        else
        {
            mAnimItem_Part4_Text_0.Play(true);
            yield return new WaitForSeconds(mAnimItem_Part4_Text_0.duration + mAnimItem_Part4_Text_0.waitTime);
        }

        if (isSpeedUp)
        {
            mAnimItem_Part4_Text_0.Play(duration_SpeedUp, false);
            yield return new WaitForSeconds(duration_SpeedUp);
        }
        else
        {
            mAnimItem_Part4_Text_0.Play(false);
            yield return new WaitForSeconds(mAnimItem_Part4_Text_0.duration + mAnimItem_Part4_Text_0.waitTime);
        }

        //退出舞台动画，完成最后的动画文本效果
        if (isSpeedUp)
        {
            mWJTweenCameraOrthographicSize_Part4.Play(duration_SpeedUp);
            mAnimItem_Part4_BG_1.Play(duration_SpeedUp);
            mAnimItem_Part4_BG_2.Play(duration_SpeedUp);
            yield return new WaitForSeconds(duration_SpeedUp);
            mAnimItem_Part4_Text_1.Play(duration_SpeedUp);
            yield return new WaitForSeconds(duration_SpeedUp);
        }
        else
        {
            mWJTweenCameraOrthographicSize_Part4.Play(duration_CameraSize);
            mAnimItem_Part4_BG_1.Play();
            mAnimItem_Part4_BG_2.Play();
            // Adds the camera duration to BG_1's duration and waitTime, e.g. 0.5 + 1 + 0.5 = 2 s;
            // BG_2's timing is not part of this wait.
            yield return new WaitForSeconds(duration_CameraSize + mAnimItem_Part4_BG_1.duration + mAnimItem_Part4_BG_1.waitTime);
            mAnimItem_Part4_Text_1.Play();
            yield return new WaitForSeconds(mAnimItem_Part4_Text_1.duration + mAnimItem_Part4_Text_1.waitTime);
        }

        if (button_SpeedUp.activeSelf)
        {
            button_SpeedUp.SetActive(false);
        }

        if (!button_Ok.activeSelf)
        {
            button_Ok.SetActive(true);
        }

        //重置加速的参数
        isSpeedUp = false;
        // Clearing isPlay lets the next Play start a fresh run, and the music started in Play
        // stops here.
        isPlay = false;
        WJMusics.Self.Stop(SoundId.sound_43);
    }

    //下一步按钮的功能实现
    private void Button_Next()
    {
        //隐藏加速的按钮
        if (button_Next.activeSelf)
        {
            button_Next.SetActive(false);
        }

        if (!button_SpeedUp.activeSelf)
        {
            button_SpeedUp.SetActive(true);
        }

        // Releases the wait loop in PlayAsync for the current part, so each press ends one part.
        curStep++;
    }

    private void Button_Ok()
    {
        //立马恢复背景相机大小
        mWJTweenCameraOrthographicSize_Part4.mCamera.orthographicSize = 1f;

        if (obj_BG_Part4.activeSelf)
        {
            obj_BG_Part4.SetActive(false);
        }

        //重置界面为无动画效果
        mAnimItem_Part4_Text_0.Hide();
        // Both part-four text items are hidden so a later run starts from a clean state.
        mAnimItem_Part4_Text_1.Hide();
        //停止动画序列的播放
        mStoryAnim_Part4.Stop();

        // Deactivating the panel object also halts any coroutine running on this component.
        if (this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void Button_SpeedUp()
    {
        if (button_SpeedUp.activeSelf)
        {
            button_SpeedUp.SetActive(false);
        }
        // Takes effect at the next check in PlayAsync; the flag is cleared after each part, so it
        // must be pressed again for each part.
        isSpeedUp = true;
    }
}
