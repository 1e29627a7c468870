/*
 * On each Escape press, adds listeners to the first two dialog events and opens a three-button
 * exit dialog. Button zero saves ProDic and the card order, then loads the Start scene; button one
 * saves them and quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CtrlManager : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            GameFacade.Instance.buttonZeroEvent.AddListener(() => {
                SaveTool.Save(GameFacade.Instance.ProDic, GameFacade.Instance.UseCardIndexList);
                SceneManager.LoadScene("Start");
            });
            GameFacade.Instance.buttonOneEvent.AddListener(() => {
                SaveTool.Save(GameFacade.Instance.ProDic, GameFacade.Instance.UseCardIndexList);
                Application.Quit();
            });
            GameFacade.Instance.GameOver("Title", "是否退出游戏", 3, new string[] {"返回主界面", "退出游戏", "关闭此窗口"});
        }
    }
}
