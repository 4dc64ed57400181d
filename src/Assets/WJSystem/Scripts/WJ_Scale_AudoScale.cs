/*
 * Sets this transform's x and y scale so a 1.5-ratio frame stretches along whichever axis the
 * screen has extra room, then adds border to both. The z scale is kept.
 */
using UnityEngine;

public class WJ_Scale_AudoScale : MonoBehaviour
{
	[Range(0.01f, 0.1f)]
	public float border = 0.02f;
	private const float DEFAULTSCREENRATE = 1.5f;

	void Awake()
	{
		AutoScale();
	}

	public void AutoScale()
	{
		float multiX = 0f;
		float multiY = 0f;
		
		if (Screen.width >= Screen.height)
		{
			float screenRate = Screen.width * 1f / Screen.height;
			
			if (screenRate <= DEFAULTSCREENRATE)
			{
				multiX = 1f;
				multiY = DEFAULTSCREENRATE / screenRate;
			}
			else
			{
				// Example, 2160 by 1080: ratio 2 gives multiX 2 / 1.5, about 1.33, so with border
				// 0.02 the scale becomes about (1.35, 1.02).
				multiX = screenRate / DEFAULTSCREENRATE;
				multiY = 1f;
			}
		}
		else
		{
			float screenRate = Screen.height * 1f / Screen.width;
			
			if (screenRate > DEFAULTSCREENRATE)
			{
				multiX = 1f;
				multiY = screenRate / DEFAULTSCREENRATE;
			}
			else
			{
				multiX = DEFAULTSCREENRATE / screenRate;
				multiY = 1f;
			}
		}

		transform.localScale = new Vector3(multiX + border, multiY + border, transform.localScale.z);
	}
}
