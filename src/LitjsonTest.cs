/*
 * Logs PlayerPrefs reads around a DeleteAll.
 */
using UnityEngine;
using UnityEngine.UI;

public class LitjsonTest : MonoBehaviour
{
    [SerializeField]
    Text text;

    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("Test", 1);

        int i = PlayerPrefs.GetInt("Test", 1);

        Debug.Log(i);

        PlayerPrefs.DeleteAll();
       
        // i is a local copy, so DeleteAll leaves it at 1; the last read returns the freshly set 3.
        Debug.Log(i);

        PlayerPrefs.SetInt("Test", 3);
      

        Debug.Log(PlayerPrefs.GetInt("Test", 5));
    }

}
