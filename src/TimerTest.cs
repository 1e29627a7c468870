using UnityEngine;

public class TimerTest : MonoBehaviour
{
	private bool isStart;
	private float timer;
    /// <summary>
    /// Starts counting on the first frame and logs the running total every frame.
    /// </summary>
    void Start()
    {
		isStart = true;

	}

    // Update is called once per frame
    void Update()
    {
		if (isStart)
        {
			timer += Time.deltaTime;
			Debug.Log(timer);
		}
	}
}
