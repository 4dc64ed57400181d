// Stand-in for 2D Toolkit's tk2dSpriteAnimator: Play keeps the playing clip's name; no frames are drawn.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string playingClipName = "";

    public void Play(string clipName)
    {
        playingClipName = clipName;
    }
}
