/*
 * Exercises the TitleUI popup. On Start it finds the object named Popup and fills its title and
 * text with the same fixed string, plus three buttons whose events each log a fixed message.
 * Listeners are added first, because TitleUI.Execute invokes an event and then clears it.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TestTitle : MonoBehaviour
{

    private UnityEvent ButtonZeroEvent = new UnityEvent();
    private UnityEvent ButtonOneEvent = new UnityEvent();
    private UnityEvent ButtonTwoEvent = new UnityEvent();

    

    private void Start()
    {
        ButtonZeroEvent.AddListener(() => {
            Debug.Log("重新开始");
        });
        ButtonOneEvent.AddListener(() => {
            Debug.Log("退出");
        });
        ButtonTwoEvent.AddListener(() => {
            Debug.Log("取消");
        });
        TitleUI titleUI = GameObject.Find("Popup").GetComponent<TitleUI>();
        titleUI.AddListener("游戏结束", "游戏结束", 3, new string[]
        {
            "重新开始", "退出", "取消"
        },ButtonZeroEvent,ButtonOneEvent,ButtonTwoEvent);

    }
}
