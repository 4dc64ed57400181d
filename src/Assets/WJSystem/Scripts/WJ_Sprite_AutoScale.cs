/*
 * Sizes the attached UISprite in Awake, or when AutoScale is called, to the screen in a 960 by 640
 * frame (640 by 960 in portrait). The frame is extended along whichever axis the screen has extra
 * room, plus border on every edge.
 */
using UnityEngine;

public class WJ_Sprite_AutoScale : MonoBehaviour
{
	private const float DEFAULTSCREENRATE = 1.5f;

	private UISprite mSprite;

	public int border = 2;



	void Awake()
	{
		mSprite = gameObject.GetComponent<UISprite>();

		if (mSprite == null)
		{
			Debug.LogError("Error : mSprite == null ! | Obj.name : " + this.name);
			// Without a UISprite, Awake stops here, and later AutoScale calls do nothing.
			return ;
		}

		AutoScale();
	}

	public void AutoScale()
	{
		// scale
		int tempWidth = 0;
		int tempHeight = 0;

		if (Screen.width >= Screen.height)
		{
			float screenRate = Screen.width * 1f / Screen.height;

			if (screenRate <= DEFAULTSCREENRATE)
			{
				tempWidth = 960;
				tempHeight = (int)(960f / screenRate);
			}
			else
			{
				tempWidth = (int)(640f * screenRate);
				tempHeight = 640;
			}
		}
		else
		{
			float screenRate = Screen.height * 1f / Screen.width;

			if (screenRate > DEFAULTSCREENRATE)
			{
				tempWidth = 640;
				tempHeight = (int)(640f * screenRate);
			}
			else
			{
				// Example, portrait 768 by 1024: the ratio of about 1.333 gives a width of about
				// 720, truncated by the cast, and a height of 960.
				tempWidth = (int)(960f / screenRate);
				tempHeight = 960;
			}
		}

		if (mSprite != null)
		{
			mSprite.width = tempWidth + border * 2;
			mSprite.height = tempHeight + border * 2;
		}
	}
}
