/*
 * Moves this object from its local position toward a screen edge or corner. The distance is half
 * of the extra width or height the screen shows beyond a 960 by 640 frame (640 by 960 in
 * portrait), whose ratio equals DEFAULTSCREENRATE, and dir picks the axis and sign.
 */
using UnityEngine;

public class WJAnchor : MonoBehaviour
{
	public enum Direction : byte { Millde, Top, RightTop, Right, RightBottom, Bottom, LeftBottom, Left, LeftTop }
	public enum Method : byte { Auto, Manual }

	private const float DEFAULTSCREENRATE = 1.5f;

	public Method method = Method.Auto;
	public Direction dir = Direction.Millde;
	private Vector3 originPos;
	private float screenRate;

	void Awake()
	{
		// Manual mode leaves the position alone until a caller runs Init.
		if (method == Method.Auto)
		{
			Init();
		}
	}

	public void Init()
	{
		// Re-read on each call, so a second call adds its offset on top of the already shifted
		// position.
		originPos = transform.localPosition;

		float offsetX = 0f;
		float offsetY = 0f;

		if (Screen.width >= Screen.height)
		{
			screenRate = Screen.width * 1f / Screen.height;
			
			// Example, 1024 by 768: the ratio of about 1.333 gives offsetY (720 - 640) / 2 = 40.
			// At 2160 by 1080 the ratio 2 gives offsetX (1280 - 960) / 2 = 160.
			if (screenRate <= DEFAULTSCREENRATE)
			{
				offsetX = 0f;
				offsetY = ((960f / screenRate) - 640f) * 0.5f;
			}
			else
			{
				offsetX = ((640f * screenRate) - 960f) * 0.5f;
				offsetY = 0f;
			}
		}
		else
		{
			screenRate = Screen.height * 1f / Screen.width;
			
			if (screenRate > DEFAULTSCREENRATE)
			{
				offsetX = 0f;
				offsetY = ((640f * screenRate) - 960f) * 0.5f;
			}
			else
			{
				offsetX = ((960f / screenRate) - 640f) * 0.5f;
				offsetY = 0f;
			}
		}

		// Positive values move right or up, negative ones left or down.
		switch (dir)
		{
		case Direction.Millde:
		{
			offsetX = 0f;
			offsetY = 0f;
		}
		break;
			
		case Direction.Top:
		{
			offsetX = 0f;
			offsetY *= 1f;
		}
		break;
			
		case Direction.RightTop:
		{
			offsetX *= 1f;
			offsetY *= 1f;
		}
		break;
			
		case Direction.Right:
		{
			offsetX *= 1f;
			offsetY = 0f;
		}
		break;
			
		case Direction.RightBottom:
		{
			offsetX *= 1f;
			offsetY *= -1f;
		}
		break;
			
		case Direction.Bottom:
		{
			offsetX = 0f;
			offsetY *= -1f;
		}
		break;
			
		case Direction.LeftBottom:
		{
			offsetX *= -1f;
			offsetY *= -1f;
		}
		break;
			
		case Direction.Left:
		{
			offsetX *= -1f;
			offsetY = 0f;
		}
		break;
			
		case Direction.LeftTop:
		{
			offsetX *= -1f;
			offsetY *= 1f;
		}
		break;
		}

		transform.localPosition = new Vector3(originPos.x + offsetX, originPos.y + offsetY, originPos.z);
	}
}
