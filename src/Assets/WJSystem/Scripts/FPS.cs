/*
 * Averages the per-frame rate over a fixed time window and shows it on a label, coloured red below
 * 10, yellow below 30 and green otherwise.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
    public UILabel label_FPS;
    public float updateInterval = 0.5f;

    private float accum;
    private int frames;
    private float timeleft;

    void Start()
    {
        timeleft = updateInterval;
    }

    void Update()
    {
        timeleft -= Time.deltaTime;
        // Adds this frame's rate scaled by timeScale; at timeScale 1 and deltaTime 0.02 this adds
        // 50.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            // This is the mean of per-frame rates; 25 frames each adding 50 show "50.00 FPS".
            float fps = accum / frames;
            string text = string.Format("{0:F2} FPS", fps);

            label_FPS.text = text;

            if (fps < 10)
            {
                label_FPS.color = Color.red;
            }
            else if (fps < 30)
            {
                label_FPS.color = Color.yellow;
            }
            else
            {
                label_FPS.color = Color.green;
            }

            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
    }
}
