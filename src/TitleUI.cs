/*
 * Fills a popup with a title, text and labelled buttons, and runs the event paired with a clicked
 * button. AddListener enables the first buttonNum buttons, so buttonNames and the events need that
 * many entries. Execute plays a sound, invokes the event at index, removes its listeners so it
 * fires once, then hides the popup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TitleUI : MonoBehaviour
{
	[SerializeField]
    private Text title;
	[SerializeField]
	private Text content;
	//存放按钮的数组
	[SerializeField]
	private Button[] btns;
	private UnityEvent[] unityEvents;
	public void AddListener(string title, string content, int buttonNum,string[] buttonNames,params UnityEvent[] unityEvents)
	{
		this.title.text = title;
		this.content.text = content;
		this.unityEvents = unityEvents;
		for (int index = 0; index < buttonNum; index++)
		{
			btns[index].gameObject.SetActive(true);
			btns[index].GetComponentInChildren<Text>().text = buttonNames[index];
		}

	}
	private int index;
	public void Execute(int index)
	{
		GameFacade.Instance.SoundOnPlay();
		unityEvents[index].Invoke();
		unityEvents[index].RemoveAllListeners();
		GameFacade.Instance.HideTitle();
	}
}
