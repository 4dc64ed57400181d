/*
 * Base for tweens. Play stores from and to and calls MyInit. Update then advances factor from 0 to
 * 1 at 1/duration per second, eases it into tempFactor and calls MyUpdate, where a subclass
 * applies the value. After the frame that reaches 1, playback stops and factor resets.
 */
using UnityEngine;

public class WJTweener : MonoBehaviour
{
	public enum Method : byte { Linear, SpeedUp, SpeedDown }

	private const float PI = 3.1415927f;
	/// <summary>
	/// PI2 is half of PI, so the easing curves span a quarter cycle.
	/// </summary>
	private const float PI2 = PI * 0.5f;

	public Method method = Method.Linear;
	public Vector3 fromValue = Vector3.zero;
	public Vector3 toValue = Vector3.zero;

	protected Transform mTransform = null;

	protected bool isPlay = false;
	protected float factor = 0f;
	protected float tempFactor = 0f;
	protected float factorSpeed = 0f;

	protected Vector3 from = Vector3.zero;
	protected Vector3 to = Vector3.zero;


	public bool IsPlay { get { return isPlay; } }
	

	void Awake()
	{
		MyAwake();
	}

	void Update()
	{
		if (isPlay)
		{
			factor += Time.deltaTime * factorSpeed;
			factor = Mathf.Clamp01(factor);

			switch (method)
			{
			case Method.Linear: { tempFactor = factor; } break;
				
			// At factor 0.5, SpeedUp gives about 0.29 and SpeedDown about 0.71; both reach 1 at
			// the end.
			case Method.SpeedUp: { tempFactor = 1 - Mathf.Cos(PI2 * factor); } break;
				
			case Method.SpeedDown: { tempFactor = Mathf.Sin(PI2 * factor); } break;
			}

			MyUpdate();

			if (factor >= 1f)
			{
				isPlay = false;
				factor = 0f;
			}
		}
	}

	protected virtual void MyAwake()
	{
		mTransform = base.transform;
	}

	protected virtual void MyUpdate()
	{

	}

	protected virtual void MyInit()
	{
	}

	public void Play(Vector3 from, Vector3 to, float duration)
	{
		this.from = from;
		this.to = to;

		MyInit();
		
		isPlay = true;
		factor = 0f;
		// A duration of 0 makes the speed infinite, so the clamp ends the tween on the next frame.
		factorSpeed = 1f / duration;
	}
	
	public void Play(float duration, bool isForward)
	{
		if (isForward)
		{
			from = fromValue;
			to = toValue;
		}
		else
		{
			from = toValue;
			to = fromValue;
		}

		MyInit();

		isPlay = true;
		factor = 0f;
		factorSpeed = 1f / duration;
	}
	
	public void Play(float duration)
	{
		from = fromValue;
		to = toValue;

		MyInit();

		isPlay = true;
		factor = 0f;
		factorSpeed = 1f / duration;
	}

	public void Stop()
	{
		// Stops without a final MyUpdate, leaving the target wherever the last frame put it.
		isPlay = false;
		factor = 0f;
	}
}
