/*
 * Drives the game screen. Init caches child objects from the serialized roots by fixed index or
 * name, builds one list item per title and per shown role, and draws the attribute bars from
 * GameFacade.Instance.ProDic. Later calls refresh the bars, lives and reign time, animate the next
 * card into place, describe a card's effects by reflecting onto the private helper named in each
 * effect, slide the two pop-up panels, and show toasts and the end panel. Init must run before any
 * other public method, since they all use the cached fields.
 */
using UnityEngine;
using DG.Tweening;
using System.Text;
using UnityEngine.UI;
using System.Reflection;
using System;
using UnityEngine.Events;

public class UIManager : MonoBehaviour
{
    [SerializeField]//上UI
    Transform top;
    [SerializeField]//中UI
    public Transform panel;

    [SerializeField]//任务UI
    Transform mission;

    [SerializeField]//下UI
    Transform down;

    [SerializeField]//提示框
    Transform toast;

    [SerializeField]//游戏结束UI
    Transform gameOver;

    /// <summary>
    /// 进度
    /// </summary>
    private Slider slider_People, slider_Army, slider_Polity, slider_Money;
    /// <summary>
    /// 生命标识
    /// </summary>
    private Transform transLife_People, transLife_Army, transLife_Polity, transLife_Money;
    /// <summary>
    /// 提示
    /// </summary>
    private Transform hintGroup;
    /// <summary>
    /// 卡片
    /// </summary>
    private Transform cardGroup;
    /// <summary>
    /// 官员好感度
    /// </summary>
    private Transform feelPanel;
    /// <summary>
    /// 治国称号UI
    /// </summary>
    private Transform nickPanel;

    /// <summary>
    /// 治国称号
    /// </summary>
    private Text nickTxt;
    /// <summary>
    /// 上任时间
    /// </summary>
    private Text timeTxt;

    /// <summary>
    /// 游戏结束UI
    /// </summary>
    private TitleUI gameOverUI;
    /// <summary>
    /// 初始化UI
    /// </summary>
    public void Init()
    {
        // The first four children of top must be ordered people, army, polity, money, and each
        // needs a 'Slider' and a 'LifeIcon' child.
        slider_People = top.GetChild(0).Find("Slider").GetComponent<Slider>();
        slider_Army = top.GetChild(1).Find("Slider").GetComponent<Slider>();
        slider_Polity = top.GetChild(2).Find("Slider").GetComponent<Slider>();
        slider_Money = top.GetChild(3).Find("Slider").GetComponent<Slider>();

        transLife_People = top.GetChild(0).Find("LifeIcon").transform;
        transLife_Army = top.GetChild(1).Find("LifeIcon").transform;
        transLife_Polity = top.GetChild(2).Find("LifeIcon").transform;
        transLife_Money = top.GetChild(3).Find("LifeIcon").transform;

        // The icons start hidden, so ChangeLife fades each one in the first time its count is
        // positive.
        transLife_People.gameObject.SetActive(false);
        transLife_Army.gameObject.SetActive(false);
        transLife_Polity.gameObject.SetActive(false);
        transLife_Money.gameObject.SetActive(false);

        toast.gameObject.SetActive(false);

        cardGroup = panel.GetChild(0);
        hintGroup = panel.GetChild(1);

        feelPanel = mission.Find("FeelPanel");
        nickPanel = mission.Find("NickPanel");

        nickTxt = down.Find("Nick").GetComponent<Text>();
        timeTxt = down.Find("Time").GetComponent<Text>();

        gameOverUI = gameOver.GetComponentInChildren<TitleUI>();
        // If several titles are finished, the last one the dictionary enumerates is the one shown.
        foreach (Nick n in GameFacade.Instance.NickDic.Values)
        {
            if (n.IsFinish)
            {
                nickTxt.text = n.Name;
            }
        }

        UpdateSlider();

        InitFeelPanel();

        InitNickPanel();

        HideHint();
    }


