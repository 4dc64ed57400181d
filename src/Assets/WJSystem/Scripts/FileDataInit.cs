/*
 * Loads JSON tables from Resources into Config one file per frame, then calls
 * ObjectPools.Self.ReadDirectoryData and WJMusics.Self.Init, and finally sets IsInitFinish so
 * callers can poll for completion. Each txtNames entry has the form "file,keyField": the part
 * before the comma names a Resources/JsonData asset, and the part after names the field whose
 * trimmed value becomes the Config key for each row. The sound setup depends on this order, since
 * WJMusics.Init reads the Config entries stored here.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class FileDataInit : MonoBehaviour 
{
    public static FileDataInit self;

    public string[] txtNames;

    private bool isInitFinish;

    public bool IsInitFinish
    {
        get { return isInitFinish; }

        set { isInitFinish = value; }
    }

    void Awake()
    {
        self = this;
        isInitFinish = false;
    }
		
	public void InitConfigInfo()
	{
        StartCoroutine(InitConfigInfoAsync());
	}

    IEnumerator InitConfigInfoAsync()
    {
        // Config is cleared first, so a repeated run replaces everything stored earlier.
        Config.Clear();
        string tempJs = null;

        for (int j = 0; j != txtNames.Length; j++)
        {
            TextAsset txt = Resources.Load("JsonData/" + txtNames[j].Substring(0, txtNames[j].IndexOf(','))) as TextAsset;
				
		    JsonData jd = JsonMapper.ToObject<JsonData>(txt.text);
				
		    JsonData jdArray = jd["data"];				
			
			for(int i = 0;i!= jdArray.Count;i++)
			{			
				tempJs = JsonMapper.ToJson(jdArray[i]);
				
				// Each element of "data" is serialized back to JSON whole and stored under its key
				// field, so later readers parse the full row.
				Config.SetString(((string)jdArray[i][txtNames[j].Substring(txtNames[j].IndexOf(',')+1)]).Trim(),tempJs);
			}

            tempJs = null;
            Resources.UnloadAsset(txt);

            // Yields after each file so loading is spread over frames instead of stalling one
            // frame.
            yield return null;
        }

        if (ObjectPools.Self == null)
        {
            Debug.LogError("Error : ObjectPools.self == null !");
        }
        else
        {
            ObjectPools.Self.ReadDirectoryData();
        }

        yield return null;

        
        if (WJMusics.Self == null)
        {
            Debug.LogError("Error : WJMusics.Self == null !");
        }
        else
        {
            WJMusics.Self.Init();
        }

        yield return null;

        isInitFinish = true;
    }
}
