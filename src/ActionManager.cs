/*
 * Applies the effects named in a card's decision strings to the shared game state held by
 * GameFacade. Each public method takes one '_'-split action item. Its first part is the action
 * name, and the later parts are arguments read with int.Parse, so a non-numeric argument throws.
 * The Card field, set by GameFacade.GetActionManager before a call, supplies the role and property
 * used for scaling. Most actions end with UpdateStep, which judges the balances and brings in the
 * next card. To, Addclass and End do not call it, so they do not advance a step.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine;

public class ActionManager
{
    /// <summary>
    /// Replaced on every GameFacade.GetActionManager call, so an action that reads Card.Role acts
    /// on whichever card was given last.
    /// </summary>
    public Card Card;
    private GameFacade gameFacade;
    private UIManager uiManager;

    public ActionManager(GameFacade gameFacade, UIManager uiManager)
    {
        this.gameFacade = gameFacade;
        this.uiManager = uiManager;
    }

    /// <summary>
    /// Expects six parts: deltas for people, army, polity and money, then a feel delta for the
    /// card's role. For example, Value_2_-1_0_3_5 moves people +2, army -1 and money +3 before feel
    /// scaling, then adds 5 feel. Feel is added after the balances change, so it does not alter
    /// this card's own scaling.
    /// </summary>
    public void Value(string[] strs)
    {
        GameFacade.Instance.UpdateSlider(Card, int.Parse(strs[1]), int.Parse(strs[2]), int.Parse(strs[3]), int.Parse(strs[4]));
        Card.Role.AddFeel(int.Parse(strs[5]));
        GameFacade.Instance.UpdateStep();
    }
    /// <summary>
    /// People, Army, Polity and Money each change one balance by strs[1] and pass zero for the
    /// other three. Only the chosen balance is scaled and clamped.
    /// </summary>
    public void People(string[] strs)
    {
        GameFacade.Instance.UpdateSlider(Card, int.Parse(strs[1]), 0, 0, 0);
        GameFacade.Instance.UpdateStep();
    }

    public void Army(string[] strs)
    {
        GameFacade.Instance.UpdateSlider(Card, 0, int.Parse(strs[1]), 0, 0);
        GameFacade.Instance.UpdateStep();
    }

    public void Polity(string[] strs)
    {
        GameFacade.Instance.UpdateSlider(Card, 0, 0, int.Parse(strs[1]), 0);
        GameFacade.Instance.UpdateStep();
    }

    public void Money(string[] strs)
    {
        GameFacade.Instance.UpdateSlider(Card, 0, 0, 0, int.Parse(strs[1]));
        GameFacade.Instance.UpdateStep();
    }

    /// <summary>
    /// With two parts, the current card's role gets the feel delta. With three, the first role
    /// whose Name equals strs[1] gets it, and no match changes nothing. Any other length changes
    /// nothing but still takes a step.
    /// </summary>
    public void Feel(string[] strs)
    {
        if (strs.Length == 2)
        {
            Card.Role.AddFeel( int.Parse(strs[1]));
        }
        else if (strs.Length == 3)
        {
           foreach(KeyValuePair<string, Role> roleKv in GameFacade.Instance.RoleDic)
            {
                if(roleKv.Value.Name == strs[1])
                {
                    roleKv.Value.AddFeel(int.Parse(strs[2]));
                    break;
                }
            }
        }
        GameFacade.Instance.UpdateStep();
    }

    /// <summary>
    /// Shows the named card at once without taking a step. An unknown id is only logged.
    /// </summary>
    public void To(string[] strs)
    {
        if (gameFacade.AllCardDic.ContainsKey(strs[1]))
        {
            uiManager.SetCardUI(gameFacade.AllCardDic[strs[1]], false);
        }
        else
        {
            Debug.Log("没有该卡片：" + strs[1]);
            SaveTool.SaveDebug("没有该卡片：" + strs[1]);
        }
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound. Two parts therefore give an index from 3 to
    /// 9, and a third part N gives 3 to N-1, which keeps the new card out of the three slots
    /// already on screen. Any other length keeps index 1.
    /// </summary>
    public void Add(string[] strs)
    {
        int index = 1;
        //随机将此卡片加入卡组带入身位
        if (strs.Length == 2)
        {
            index = Random.Range(3, 10);
        }
        else if (strs.Length == 3)
        {
            index = Random.Range(3, int.Parse(strs[2]));
        }
        // An index past the list end puts the card at the end.
        GameFacade.Instance.UseCardIndexList.Insert(System.Math.Min(index, GameFacade.Instance.UseCardIndexList.Count), strs[1]);
        GameFacade.Instance.UpdateStep();
    }

    /// <summary>
    /// Queues every card whose role name matches the current card's role, including the current
    /// card if it is in AllCardDic. It then shows card g20 and takes no step.
    /// </summary>
    public void Addclass(string[] strs)
    {
        //将此职业卡片加入卡组带入身位
        foreach(Card card in GameFacade.Instance.AllCardDic.Values)
        {
            if(card.Role.Name == Card.Role.Name)
            {
                // The upper bound is read again on each pass, so it grows by one with every
                // insert. An index past the list end puts the card at the end.
                int index = Random.Range(3, GameFacade.Instance.UseCardIndexList.Count);
                GameFacade.Instance.UseCardIndexList.Insert(System.Math.Min(index, GameFacade.Instance.UseCardIndexList.Count), card.Id);
            }
        }
        if (gameFacade.AllCardDic.ContainsKey("g20"))
        {
            uiManager.SetCardUI(gameFacade.AllCardDic["g20"], false);
        }
        else
        {
            Debug.Log("没有该卡片：g20");
            SaveTool.SaveDebug("没有该卡片：g20");
        }
    }

    /// <summary>
    /// Adds to the spare lives that Judge spends when a balance reaches 0 or 20. The amount is 1
    /// unless strs[2] is given. For example, Life_Value_2 gives each of the four balances two more
    /// lives. An unknown target is only logged.
    /// </summary>
    public void Life(string[] strs)
    {
        int value = 1;
        if(strs.Length > 2)
        {
            value = int.Parse(strs[2]);
        }
        switch (strs[1])
        {
            case "Value":
                GameFacade.Instance.UpdateSliderLife(value, value, value, value);
                
                break;
            case "People":
                GameFacade.Instance.UpdateSliderLife(value, 0, 0, 0);
                break;
            case "Army":
                GameFacade.Instance.UpdateSliderLife(0, value, 0, 0);
                break;
            case "Polity":
                GameFacade.Instance.UpdateSliderLife(0, 0, value, 0);
                break;
            case "Money":
                GameFacade.Instance.UpdateSliderLife(0, 0, 0, value);
                break;
            default:
                Debug.Log(strs[0] + strs[1]);
                break;
        }
        GameFacade.Instance.UpdateStep();
    }
    /// <summary>
    /// Sets values outright, through SetSlider's clamping but without UpdateSlider's feel scaling.
    /// The default of 10 is replaced only when there are exactly three parts.
    /// </summary>
    public void Reset(string[] strs)
    {
        int value = 10;
        if (strs.Length == 3)
        {
            value = int.Parse(strs[2]);
        }
        switch (strs[1])
        {
            case "Value":
                // SetSlider writes all four balances; a single-balance Reset passes the other three
                // as they are.
                GameFacade.Instance.SetSlider(value, value, value, value);

                break;
            case "People":
                GameFacade.Instance.SetSlider(value, GameFacade.Instance.ProDic["army"], GameFacade.Instance.ProDic["polity"], GameFacade.Instance.ProDic["money"]);
                break;
            case "Army":
                GameFacade.Instance.SetSlider(GameFacade.Instance.ProDic["people"], value, GameFacade.Instance.ProDic["polity"], GameFacade.Instance.ProDic["money"]);
                break;
            case "Polity":
                GameFacade.Instance.SetSlider(GameFacade.Instance.ProDic["people"], GameFacade.Instance.ProDic["army"], value, GameFacade.Instance.ProDic["money"]);
                break;
            case "Money":
                GameFacade.Instance.SetSlider(GameFacade.Instance.ProDic["people"], GameFacade.Instance.ProDic["army"], GameFacade.Instance.ProDic["polity"], value);
                break;
            case "Feel":
                // A value of 0, whether given or parsed, resets the role's feel to 50 instead.
                Card.Role.SetFeel(value == 0 ? 50 : value);
                break;
            default:
                Debug.Log(strs[0] + strs[1]);
                break;
        }
        GameFacade.Instance.UpdateStep();
    }

    /// <summary>
    /// Overwrites an existing ProDic entry only; an unknown key is ignored, unlike
    /// GameFacade.UpdateProDic, which adds it. The value is not clamped.
    /// </summary>
    public void Pro(string[] strs)
    {
        if(GameFacade.Instance.ProDic.ContainsKey(strs[1]))
            GameFacade.Instance.ProDic[strs[1]] = int.Parse(strs[2]);
        GameFacade.Instance.UpdateStep();
    }

    /// <summary>
    /// Opens the loss dialog with strs[1] as its text.
    /// </summary>
    public void End(string[] strs)
    {
        GameFacade.Instance.GameOver(strs[1]);
    }

}
