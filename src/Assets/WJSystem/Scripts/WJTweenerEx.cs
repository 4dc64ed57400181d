/*
 * Two-segment tween: a front segment runs from from to mid and a back segment from mid to to, each
 * with its own easing and speed. tempFrom and tempTo hold the current segment's endpoints for
 * MyUpdate in a subclass. midPos is the share of the total duration spent in the front segment.
 * Play overloads set the endpoints, call MyInit and derive both speeds, and Update switches to the
 * back segment when the front's factor reaches 1.
 */
using UnityEngine;

public class WJTweenerEx : MonoBehaviour
{
	public enum Method : byte { Linear, SpeedUp, SpeedDown }

	[Range(0f, 1f)]
	public float midPos = 0.5f;

	public Method method_Front = Method.Linear;
	public Method method_Back = Method.Linear;

	public Vector3 fromValue = Vector3.zero;
	public Vector3 midValue = Vector3.zero;
	public Vector3 toValue = Vector3.zero;

	protected Transform mTransform = null;

	protected bool isPlay_Front = false;
	protected bool isPlay_Back = false;
	protected float factor = 0f;
	protected float tempFactor = 0f;
	protected float factorSpeed_Front = 0f;
	protected float factorSpeed_Back = 0f;

	protected Vector3 from = Vector3.zero;
	protected Vector3 mid = Vector3.zero;
	protected Vector3 to = Vector3.zero;

	protected Vector3 tempFrom = Vector3.zero;
	protected Vector3 tempTo = Vector3.zero;


	private const float PI = 3.1415927f;
	private const float PI2 = PI * 0.5f;


	void Awake()
	{
		MyAwake();
	}

	void Update()
	{
		if (isPlay_Front)
		{
			factor += Time.deltaTime * factorSpeed_Front;
			// With midPos at 0 the front factor is forced to 1 at once, so MyUpdate sees the
			// segment's end on the first frame.
			factor = midPos > 0f ? Mathf.Clamp01(factor) : 1f;

			switch (method_Front)
			{
			case Method.Linear: { tempFactor = factor; } break;
				
			case Method.SpeedUp: { tempFactor = 1 - Mathf.Cos(PI2 * factor); } break;
				
			case Method.SpeedDown: { tempFactor = Mathf.Sin(PI2 * factor); } break;
			}

			MyUpdate();

			// The back block below runs in the same Update, so the frame that ends the front also
			// starts the back with one frame of progress and a second MyUpdate call.
			if (factor >= 1f)
			{
				isPlay_Front = false;
				isPlay_Back = true;
				factor = 0f;

				tempFrom = mid;
				tempTo = to;
			}
		}

		// With midPos at 1 the back segment never runs, so the tween ends at mid.
		if (midPos < 1f && isPlay_Back)
		{
			factor += Time.deltaTime * factorSpeed_Back;
			factor = Mathf.Clamp01(factor);
			
			switch (method_Back)
			{
			case Method.Linear: { tempFactor = factor; } break;
				
			case Method.SpeedUp: { tempFactor = 1 - Mathf.Cos(PI2 * factor); } break;
				
			case Method.SpeedDown: { tempFactor = Mathf.Sin(PI2 * factor); } break;
			}
			
			MyUpdate();
			
			if (factor >= 1f)
			{
				isPlay_Back = false;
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

	/// <summary>
	/// Takes explicit durations and leaves midPos as it is, though Update still checks it for 0 and
	/// 1.
	/// </summary>
	public void Play(Vector3 from, Vector3 mid, Vector3 to, float duration_Front, float duration_Back)
	{
		this.from = from;
		this.mid = mid;
		this.to = to;

		tempFrom = from;
		tempTo = mid;

		MyInit();
		
		isPlay_Front = true;
		isPlay_Back = false;
		factor = 0f;
		factorSpeed_Front = 1f / duration_Front;
		factorSpeed_Back = 1f / duration_Back;
	}

	public void Play(Vector3 from, Vector3 mid, Vector3 to, float midPos, float duration, int none)
	{
		midPos = Mathf.Clamp01(midPos);

		this.from = from;
		this.mid = mid;
		this.to = to;
		this.midPos = midPos;

		tempFrom = from;
		tempTo = mid;

		MyInit();

		isPlay_Front = true;
		isPlay_Back = false;
		factor = 0f;

		// Example: duration 2 and midPos 0.25 give a front speed of 2 (0.5 s) and a back speed of
		// about 0.67 (1.5 s). A speed whose guard fails keeps its earlier value.
		if (midPos > 0f)
		{
			factorSpeed_Front = 1f / (duration * midPos);
		}

		if (midPos < 1f)
		{
			factorSpeed_Back = 1f / (duration * (1f - midPos));
		}
	}

	public void Play(float midPos, float duration)
	{
		midPos = Mathf.Clamp01(midPos);

		this.midPos = midPos;
		from = fromValue;
		mid = midValue;
		to = toValue;
		
		tempFrom = from;
		tempTo = mid;

		MyInit();

		isPlay_Front = true;
		isPlay_Back = false;
		factor = 0f;

		if (midPos > 0f)
		{
			factorSpeed_Front = 1f / (duration * midPos);
		}

		if (midPos < 1f)
		{
			factorSpeed_Back = 1f / (duration * (1f - midPos));
		}
	}
	
	public void Play(float duration)
	{
		midPos = Mathf.Clamp01(midPos);

		from = fromValue;
		mid = midValue;
		to = toValue;
		
		tempFrom = from;
		tempTo = mid;

		MyInit();

		isPlay_Front = true;
		isPlay_Back = false;
		factor = 0f;

		if (midPos > 0f)
		{
			factorSpeed_Front = 1f / (duration * midPos);
		}

		if (midPos < 1f)
		{
			factorSpeed_Back = 1f / (duration * (1f - midPos));
		}
	}
	
	public void Play(float duration, bool isForward)
	{
		midPos = Mathf.Clamp01(midPos);

		if (isForward)
		{
			from = fromValue;
			mid = midValue;
			to = toValue;
		}
		else
		{
			from = toValue;
			// Reversing swaps only the ends; mid is kept, and midPos still measures the first
			// segment's share.
			mid = midValue;
			to = fromValue;
		}

		tempFrom = from;
		tempTo = mid;

		MyInit();

		isPlay_Front = true;
		isPlay_Back = false;
		factor = 0f;

		if (midPos > 0f)
		{
			factorSpeed_Front = 1f / (duration * midPos);
		}

		if (midPos < 1f)
		{
			factorSpeed_Back = 1f / (duration * (1f - midPos));
		}
	}
}
