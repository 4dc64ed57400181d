/*
 * Plays sounds through a pool of WJSource objects, and plays music through one main AudioSource,
 * using clip names and loop flags read from Config. Init must run after Config holds entries
 * sound_0 through sound_endSoundIndex, and each of those names must be a SoundId member. A clip is
 * loaded on its first Play and cached in its MusicInfo. GetSingleIdleWJSource moves a source into
 * the active list, and RecycleWJSource moves it back to the idle list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class WJMusics : MonoBehaviour
{
	private static WJMusics self;
	
	public AudioSource mainSource;
	
	public WJSource mWJSource;
	
	[Range(1,50)]
	public int endSoundIndex=39;
	
	[Range(0,1)]
	public float volume;
	
	[Range(0,1)]
	public int firstSoundIndex;
	
	public List<WJSource> mIdleWJSourceList;
	private List<WJSource> mWJSourceList;
	
	[SerializeField]
	private List<MusicInfo> mMusicInfoList;
	
	private WJSource tempWJSource;
	private MusicInfo tempMusicInfo;
	
	private float originVolume;
	private bool isSoundOff;
	
	public static WJMusics Self
	{
		get { return self; }
	}

	public bool IsSoundOff
	{
		get { return isSoundOff; }
	}

	void Awake()
	{
		self = this;
		
		mWJSourceList = new List<WJSource>();
		mMusicInfoList = new List<MusicInfo>();
		
		originVolume = volume;
		
		DontDestroyOnLoad(this.gameObject);
	}

    public void Init()
    {
		string sound_id = string.Empty;
		string jsonStr = string.Empty;
		JsonData jd = null;
        MusicInfo tempInfo = null;

        mMusicInfoList.Clear();
        
        // The bound is inclusive: with endSoundIndex 39 this reads 40 entries, sound_0 to
        // sound_39.
        for (int i = 0; i <= endSoundIndex; i++)
        {
            sound_id = "sound_" + i;
            jsonStr = Config.GetString(sound_id);
            jd = JsonMapper.ToObject<JsonData>(jsonStr);

            tempInfo = new MusicInfo();
            // Enum.Parse throws if the id string is not a SoundId member, which stops Init partway
            // through.
            tempInfo.id = (SoundId)System.Enum.Parse(typeof(SoundId), sound_id);
            tempInfo.clipName = ((string)jd["clipName"]).Trim();
            // The loop flag is true only when the JSON value is exactly 1.
            tempInfo.loop = (int)jd["loop"] == 1 ? true : false;
            tempInfo.clip = null;

            mMusicInfoList.Add(tempInfo);
        }
    }

	public void Play(SoundId id)
	{			
		for(int i=0;i!=mMusicInfoList.Count;i++)
		{
			if(mMusicInfoList[i].id==id)
			{				
				tempMusicInfo = mMusicInfoList[i];

                if (tempMusicInfo.clip == null)
                {
                    tempMusicInfo.clip = ObjectPools.Self.GetNeedAudioClip(tempMusicInfo.clipName);
                }
                
                // Each call takes its own source, so playing the same id twice runs two
                // overlapping sources.
                tempWJSource = GetSingleIdleWJSource();
            		
				tempWJSource.Play(tempMusicInfo.id,tempMusicInfo.clip,volume,tempMusicInfo.loop);

                break;
            }
        }
    }

    public void PlayInMainSource(SoundId id)
    {
        for (int i = 0; i != mMusicInfoList.Count; i++)
        {
            if (mMusicInfoList[i].id == id)
            {
                tempMusicInfo = mMusicInfoList[i];

                if (tempMusicInfo.clip == null)
                {
                    tempMusicInfo.clip = ObjectPools.Self.GetNeedAudioClip(tempMusicInfo.clipName);
                }

                mainSource.clip = tempMusicInfo.clip;
                mainSource.loop = tempMusicInfo.loop;
                mainSource.volume = volume;
                mainSource.Play();

                break;
            }
        }
    }
	
	public void Stop(SoundId mSoundId)
	{		
		for(int i = 0;i!=mWJSourceList.Count;i++)
		{
			// Only the first active source with a matching clipId is recycled; other sources
			// playing the same id continue.
			if(mWJSourceList[i].clipId==mSoundId)
			{
				mWJSourceList[i].Recycle();
				break;
			}
		}		
	}
	
	public void StopAll()
	{		
		for(int i = 0;i!=mWJSourceList.Count;i++)
		{			 
			mWJSourceList[i].Recycle();
		}
		
		// After every active source is recycled, the active list is emptied here.
		mWJSourceList.Clear();
	}
	
	private void SetVolume()
	{		
		for(int i = 0;i!=mWJSourceList.Count;i++)
		{			
			mWJSourceList[i].SetVolume(volume);
		}

        for (int i = 0; i != mIdleWJSourceList.Count; i++)
        {
            mIdleWJSourceList[i].SetVolume(volume);
        }

        mainSource.volume = volume;
    }

	public void SoundToggle()
	{
		isSoundOff = !isSoundOff;
		// Turning sound back on restores originVolume, the value volume had in Awake.
		volume = isSoundOff ?  0 : originVolume;
		
		SetVolume();		
	}
	
	private WJSource GetSingleIdleWJSource()
	{
		if(mIdleWJSourceList.Count>0)
		{
			// Reuses the first idle source; only when none is idle does it clone mWJSource under
			// this object at zero local position and unit scale.
			tempWJSource = mIdleWJSourceList[0];			
			mIdleWJSourceList.RemoveAt(0);
		}
		else
		{		
			tempWJSource = (Instantiate(mWJSource.gameObject) as GameObject).GetComponent<WJSource>();
			tempWJSource.transform.parent = transform;
			tempWJSource.transform.localScale = Vector3.one;
			tempWJSource.transform.localPosition = Vector3.zero;
			
			if(!tempWJSource.gameObject.activeSelf)
			{
				tempWJSource.gameObject.SetActive(true);
			}
		}
		
		mWJSourceList.Add(tempWJSource);		
		return tempWJSource;
	}
	
	public void RecycleWJSource(WJSource tempWJSource)
	{
		for(int i = 0;i!=mWJSourceList.Count;i++)
		{
			if(tempWJSource==mWJSourceList[i])
			{
				mWJSourceList.RemoveAt(i);
				break;
			}
		}
		
		// The source is added to the idle list whether or not it was found in the active list.
		mIdleWJSourceList.Add(tempWJSource);
	}
	
}
