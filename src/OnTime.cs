/*
 * Works as a stopwatch label. Start zeroes the total, and each physics step adds the step time,
 * then shows minutes, seconds and hundredths.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnTime : MonoBehaviour
{
    public static OnTime instance;

    private int hour;
    private int minute;
    private int second;
    private int millisecond;
    public float timeSpend;
    public Text text_timeSpend;
    private void Start()
    {
        instance = this;
        timeSpend = 0;
        text_timeSpend.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
    }
    private void FixedUpdate()
    {
        timeSpend += Time.deltaTime;
        hour = (int)(timeSpend / (3600));
        minute = (int)((timeSpend - hour * 3600) / 60);
        second = (int)(timeSpend - hour * 3600 - minute * 60);
        // This is the fraction of a second times 100, so it holds hundredths. For 75.42 s the
        // steps above give 0 h, 1 min and 15 s, and the label reads "01:15:42".
        millisecond = (int)((timeSpend - (int)timeSpend) * 100);
        text_timeSpend.text = string.Format("{0:D2}:{1:D2}:{2:D2}", minute, second, millisecond);
    }
}
