/*
 * Holds the game's shared state and drives each turn. Start loads roles, nicks, cards, sounds and
 * starting values through JsonManager, restores balances and card order from SaveTool when a save
 * exists, and lays out the first three cards. ProDic holds the four balances, kept in 0..20, plus
 * their spare lives and a time counter. UseCardIndexList holds card ids in play order, with its
 * first three entries on screen. Actions change balances through UpdateSlider or SetSlider, then
 * call UpdateStep. UpdateStep judges the balances, spends a life or ends the game, and otherwise
 * advances time and brings in the next card.
 */
using System.Linq;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class GameFacade : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other classes reach this object through Instance, so it is usable only after
    /// this component has woken.
    /// </summary>
    public static GameFacade _instance;
    public static GameFacade Instance { get { return _instance; } private set { } }
    public Dictionary<string, Role> RoleDic = new Dictionary<string, Role>();
    public Dictionary<string, Nick> NickDic = new Dictionary<string, Nick>();
    public Dictionary<string, Card> AllCardDic = new Dictionary<string, Card>();
    public Dictionary<string, Card> CurrentCardDic = new Dictionary<string, Card>();
    /// <summary>
    /// Keys used here: people, army, polity and money, each of those with a Life suffix, and time.
    /// </summary>
    public Dictionary<string, int> ProDic = new Dictionary<string, int>();
    public Dictionary<string, AudioClip> SoundDic = new Dictionary<string, AudioClip>();

    /// <summary>
    /// Card ids in draw order; index 0 is the front card on screen and index 2 the third. SetCardUI
    /// removes the front each step, and ActionManager inserts new cards at index 3 or later.
    /// </summary>
    public List<string> UseCardIndexList { get; private set; }

    private UIManager uiManager;
    [SerializeField] private SoundManager soundManager;
    private ActionManager actionManager;

    /// <summary>
    /// Handlers for the dialog buttons, passed to UIManager.GameOver in order. Callers add
    /// listeners right before opening a dialog.
    /// </summary>
    [HideInInspector] public UnityEvent buttonZeroEvent = new UnityEvent();
    [HideInInspector] public UnityEvent buttonOneEvent = new UnityEvent();
    [HideInInspector] public UnityEvent buttonTwoEvent = new UnityEvent();
    /// <summary>
    /// 生成ActionManger，可重复利用
    /// </summary>
    public ActionManager GetActionManager(Card card)
    {
        
        actionManager = actionManager ?? new ActionManager(this, uiManager);
        //refresh
        actionManager.Card = card;
        return actionManager;
    }
    private GameFacade() { }
    private void Awake()
    {
        _instance = this;
    }
    void Start()
    {
        // Read before the reset below, so a reset run still sees the old count. Start writes
        // count+1 back at its end.
        int gameNumber = PlayerPrefs.GetInt("GameNumber" , 0);// 0表示第一次游戏
        SaveTool.SaveDebug("GameNumber:" + gameNumber);
        if(PlayerPrefs.GetInt("Reset") == 1)
        {
            SaveTool.Clear();
            PlayerPrefs.DeleteAll();
        }
        
        //读取Json
        JsonManager jsonManager = new JsonManager();
        jsonManager.Init();
        RoleDic = jsonManager.RoleDic;
        NickDic = jsonManager.NickDic;
        AllCardDic = jsonManager.AllCardDic;
        CurrentCardDic = jsonManager.CurrentCardDic;
        SoundDic = jsonManager.SoundDic;
        // A save restores both balances and card order. Without one, JsonManager's values and a
        // shuffled deck of CurrentCardDic ids are used.
        SaveDate saveDate = SaveTool.Load();
        if (saveDate != null)
        {
            ProDic = saveDate.proDic;
            UseCardIndexList = saveDate.cardList;
        }
        else
        {
            ProDic = jsonManager.ProDic;
            UseCardIndexList = ListTool.RandomSort<string>(CurrentCardDic.Keys.ToList<string>());
        }

        uiManager = GetComponent<UIManager>();
        uiManager.Init();
        //生成前三张卡牌
        Transform cardPanel = uiManager.panel.GetChild(0);
        // On the first game, cards g1, g2 and g3 are shown regardless of the shuffled order.
        if (gameNumber == 0)
        {
            cardPanel.GetChild(cardPanel.childCount - 1).GetComponent<CardUI>().SetCard(AllCardDic["g1"]);
            cardPanel.GetChild(cardPanel.childCount - 2).GetComponent<CardUI>().SetCard(AllCardDic["g2"]);
            cardPanel.GetChild(cardPanel.childCount - 3).GetComponent<CardUI>().SetCard(AllCardDic["g3"]);
            // The fixed cards lead the list too, so its front stays the top card.
            foreach (string id in new string[] { "g3", "g2", "g1" })
            {
                UseCardIndexList.Remove(id);
                UseCardIndexList.Insert(0, id);
            }
        }
        else
        {
            // The last panel child shows list entry 0, the one before it entry 1, and the one
            // before that entry 2.
            cardPanel.GetChild(cardPanel.childCount - 1).GetComponent<CardUI>().SetCard(AllCardDic[UseCardIndexList[0]]);
            cardPanel.GetChild(cardPanel.childCount - 2).GetComponent<CardUI>().SetCard(AllCardDic[UseCardIndexList[1]]);
            cardPanel.GetChild(cardPanel.childCount - 3).GetComponent<CardUI>().SetCard(AllCardDic[UseCardIndexList[2]]);
        }
        // Each card starts at (Screen.width, Screen.height) and slides to the origin. Durations of
        // 0.5, 1.0 and 1.5 s make the third card land first and the front card last.
        cardPanel.GetChild(cardPanel.childCount - 3).localPosition = new Vector2(Screen.width, Screen.height);
        cardPanel.GetChild(cardPanel.childCount - 3).DOLocalMove(Vector3.zero, 0.5f);
        cardPanel.GetChild(cardPanel.childCount - 2).localPosition = new Vector2(Screen.width, Screen.height);
        cardPanel.GetChild(cardPanel.childCount - 2).DOLocalMove(Vector3.zero, 1.0f);
        cardPanel.GetChild(cardPanel.childCount - 1).localPosition = new Vector2(Screen.width, Screen.height);
        cardPanel.GetChild(cardPanel.childCount - 1).DOLocalMove(Vector3.zero, 1.5f);
        PlayerPrefs.SetInt("GameNumber" , gameNumber + 1);
    }



    public void UpdateStep()
    {
        // This shows the balances as the action left them; Judge may then reset one to 8, and the
        // later call shows that result.
        uiManager.UpdateSlider();
        // Judge runs once a step, so a step spends at most one life, and an ending ends it once.
        if (Judge())
        {
            foreach (var nickKv in NickDic)
            {
                nickKv.Value.OnJudge();
            }
        }
        else
        {
            return;
        }

        // Counts completed steps; a step that ends the game does not count.
        ProDic["time"]++;
        uiManager.UpdateSlider();
        SetCardUI();
    }

    /// <summary>
    /// Checks one balance per call, in the order people, army, polity, money, and handles only the
    /// first found at 0 or 20. With a spare life it spends one, puts that balance back to 8 and
    /// returns true. With none it opens the loss dialog and returns false. For example, army 20
    /// with armyLife 1 becomes army 8 with armyLife 0.
    /// </summary>
    private bool Judge()
    {
        if (ProDic["people"] <= 0 || ProDic["people"] >= 20)
        {
            if (ProDic["peopleLife"] <= 0)
            {
                GameOver("水能载舟，亦能覆舟");
                return false;
            }
            else
            {
                ProDic["peopleLife"]--;
                ProDic["people"] = 8;
                Debug.Log("由于启动了预备方案，你被救了回来");
                SaveTool.SaveDebug("启动了预备方案，peopleLife");
            }

        }
        else if (ProDic["army"] <= 0 || ProDic["army"] >= 20)
        {
            if (ProDic["armyLife"] <= 0)
            {
                GameOver("兵者大事，不可不察");
                return false;
            }
            else
            {
                ProDic["armyLife"]--;
                ProDic["army"] = 8;
                Debug.Log("由于启动了预备方案，你被救了回来");
                SaveTool.SaveDebug("启动了预备方案，armyLife");
            }
        }
        else if (ProDic["polity"] <= 0 || ProDic["polity"] >= 20)
        {
            if (ProDic["polityLife"] <= 0)
            {
                GameOver("贪之于权，毁之于权");
                return false;
            }
            else
            {
                ProDic["polityLife"]--;
                ProDic["polity"] = 8;
                Debug.Log("由于启动了预备方案，你被救了回来");
                SaveTool.SaveDebug("启动了预备方案，polityLife");
            }
        }
        else if (ProDic["money"] <= 0 || ProDic["money"] >= 20)
        {
            if (ProDic["moneyLife"] <= 0)
            {
                GameOver("须为金钱之主，勿为金钱之奴。");
                return false;
            }
            else
            {
                ProDic["moneyLife"]--;
                ProDic["money"] = 8;
                Debug.Log("由于启动了预备方案，你被救了回来");
                SaveTool.SaveDebug("启动了预备方案，moneyLife");
            }
        }
        return true;

    }
    /// <summary>
    /// Drops the card just played from the front, then shows the entry now at index 2 as the new
    /// third card. If that lookup throws, such as when fewer than three ids remain, the game counts
    /// as won: the save is cleared and a two-button ending dialog opens.
    /// </summary>
    private void SetCardUI()
    {
        UseCardIndexList.RemoveAt(0);
        try
        {
            Card card = AllCardDic[UseCardIndexList[2]];
            uiManager.SetCardUI(card, true);
        }
        catch (System.Exception)
        {
            //游戏胜利
            buttonZeroEvent.AddListener(() => {
                SaveTool.Clear();
                SceneManager.LoadScene("Start");
            });
            buttonOneEvent.AddListener(() => {
                SaveTool.Clear();
                Application.Quit();
            });
            GameOver("GOODEND", "受命于天,既寿永昌", 2, new string[] { "返回主界面", "退出游戏" });
        }
    }

    public void ShowHint(Card card, bool app)
    {
        string des;
        string pro;
        if (app)
        {
            // The action string holds '#'-separated items, each split on '_' with the action name
            // first, the same form ActionManager methods receive.
            des = card.Decide_Approve;
            pro = card.Pro_Approve;
        }
        else
        {
            des = card.Decide_Oppose;
            pro = card.Pro_Oppose;
        }
        uiManager.ShowHint(des, pro);
        string[] proItems = pro.Split('#');
        foreach (string proItem in proItems)
        {
            string[] strs = proItem.Split('_');
            if (strs[0] == ActionType.Value.ToString())
            {
                uiManager.ShowHint(des, pro);
            }
        }

    }

    public void HideHint()
    {
        uiManager.HideHint();
    }

    public void ShowToast(Vector3 position, string message)
    {
        uiManager.ShowToast(position,message);
    }

    public void HideToast()
    {
        uiManager.HideToast();
    }

    /// <summary>
    /// For cards with Property 1, a gain is multiplied by Feel/50 and a loss by (100-Feel)/50,
    /// truncated toward zero. With Feel 75, +4 becomes +6 and -4 becomes -2. With Feel 50, both are
    /// unchanged. Other cards apply deltas as given. The sums then go through SetSlider's clamping.
    /// </summary>
    public void UpdateSlider(Card card, int people, int army, int polity, int money)
    {
        people = people <= 0 ? (int)(people * (card.Property == 1 ? (100 - card.Role.Feel) / 50f : 1f)) : (int)(people * (card.Property == 1 ? card.Role.Feel / 50f : 1f));
        army = army <= 0 ? (int)(army * (card.Property == 1 ? (100 - card.Role.Feel) / 50f : 1f)) : (int)(army * (card.Property == 1 ? card.Role.Feel / 50f : 1f));
        polity = polity <= 0 ? (int)(polity * (card.Property == 1 ? (100 - card.Role.Feel) / 50f : 1f)) : (int)(polity * (card.Property == 1 ? card.Role.Feel / 50f : 1f));
        money = money <= 0 ? (int)(money * (card.Property == 1 ? (100 - card.Role.Feel) / 50f : 1f)) : (int)(money * (card.Property == 1 ? card.Role.Feel / 50f : 1f));
        SetSlider(ProDic["people"] + people, ProDic["army"] + army, ProDic["polity"] + polity, ProDic["money"] + money);
    }

    /// <summary>
    /// Writes each balance and clamps it to 0..20. Judge treats both ends as a failure, so a
    /// clamped value triggers it on the next UpdateStep.
    /// </summary>
    public void SetSlider(int people, int army, int polity, int money)
    {
        ProDic["people"] = people;
        if (ProDic["people"] <= 0)
        {
            ProDic["people"] = 0;
        }
        else if (ProDic["people"] >= 20)
        {
            ProDic["people"] = 20;
        }
        ProDic["army"] = army;
        if (ProDic["army"] <= 0)
        {
            ProDic["army"] = 0;
        }
        else if (ProDic["army"] >= 20)
        {
            ProDic["army"] = 20;
        }
        ProDic["polity"] = polity;
        if (ProDic["polity"] <= 0)
        {
            ProDic["polity"] = 0;
        }
        else if (ProDic["polity"] >= 20)
        {
            ProDic["polity"] = 20;
        }
        ProDic["money"] = money;
        if (ProDic["money"] <= 0)
        {
            ProDic["money"] = 0;
        }
        else if (ProDic["money"] >= 20)
        {
            ProDic["money"] = 20;
        }
    }

    /// <summary>
    /// Adds to the four spare-life counts with no bounds. Judge treats any count at or below zero
    /// as no life left.
    /// </summary>
    public void UpdateSliderLife(int people, int army, int polity, int money)
    {
        SetSliderLife(ProDic["peopleLife"] + people, ProDic["armyLife"] + army, ProDic["polityLife"] + polity, ProDic["moneyLife"] + money);
    }

    public void SetSliderLife(int people, int army, int polity, int money)
    {
        ProDic["peopleLife"] = people;
        ProDic["armyLife"] = army;
        ProDic["polityLife"] = polity;
        ProDic["moneyLife"] = money;
    }

    public void UpdateDownNick(string nick)
    {
        uiManager.UpdateDownNick(nick);
    }

    /// <summary>
    /// Loss dialog: button zero clears the save and reloads the Game scene, and button one clears
    /// it and quits.
    /// </summary>
    public void GameOver(string content)
    {
        buttonZeroEvent.AddListener(() => {
            SaveTool.Clear();
            SceneManager.LoadScene("Game");
        });
        buttonOneEvent.AddListener(() => {
            SaveTool.Clear();
            Application.Quit();
        });
        GameOver("GAMEOVER", content, 2, new string[] { "重来" , "退出"});
    }
    public void GameOver(string title, string content, int buttonNum, string[] buttonNames)
    {
        // Button i fires event i of the three passed here.
        GameOver(title, content, buttonNum, buttonNames, buttonZeroEvent, buttonOneEvent, buttonTwoEvent);  
    }
    private void GameOver(string title, string content, int buttonNum, string[] buttonNames, params UnityEvent[] unityEvents)
    {
        uiManager.GameOver(title, content, buttonNum, buttonNames, unityEvents);
    }
    public void HideTitle()
    {
        uiManager.HideTitle();
    }

    public void AddCardById(string id)
    {
        uiManager.SetCardUI(CurrentCardDic[id], true);
    }

    /// <summary>
    /// Adds the key if it is missing and overwrites it otherwise.
    /// </summary>
    public void UpdateProDic(string key, int value)
    {
        if (ProDic.ContainsKey(key))
            ProDic[key] = value;
        else
        {
            ProDic.Add(key, value);
        }
    }

    public void UpdateRoleFeel()
    {

    }

    public void SoundOnPlay()
    {
        SoundOnPlay("click");
    }
    /// <summary>
    /// Looks the name up in SoundDic; an unknown name only logs a warning.
    /// </summary>
    public void SoundOnPlay(string sound)
    {
        if (SoundDic.ContainsKey(sound))
        {
            SoundOnPlay(SoundDic[sound]);
        }
        else
        {
            Debug.LogWarning("not sound");
        }
    }

    public void SoundOnPlay(AudioClip clip)
    {
        soundManager.PlaySound(clip);
    }
    public void SoundOnPlayBG()
    {
        soundManager.PlayBg();
    }
}
