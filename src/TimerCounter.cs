/*
 * Adds scaled frame time to a running total and writes it to the attached label each frame, so
 * 3725.5 seconds shows as 01:02:05.50.
 */
using TMPro;
using UnityEngine;

public class TimerCounter : MonoBehaviour {
    float seconds;

    public string TimeString {
        get {
            string hour = Mathf.Floor(seconds / 3600).ToString("00");
            string minutes = Mathf.Floor((seconds % 3600) / 60).ToString("00");
            return $"{hour}:{minutes}:{(seconds % 60).ToString("00.00")}";
        }
    }

	void Update () {
        seconds += Time.deltaTime;
        GetComponent<TextMeshProUGUI>().text = $"Time\n{TimeString}";
	}
}
