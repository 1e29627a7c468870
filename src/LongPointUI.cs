/*
 * Turns a press held on a nickname entry into a toast showing that nickname's description.
 * Pressing starts a timer in Update; once it passes sleep seconds, 1.5 by default, the press is
 * logged and the toast shown. Releasing hides the toast and clears the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;



[RequireComponent(typeof(NickItemUI))]
public class LongPointUI : MonoBehaviour,IPointerDownHandler,IPointerUpHandler
{
    bool isStart;
    float timer;
    public float sleep = 1.5f;
    NickItemUI nickItemUI;
	// Start is called before the first frame update
	void Start()
    {
        nickItemUI = GetComponent<NickItemUI>();
    }

    // Update is called once per frame
    void Update()
    {
        if (timer < sleep&&isStart)
        {
            timer += Time.deltaTime;
            if (timer>sleep)
            {
                SaveTool.SaveDebug("长按事件");
                // Resetting while still pressed makes the toast fire again after another sleep
                // seconds.
                timer = 0;
                GameFacade.Instance.ShowToast(transform.position, nickItemUI.GetNick().Desc);
				//显示详细效果
			}
		}
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isStart = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GameFacade.Instance.HideToast();
        isStart = false;
        timer = 0;
    }

}
