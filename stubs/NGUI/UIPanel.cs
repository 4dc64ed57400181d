// Stand-in for NGUI's UIPanel and UIRoot: they hold their values; no clipping or drawing here.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange = new Vector4(0f, 0f, 640f, 960f);
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
