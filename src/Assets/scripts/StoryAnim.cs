/*
 * Alternates a sprite between two names in a coroutine, waiting playTimeList[i] seconds per frame;
 * Play and Stop use the same method-name string, so Stop ends that coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryAnim : MonoBehaviour
{
    public UISprite mSprite;

    public string name_0;
    public string name_1;

    public List<float> playTimeList;

    public void Play()
    {
        StartCoroutine("PlayAsync");
    }

    private IEnumerator PlayAsync()
    {
        // Even indices show name_0 and odd ones name_1; the whole list repeats up to 1000 times.
        for (int k = 0; k < 1000; k++)
        {
            for (int i = 0; i != playTimeList.Count; i++)
            {
                //更新图片
                mSprite.spriteName = i % 2 == 0 ? name_0 : name_1;
                //更新显示效果
                mSprite.MakePixelPerfect();
                //等待
                yield return new WaitForSeconds(playTimeList[i]);
            }
        }
    }

    public void Stop()
    {
        StopCoroutine("PlayAsync");
    }
}
