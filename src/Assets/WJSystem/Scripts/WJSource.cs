/*
 * Plays one clip on the attached AudioSource and, for a non-looping clip, hands itself back to the
 * WJMusics pool shortly after the clip ends. Looping clips stay until Recycle is called.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 挂接在AudioSource节点上, 为其提供一些便捷操作
/// </summary>
public class WJSource : MonoBehaviour
{
	public AudioSource audioSource;
	public SoundId clipId;



	public void Play(SoundId clipId, AudioClip clip, float volume, bool loop)
	{
		this.clipId = clipId;

		audioSource.clip = clip;
		audioSource.volume = volume;
		audioSource.loop = loop;
		audioSource.Play();

		if (!loop)
		{
			// clip.length is read after playback starts, so a null non-looping clip throws here.
			StartCoroutine(DelayRecycle(clip.length + 0.05f));
		}
	}

	public void SetVolume(float volume)
	{
		audioSource.volume = volume;
	}

	public void Recycle()
	{
		if (audioSource.isPlaying)
		{
			audioSource.Stop();
		}

		audioSource.clip = null;

		// 回池
		WJMusics.Self.RecycleWJSource(this);
	}

	private IEnumerator DelayRecycle(float duration)
	{
		yield return new WaitForSeconds(duration);
		Recycle();
	}
}
