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
		if (method == Method.Auto)
		{
			Init();
		}
	}

	public void Init()
	{
		originPos = transform.localPosition;

		float multiY = 0f;
		float multiX = 0f;

		if (Screen.width >= Screen.height)
		{
			screenRate = Screen.width * 1f / Screen.height;
			
			if (screenRate <= DEFAULTSCREENRATE)
			{
				multiY = 0f;
				multiX = ((960f / screenRate) - 640f) * 0.5f;
			}
			else
			{
				multiY = ((640f * screenRate) - 960f) * 0.5f;
				multiX = 0f;
			}
		}
		else
		{
			screenRate = Screen.height * 1f / Screen.width;
			
			if (screenRate > DEFAULTSCREENRATE)
			{
				multiY = 0f;
				multiX = ((640f * screenRate) - 960f) * 0.5f;
			}
			else
			{
				multiY = ((960f / screenRate) - 640f) * 0.5f;
				multiX = 0f;
			}
		}

		switch (dir)
		{
		case Direction.Millde:
		{
			multiY = 0f;
			multiX = 0f;
		}
		break;
			
		case Direction.Top:
		{
			multiY = 0f;
			multiX *= 1f;
		}
		break;
			
		case Direction.RightTop:
		{
			multiY *= 1f;
			multiX *= 1f;
		}
		break;
			
		case Direction.Right:
		{
			multiY *= 1f;
			multiX = 0f;
		}
		break;
			
		case Direction.RightBottom:
		{
			multiY *= 1f;
			multiX *= -1f;
		}
		break;
			
		case Direction.Bottom:
		{
			multiY = 0f;
			multiX *= -1f;
		}
		break;
			
		case Direction.LeftBottom:
		{
			multiY *= -1f;
			multiX *= -1f;
		}
		break;
			
		case Direction.Left:
		{
			multiY *= -1f;
			multiX = 0f;
		}
		break;
			
		case Direction.LeftTop:
		{
			multiY *= -1f;
			multiX *= 1f;
		}
		break;
		}

		transform.localPosition = new Vector3(originPos.x + multiY, originPos.y + multiX, originPos.z);
	}
}
