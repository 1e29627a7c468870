/*
 * Displays one role's name, a gender text chosen by whether Gender equals 1, and Feel as a
 * percentage; UpdateFeel later refreshes only that percentage.
 */
using UnityEngine;
using UnityEngine.UI;

public class FeelItemUI : MonoBehaviour
{
    public Text name;
    public Text desc;
    public Text feel;
    Role role;

    public Role GetRole()
    {
        return role;
    }

    public void SetRole(Role role) { 
        this.role = role;
        name.text = role.Name;
        desc.text = role.Gender == 1 ? "男" : "女";
        feel.text = role.Feel + "%";

    }
	public void UpdateFeel()
	{
		feel.text = role.Feel + "%";
	}
}
