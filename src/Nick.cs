/*
 * Defines titles earned when every attribute condition holds. OnJudge parses Judge as
 * '#'-separated 'Condition_key_number' entries and compares each against
 * GameFacade.Instance.ProDic. On success, UpdateNick marks the title finished, saves it to
 * PlayerPrefs under its Name, passes the name to GameFacade and refreshes any linked NickItemUI.
 */
using System;
using UnityEngine;

/// <summary>
/// 治国头衔判定条件
/// </summary>
public enum NickJudgeCondition
{

    /// <summary>
    /// 属性大于
    /// </summary>
    Maxby,

    /// <summary>
    /// 属性等于
    /// </summary>
    Isby,

    /// <summary>
    /// 属性小于
    /// </summary>
    Minby
}
/// <summary>
/// 治国头衔（判定成功后即可获得）
/// </summary>
public class Nick : IJudge
{
    /// <summary>
    /// 名字
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// 描述
    /// </summary>
    public string Desc { get; private set; }
    /// <summary>
    /// 判定条件的提示
    /// </summary>
    public string Hint { get; private set; }
    /// <summary>
    /// 判定条件
    /// </summary>
    public string Judge { get; private set; }
    /// <summary>
    /// 是否满足判定条件
    /// </summary>
    public bool IsFinish { get; private set; }


    /// <summary>
    /// Set by UIManager.InitNickPanel; null is allowed and just skips the icon refresh.
    /// </summary>
    public NickItemUI NickItemUI;

    public Nick(string name, string hint, string desc, string judge, bool isFinish = false)
    {
        Name = name;
        Hint = hint;
        Desc = desc;
        Judge = judge;
        IsFinish = isFinish;
    }

    public void OnJudge()
    {
        // Once finished, the title is never judged again, so UpdateNick runs at most once per
        // instance.
        if (!IsFinish)
        {
            // Example: Judge 'Maxby_money_50#Minby_army_20' with money 60 and army 10 meets both
            // conditions, so metCount reaches 2 at i = 1 and UpdateNick runs.
            int metCount = 0;

            string[] strs = Judge.Split('#');

            for (int i = 0; i < strs.Length; i++)
            {
                string[] strs2 = strs[i].Split('_');

                if (GameFacade.Instance.ProDic.ContainsKey(strs2[1]))
                {
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // outside the three values; int.Parse below throws FormatException on a
                    // non-number.
                    switch ((NickJudgeCondition)Enum.Parse(typeof(NickJudgeCondition), strs2[0]))
                    {
                        case NickJudgeCondition.Maxby:
                            // Comparisons are strict except for Isby: for 'Maxby_money_50', money
                            // 60 counts and 50 does not.
                            if (GameFacade.Instance.ProDic[strs2[1]] > int.Parse(strs2[2])) { metCount++; }
                            break;
                        case NickJudgeCondition.Isby:
                            if (GameFacade.Instance.ProDic[strs2[1]] == int.Parse(strs2[2])) { metCount++; }
                            break;
                        case NickJudgeCondition.Minby:
                            if (GameFacade.Instance.ProDic[strs2[1]] < int.Parse(strs2[2])) { metCount++; }
                            break;
                        
                    }
                    // Tested only on the last condition, and only if its key exists; any unknown
                    // key makes metCount fall short, so the title is never earned.
                    if (metCount == strs.Length && i == strs.Length - 1)
                    {
                        UpdateNick();
                    }
                }
                else
                {
                    // Logs the title name, key and number run together.
                    Debug.Log(Name + strs2[1] + strs2[2]);
                }
            }
        }
    }

    public override string ToString()
    {
        return Name + ":" + Desc + ":" + Judge + ":" + IsFinish;
    }

    private void UpdateNick()
    {
        IsFinish = true;
        PlayerPrefs.SetInt(Name, 1);
        GameFacade.Instance.UpdateDownNick(Name);
        if (NickItemUI != null)
        {
            NickItemUI.UpdateIcon();
        }
    }
}
