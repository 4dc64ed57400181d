/*
 * Loads prefabs, textures and audio clips from Resources. Prefabs are looked up by logical name in
 * a name-to-path table read from the ObjectPools text asset. ReadDirectoryData must run before
 * GetNeedObject; otherwise the lookup throws, is caught, and null is returned. Awake points Self
 * at the instance it runs on, and that object persists across scenes unless isDestroyInChangeScene
 * is set. SaveDirectoryData writes the same one-JSON-object-per-line format that ReadDirectoryData
 * parses.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class ObjectPools : MonoBehaviour
{
    private static ObjectPools self;

    private Dictionary<string, GameObject> objPools = new Dictionary<string,GameObject>();
    private Dictionary<string, string> objPoolsDirectorys = new Dictionary<string, string>();

    public bool isDestroyInChangeScene;


    public static ObjectPools Self
    {
        get { return self; }
    }

    public Dictionary<string, GameObject> ObjPools
    {
        get { return objPools; }
    }

    public bool IsReadFinish
    { get; set; }

    void Awake()
    {
        self = this;

        if (!isDestroyInChangeScene)
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    public GameObject GetNeedObject(string objName)
    {
        try
        {
            // An unknown objName makes the dictionary indexer throw KeyNotFoundException, and a
            // missing asset makes Instantiate throw on null. The catch turns either case into a
            // logged error and a null result.
            return Instantiate(Resources.Load("ObjectPools/" + objPoolsDirectorys[objName])) as GameObject;
        }

        catch (System.Exception tempException)
        {
            string tempStr = tempException.ToString();
            Debug.LogError("< " + gameObject.name + " >---" + " | objName : " + objName + "\n Send Error : errorTxt : " + tempStr);

            return null;
        }        
    }

    public Texture GetNeedTexture(string texName)
    {
        try
        {
            // Resources.Load returns null for a missing path rather than throwing, so callers get
            // null in that case without any log.
            return Resources.Load("TexturePools/" + texName) as Texture;
        }

        catch (System.Exception tempException)
        {
            string tempStr = tempException.ToString();
            Debug.LogError("< " + gameObject.name + " >---" + " | texName : " + texName + "\n Send Error : errorTxt : " + tempStr);

            return null;
        }
    }

    public AudioClip GetNeedAudioClip(string clipName)
    {
        try
        {
            return Resources.Load("Musics/" + clipName) as AudioClip;
        }

        catch (System.Exception tempException)
        {
            string tempStr = tempException.ToString();
            Debug.LogError("< " + gameObject.name + " >---" + " | clipName : " + clipName + "\n Send Error : errorTxt : " + tempStr);

            return null;
        }
    }

    void SaveDirectoryData()
    {
        // The file is opened in append mode, so each call writes the whole table again after the
        // existing lines.
        using (StreamWriter writer = new StreamWriter(Application.dataPath + "/Resources/ObjectPools.txt", true))
        {
            foreach (string key in objPoolsDirectorys.Keys)
            {
                StringBuilder sb = new StringBuilder();
                JsonWriter writer2 = new JsonWriter(sb);

                writer2.WriteObjectStart();
                writer2.WritePropertyName("Key");
                writer2.Write(key);
                writer2.WritePropertyName("Value");
                writer2.Write(objPoolsDirectorys[key]);
                writer2.WriteObjectEnd();

                writer.WriteLine(sb.ToString());
            }
        }
    }

    public void ReadDirectoryData()
    {

        TextAsset txt = Resources.Load("ObjectPools") as TextAsset;

        string str = txt.text;

        char[] spliter = new char[]{'\n','\r'};
        // Splitting on both CR and LF and dropping empty entries gives one JSON object per line
        // under Windows or Unix line endings.
        string[] strArrs = str.Split(spliter, System.StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i != strArrs.Length; i++)
        {
            JsonData jd = JsonMapper.ToObject<JsonData>(strArrs[i]);
            // Dictionary.Add throws on a repeated Key, so a duplicate line in the file, or a
            // second call, stops the read with an exception before IsReadFinish is set.
            objPoolsDirectorys.Add((string)jd["Key"], (string)jd["Value"]);
        }

        IsReadFinish = true;
    }
}
