/*
 * Plays frame animations on an NGUI sprite by switching between sprites named clipName_0,
 * clipName_1 and so on. It advances one frame each time more than 1/frames seconds have built up,
 * and loops after animClipFrameCount frames.
 */
using UnityEngine;

public class WJ_Animation : MonoBehaviour 
{
	private UISprite mSprite;
	
	public float frames=15.0f;
	public int animClipFrameCount=10;
	
	public string clipName=string.Empty;
	public bool isPlayOnStart=true;
	
	private float rate;
	private float mDelta;
	private int mIndex;
	
	private bool isPlay;

    private string mAnimClipName;
	
	void Start ()
	{
		rate = frames > 0f ? 1f / frames : 0f;

        mSprite = GetComponent<UISprite>();

        if (isPlayOnStart && clipName != string.Empty)
        {
            Play(clipName);
        }		
	}

	void Update()
	{
		if (isPlay)
		{
			mDelta += Time.deltaTime;

			if (rate < mDelta)
			{
				// With frames = 15 the step is about 0.067 s and leftover time carries over. If
				// frames is 0 or less, the animation advances every Update.
				mDelta = rate > 0f ? mDelta - rate : 0f;
				// Increments first, then wraps: with 10 frames, index 9 goes to 0.
				mIndex = ++mIndex >= animClipFrameCount ? 0 : mIndex;
				mSprite.spriteName = mAnimClipName + "_" + mIndex;

                mSprite.MakePixelPerfect();
			}
		}
	}

    public void Play(string animClipName)
    {
        isPlay = true;
        mIndex = 0;

        mAnimClipName = animClipName;

        // Play may run before Start has fetched the sprite, so it fetches it here.
        if (mSprite == null)
        {
            mSprite = GetComponent<UISprite>();
        }

        mSprite.spriteName = mAnimClipName + "_" + mIndex;

        mSprite.MakePixelPerfect();
    }
	
	public void Stop()
	{
		isPlay = false;
	}	
}