    /// <summary>
    /// 实例化UI物体
    /// </summary>
    private void InitNickPanel()
    {
        foreach (var item in GameFacade.Instance.NickDic)
        {
            GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/NickItem"));
            // SetParent keeps the world transform by default, so the scale is reset to one after
            // parenting.
            go.transform.SetParent(nickPanel.GetChild(0));
            go.GetComponent<NickItemUI>().SetNick(item.Value);
            // Back-link so Nick.UpdateNick can refresh this item's icon when the title is earned.
            item.Value.NickItemUI = go.GetComponent<NickItemUI>();
            go.transform.localScale = Vector3.one;
        }
        // The panel is built while active, then hidden; ChangeUIActive shows it later.
        nickPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// 实例化UI物体
    /// </summary>
    private void InitFeelPanel()
    {
        foreach (var item in GameFacade.Instance.RoleDic)
        {
            // Hidden roles get no item, so their FeelItemUI stays null and Role.SetFeel skips the
            // UI update.
            if (item.Value.IsShow)
            {
                GameObject go = Instantiate(Resources.Load<GameObject>("Prefabs/FeelItem"));
                go.transform.SetParent(feelPanel.GetChild(0));
                go.GetComponent<FeelItemUI>().SetRole(item.Value);
                item.Value.FeelItemUI = go.GetComponent<FeelItemUI>();
                go.transform.localScale = Vector3.one;
            }
        }
        feelPanel.gameObject.SetActive(false);
    }
    /// <summary>
    /// 更新上UI
    /// </summary>
    public void UpdateSlider()
    {
        // The four bar values and four life counts are read by fixed names; each key must exist in
        // ProDic, or the indexer throws KeyNotFoundException.
        slider_People.value = GameFacade.Instance.ProDic["people"];
        slider_Army.value = GameFacade.Instance.ProDic["army"];
        slider_Polity.value = GameFacade.Instance.ProDic["polity"];
        slider_Money.value = GameFacade.Instance.ProDic["money"];

        ChangeLife(transLife_People, GameFacade.Instance.ProDic["peopleLife"]);
        ChangeLife(transLife_Army, GameFacade.Instance.ProDic["armyLife"]);
        ChangeLife(transLife_Polity, GameFacade.Instance.ProDic["polityLife"]);
        ChangeLife(transLife_Money, GameFacade.Instance.ProDic["moneyLife"]);

        // This runs on every bar refresh, so the reign text retypes and the clock sound plays each
        // time.
        UpdateTime(GameFacade.Instance.ProDic["time"]);
    }
    /// <summary>
    /// 播放卡片动画
    /// </summary>
    public void SetCardUI(Card card, bool isChange = true)
    {
        // Works on the last child, which UGUI draws on top, and moves it from (Screen.width,
        // Screen.height) in local space to the centre over 0.5 seconds.
        cardGroup.GetChild(cardGroup.childCount - 1).GetComponent<CardUI>().SetCard(card);

        cardGroup.GetChild(cardGroup.childCount - 1).localPosition = new Vector2(Screen.width, Screen.height);

        cardGroup.GetChild(cardGroup.childCount - 1).DOLocalMove(Vector3.zero, 0.5f);
        HideHint();
        if (isChange)
        {
            // Making it the first child means the next call fills a different child, so the cards
            // in the group are reused in rotation.
            cardGroup.GetChild(cardGroup.childCount - 1).SetAsFirstSibling();
        }
    }


    /// <summary>
    /// 显示值影响提示
    /// </summary>
    /// <param name="approveOrOppose"></param>
    /// <param name="pros"></param>
    public void ShowHint(string approveOrOppose, string pros)
    {
        hintGroup.gameObject.SetActive(true);
        hintGroup.GetChild(0).GetComponent<Text>().text = approveOrOppose;
        StringBuilder stringBuilder = new StringBuilder();
        // pros uses the card effect format 'Name_arg#Name_arg'. Example: 'Army_-6#Life_1' calls
        // Army, which gives Army's label plus a double down arrow, then Life, which gives its
        // fixed text; both are appended with no separator.
        foreach (string str in pros.Split('#'))
        {
            string[] strs = str.Split('_');
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;//通过标记符确定调用的目标方法（非公共&方法变量）
            object[] objs = new object[] { strs };//方法参数

            try
            {
                // GetMethod returns null when no private helper here has that name, so Invoke
                // throws and the catch logs the effect; helpers that return null append nothing.
                stringBuilder.Append(GetType().GetMethod(strs[0], flags).Invoke(this, objs));
            }
            catch
            {
                // Logs every field of the effect, however many it has.
                SaveTool.SaveDebug("Exp:" + string.Join(":", strs));
            }
        }
        hintGroup.GetChild(1).GetComponent<Text>().text = stringBuilder.ToString();
    }


    /// <summary>
    /// Expects four numbers after the name, in the order people, army, polity, money.
    /// 'Value_3_0_-5_1' gives people up, polity double down and money up, while army is skipped
    /// because it is zero.
    /// </summary>
    private string Value(string[] strs)
    {
        StringBuilder sb = new StringBuilder();

        sb.Append(ChangePro(strs[1], "民意"));
        sb.Append(ChangePro(strs[2], "军事"));
        sb.Append(ChangePro(strs[3], "政治"));
        sb.Append(ChangePro(strs[4], "经济"));

        return sb.ToString();
    }
    private string People(string[] strs)
    {
        return ChangePro(strs[1], "民意");
    }
    private string Army(string[] strs)
    {
        return ChangePro(strs[1], "军事");
    }
    private string Polity(string[] strs)
    {
        return ChangePro(strs[1], "政治");
    }
    private string Money(string[] strs)
    {
        return ChangePro(strs[1], "经济");
    }
    /// <summary>
    /// These effects return null, so they add no text to the hint.
    /// </summary>
    private string Feel(string[] strs)
    {
        return null;
    }
    private string To(string[] strs)
    {
        return null;
    }
    private string Add(string[] strs)
    {
        return null;
    }
    private string Addclass(string[] strs)
    {
        return "增加" + strs[1] + "牌组";
    }
    private string Life(string[] strs)
    {
        return "增加一次免疫";
    }
    private string Reset(string[] strs)
    {
        return "重置一类属性";
    }
    private string Pro(string[] strs)
    {
        return null;
    }
    private string End(string[] strs)
    {
        return null;
    }

    private string ChangePro(string str, string prostr)
    {
        StringBuilder stringBuilder = new StringBuilder();
        // int.Parse throws FormatException on non-numeric text, and ShowHint's catch then logs the
        // whole effect.
        int pro = int.Parse(str);
        // A zero change returns an empty string, so unchanged attributes do not appear.
        if (pro != 0)
        {
            stringBuilder.Append(prostr);
            SplitChangePro(ref stringBuilder, pro);
        }
        return stringBuilder.ToString();
    }

    private void SplitChangePro(ref StringBuilder stringBuilder, int value)
    {
        // A magnitude of 5 or more gets two arrows: 7 gives double up, 3 single up, -2 single down
        // and -5 double down. Zero never arrives, since ChangePro filters it.
        if (value >= 5)
        {
            stringBuilder.Append("↑↑ ");
        }
        else if (value > 0)
        {
            stringBuilder.Append("↑  ");
        }
        else if (value > -5)
        {
            stringBuilder.Append("↓  ");
        }
        else if (value <= -5)
        {
            stringBuilder.Append("↓↓ ");
        }
    }

    /// <summary>
    /// 隐藏提示
    /// </summary>
    public void HideHint()
    {
        // Only deactivates the group when it is currently active; calling this on a hidden group
        // does nothing.
        if (hintGroup.gameObject.activeSelf)
        {
            hintGroup.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 隐藏或显示上弹UI
    /// </summary>
    /// <param name="uiName"></param>
    public void ChangeUIActive(string uiName)
    {
        GameFacade.Instance.SoundOnPlay();
        // uiName is compared with the GameObject names of the two panels; any other name only
        // plays the sound.
        if (uiName == feelPanel.name)
        {
            // Slides by the panel's own height from its current position; a toggle while it still
            // slides is ignored, so it only moves between its two places.
            if (DOTween.IsTweening(feelPanel)) return;
            float posY = feelPanel.localPosition.y;
            if (feelPanel.gameObject.activeSelf)
            {
                feelPanel.DOLocalMoveY(posY - feelPanel.GetComponent<RectTransform>().rect.height, 0.5f);
                // The panel stays active until the fade ends, so an immediate second toggle still
                // sees it as open and is stopped by the tween guard.
                feelPanel.GetComponent<Image>().DOFade(0, 0.5f).onComplete = delegate { feelPanel.gameObject.SetActive(false); };
            }
            else
            {
                // Shown at once, so the panel counts as open and is seen while it slides in.
                feelPanel.gameObject.SetActive(true);
                feelPanel.DOLocalMoveY(posY + feelPanel.GetComponent<RectTransform>().rect.height, 0.5f);
                feelPanel.GetComponent<Image>().DOFade(1, 0.5f);
            }
            // Opening or closing one panel also toggles the other when that one is showing. The
            // recursion ends through the tween guard: the nested call finds this panel's active
            // flag still true and re-enters here, where the move just started makes it return.
            // Each nested call also plays the sound.
            if (nickPanel.gameObject.activeSelf)
            {
                ChangeUIActive(nickPanel.name);
            }
        }
        else if (uiName == nickPanel.name)
        {
            // A toggle while the panel still slides is ignored.
            if (DOTween.IsTweening(nickPanel)) return;
            float posY = nickPanel.localPosition.y;
            if (nickPanel.gameObject.activeSelf)
            {
                nickPanel.DOLocalMoveY(posY - nickPanel.GetComponent<RectTransform>().rect.height, 0.5f);
                nickPanel.GetComponent<Image>().DOFade(0, 0.5f).onComplete = delegate { nickPanel.gameObject.SetActive(false); };
            }
            else
            {
                // Shown at once, so the panel counts as open and is seen while it slides in.
                nickPanel.gameObject.SetActive(true);
                nickPanel.DOLocalMoveY(posY + nickPanel.GetComponent<RectTransform>().rect.height, 0.5f);
                nickPanel.GetComponent<Image>().DOFade(1, 0.5f);
            }
            if (feelPanel.gameObject.activeSelf)
            {
                ChangeUIActive(feelPanel.name);
            }
        }
    }


    /// <summary>
    /// 生命标识
    /// </summary>
    private void ChangeLife(Transform trans, int lifeNum)
    {
        trans.GetComponentInChildren<Text>().text = lifeNum.ToString();
        // The count text is always updated, and a negative count changes neither visibility
        // branch. Showing fades alpha to 1 over 2 seconds; at zero, alpha fades to 0 over 1.5
        // seconds and the icon then deactivates.
        if (lifeNum > 0 && !trans.gameObject.activeSelf)
        {
            trans.gameObject.SetActive(true);
            DOTween.ToAlpha(() => trans.GetComponent<Image>().color, (x) => trans.GetComponent<Image>().color = x, 1, 2);
        }
        else if (lifeNum == 0 && trans.gameObject.activeSelf)
        {
            DOTween.ToAlpha(() => trans.GetComponent<Image>().color, (x) => trans.GetComponent<Image>().color = x, 0, 1.5f).onComplete = delegate { trans.gameObject.SetActive(false); };
        }
    }


    /// <summary>
    /// 改变Nick
    /// </summary>
    /// <param name="nick"></param>
    public void UpdateDownNick(string nick)
    {
        nickTxt.text = string.Empty;
        // Alpha is zeroed first so the title types in over 3 seconds while fading in; DOText's
        // third argument enables rich text.
        nickTxt.color = new Color(nickTxt.color.r, nickTxt.color.g, nickTxt.color.b, 0);
        nickTxt.DOText(nick, 3, true);
        nickTxt.DOFade(1, 3);
    }
    /// <summary>
    /// 改变上任时间UI
    /// </summary>
    /// <param name="time"></param>
    private void UpdateTime(int time)
    {
        timeTxt.text = string.Empty;
        timeTxt.color = new Color(1, 1, 1, 0);

        // time counts months: 27 gives year 2 and month 3, which uses the year form; 5 gives year
        // 0, so only the months show.
        int year = time / 12;
        int month = time % 12;

        string str;
        if (year > 0)
        {
            str = $"在位{year}年{month}月";
        }
        else
        {
            str = $"在位{month}月";
        }
        timeTxt.DOText(str, 1, true);
        timeTxt.DOFade(1, 1);
        GameFacade.Instance.SoundOnPlay("clock");
    }

    public void ShowToast(Vector3 position, string str)
    {
        // The same text goes to the toast's own Text and to its second child's Text.
        toast.GetComponent<Text>().text = str;
        toast.GetChild(1).GetComponent<Text>().text = str;
        toast.gameObject.SetActive(true);
        // The toast keeps the given world y and z, but its x is forced to 0.
        Vector3 vs = new Vector3(0, position.y, position.z);
        toast.transform.position = vs;
        // Scale grows to one over 1 second from its current value, which is zero after HideToast
        // finishes.
        DOTween.To(() => toast.localScale, (x) => toast.localScale = x, Vector3.one, 1);
    }
    public void HideToast()
    {
        // Deactivation waits for the shrink to finish.
        DOTween.To(() => toast.localScale, (x) => toast.localScale = x, Vector3.zero, 1).onComplete = delegate { toast.gameObject.SetActive(false); };
    }

    /// <summary>
    /// Uses the fixed title 'GAMEOVER'; buttonNum, the names and the events are passed on untouched
    /// to TitleUI.AddListener.
    /// </summary>
    public void GameOver(string content, int buttonNum, string[] buttonNames, params UnityEvent[] unityEvents)
    {
        GameOver("GAMEOVER", content, buttonNum, buttonNames, unityEvents);
    }

    public void GameOver(string title, string content, int buttonNum, string[] buttonNames, params UnityEvent[] unityEvents)
    {
        ShowTitle(title, content, buttonNum, buttonNames, unityEvents);
    }

    private void ShowTitle(string title, string content, int buttonNum, string[] buttonNames, UnityEvent[] unityEvents)
    {
        gameOver.gameObject.SetActive(true);
        // The backdrop fades to alpha 0.7 over 1 second; HideTitle fades it to 0.3 before
        // deactivating, so a later show starts from 0.3.
        DOTween.ToAlpha(() => gameOver.gameObject.GetComponent<Image>().color, (x) => gameOver.gameObject.GetComponent<Image>().color = x, 0.7f, 1);
        gameOverUI.AddListener(title, content, buttonNum, buttonNames, unityEvents);
    }
    public void HideTitle()
    {
        DOTween.ToAlpha(() => gameOver.gameObject.GetComponent<Image>().color, (x) => gameOver.gameObject.GetComponent<Image>().color = x, 0.3f, 1).onComplete = delegate { gameOver.gameObject.SetActive(false); };
    }
}
