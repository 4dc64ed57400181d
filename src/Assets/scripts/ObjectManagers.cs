/*
 * Keeps a static pool of idle Effect components keyed by name. GetSingleEffect reuses the oldest
 * idle effect for a name, or creates one through ObjectPools, and RecycleEffect files an effect
 * back under its Type, so reuse depends on Type matching the requested name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectManagers : MonoBehaviour
{
    static List<Effect> tempEffectList;
    static Effect tempEffect;
    public static Dictionary<string,List<Effect>> allEffectDic = new Dictionary<string,List<Effect>>();
    public static Effect GetSingleEffect(string effectName)
    {
        // A missing key and an empty list both lead to creating a new instance.
        if (allEffectDic.TryGetValue(effectName,out tempEffectList) && tempEffectList.Count>0)
        {
            tempEffect = tempEffectList[0];
            tempEffectList.RemoveAt(0);
        }
        else
        {
            tempEffect = InstanceEffect(effectName);
        }
        return tempEffect;
    }
    public static Effect InstanceEffect(string effectName)
    {
        return ObjectPools.Self.GetNeedObject(effectName).GetComponent<Effect>();
    }
    public static void RecycleEffect(Effect effect)
    {
        // The first recycle of a Type creates its list.
        if (allEffectDic.TryGetValue(effect.Type,out tempEffectList))
        {
            tempEffectList.Add(effect);
        }
        else
        {
            tempEffectList = new List<Effect>();
            tempEffectList.Add(effect);
            allEffectDic.Add(effect.Type,tempEffectList);
        }
    }
    /// <summary>
    /// Only forgets idle effects; their objects remain.
    /// </summary>
    public static void Clear()
    {
        allEffectDic.Clear();
    }
}
