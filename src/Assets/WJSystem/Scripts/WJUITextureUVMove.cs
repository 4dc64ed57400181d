/*
 * Sizes the attached UITexture to the screen in a 960 by 640 frame (640 by 960 in portrait), plus
 * border on each side. It then shifts the texture's UV rectangle each frame by speed to scroll the
 * image.
 */
using UnityEngine;

public class WJUITextureUVMove : MonoBehaviour
{
	public bool isPlay = true;
	public Vector2 speed = Vector2.zero;

	public int border = 2;

	public bool isAutoScale_Width = true;
	public bool isAutoScale_Height = true;

	private UITexture mTex;
	private float factorX;
	private float factorY;

	private const float DEFAULTSCREENRATE = 1.5f;

	void Awake()
	{
		mTex = gameObject.GetComponent<UITexture>();

		if (mTex == null)
		{
			Debug.LogError("Error : mTex == null ! | obj.Name : " + this.name);
		}

		// scale
		int tempWidth = 0;
		int tempHeight = 0;

		if (Screen.width >= Screen.height)
		{
			float screenRate = Screen.width * 1f / Screen.height;
			
			if (screenRate <= DEFAULTSCREENRATE)
			{
				tempWidth = 960;
				// Example, 2160 by 1080: ratio 2 gives 1280 by 640, then 1284 by 644 with border
				// 2; the (int) cast truncates.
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
				tempWidth = (int)(960f / screenRate);
				tempHeight = 960;
			}
		}

		if (mTex != null)
		{
			if (isAutoScale_Width)
			{
				mTex.width = tempWidth + border * 2;
			}
			
			if (isAutoScale_Height)
			{
				mTex.height = tempHeight + border * 2;
			}
		}
	}

	void Update()
	{
		if (isPlay && mTex != null)
		{
			factorX += Time.deltaTime * speed.x;
			factorY += Time.deltaTime * speed.y;
			
			// The offsets grow without bound; how the image repeats past 0 to 1 depends on the
			// texture's wrap mode.
			mTex.uvRect = new Rect(factorX, factorY, 1f, 1f);
		}
	}
}
