/*
 * Serializable record pairing a sound id with a named audio clip and a loop flag.
 */
using UnityEngine;

[System.Serializable]
public class MusicInfo
{
    public SoundId id;
    public string clipName;
    public AudioClip clip;
    public bool loop;
}
