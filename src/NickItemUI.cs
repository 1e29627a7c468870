/*
 * Shows one nickname's name and hint with a finished or unfinished sprite chosen from IsFinish;
 * UpdateIcon can rerun after the state changes, but only after SetNick, since it reads the stored
 * nickname.
 */
using UnityEngine;
using UnityEngine.UI;


public class NickItemUI : MonoBehaviour
{
    public Text name;
    public Text hint;
    public Image icon;
    public Sprite finishIcon;
    public Sprite unfinishIcon;
	Nick nick;
    public Nick GetNick()
    {
        return nick;
    }
    public void SetNick(Nick nick)
    {
        this.nick = nick;
        name.text = nick.Name;
        hint.text = nick.Hint;
        UpdateIcon();
	}
	public void UpdateIcon()
    {
        if (nick.IsFinish)
        {
            icon.sprite = finishIcon;
        }else
        {
            icon.sprite = unfinishIcon;
        }
    }
}
