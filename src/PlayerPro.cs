using Random = System.Random;
using UnityEngine;

public class PlayerPro : MonoBehaviour
{
    /// <summary>
    /// Set to 5 on Start and not read by any code in this file.
    /// </summary>
    private int pro_people;
    private int pro_army;
    private int pro_money;

    // Start is called before the first frame update
    void Start()
    {
        EnterGame();
    }

    public void EnterGame()
    {
        pro_people = 5;
        pro_army = 5;
        pro_money = 5;
    }
}
