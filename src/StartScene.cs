using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// 开始场景UI
/// </summary>
public class StartScene : MonoBehaviour
{
    private GameObject juanzhu;
    // Start is called before the first frame update
    void Start()
    {
        juanzhu = transform.Find("捐助").gameObject;
        juanzhu.SetActive(false);
    }
    
    private void Update()
    {
        // Key presses are polled in Update, which runs every frame, so no Escape press is missed.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ExitGame();
        }
         
    }
    public void NewGame()
    {
        //初始化存档
        PlayerPrefs.SetInt("Reset", 1);
        ToGame();
    }
    public void ContinueGame()
    {
        ToGame();
    }
    public void ExitGame()
    {
        //初始化存档
        PlayerPrefs.SetInt("Reset", 0);
        Application.Quit();
    }

    public void JuanZhu()
    {
        juanzhu.SetActive(!juanzhu.activeSelf);
    }
    private void ToGame()
    {
        SceneManager.LoadScene("Game");
    }
}
