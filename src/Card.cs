/*
 * Holds one card's table fields and applies its effects. The constructor splits the '#'-joined
 * condition pair. OnSucceed or OnDefeated logs the chosen effect string, then UpdatePro runs each
 * '#'-separated effect by calling the same-named public method on the action manager that
 * GameFacade returns for this card.
 */
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

public class Card : IAction
{
    public Card(string Id, Role Role, string Desc, string Decide, string Approve, string Oppose, int Property)
    {
        this.Id = Id;
        this.Role = Role;
        this.Desc = Desc;
        Pro_Approve = Approve;
        Pro_Oppose = Oppose;
        this.Property = Property;

        // Decide must hold at least one '#': the part before it is the approve condition and the
        // part after it is the oppose one. With no '#', strs[1] throws IndexOutOfRangeException,
        // and parts past the second are dropped.
        string[] strs = Decide.Split('#');
        Decide_Approve = strs[0];
        Decide_Oppose = strs[1];
    }

    /// <summary>
    /// 卡片ID
    /// </summary>
    public string Id { get; private set; }
    /// <summary>
    /// 角色
    /// </summary>
    public Role Role { get; private set; }
    /// <summary>
    /// 内容描述
    /// </summary>
    public string Desc { get; private set; }
    /// <summary>
    /// 赞成条件
    /// </summary>
    public string Decide_Approve { get; private set; }
    /// <summary>
    /// 赞成事件
    /// </summary>
    public string Pro_Approve { get; private set; }
    /// <summary>
    /// 反对条件
    /// </summary>
    public string Decide_Oppose { get; private set; }
    /// <summary>
    /// 反对事件
    /// </summary>
    public string Pro_Oppose { get; private set; }
    /// <summary>
    /// 卡片权重
    /// </summary>
    public int Property { get; private set; }


    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(string.Format("ID:{0}\n", Id));
        stringBuilder.Append(string.Format("Role:{0}\n", Role.ToString()));
        stringBuilder.Append(string.Format("Desc:{0}\n", Desc));
        stringBuilder.Append(string.Format("Decide_Approve:{0},Decide_Oppose:{1}\n", Decide_Approve, Decide_Oppose));
        stringBuilder.Append(string.Format("Pro_Approve:{0}\nPro_Oppose:{1}\nProperty:{2}", Pro_Approve, Pro_Oppose, Property));
        return stringBuilder.ToString();
    }

    public void OnSucceed()
    {
        SaveTool.SaveDebug(Id + ":" + Pro_Approve);
        UpdatePro(Pro_Approve);
    }

    public void OnDefeated()
    {
        SaveTool.SaveDebug(Id + ":" + Pro_Oppose);
        UpdatePro(Pro_Oppose);
    }

    /// <summary>
    /// 更新数值
    /// </summary>
    /// <param name="proStr"></param>
    private void UpdatePro(string proStr)
    {
        string[] pros = proStr.Split('#');

        foreach (string pro in pros)
        {
            // Each effect is 'Method_arg_...', e.g. 'Army_-6' gives ["Army", "-6"], and the whole
            // array, name included, is passed as the single argument.
            string[] strs = pro.Split('_');
            object[] objs = new object[] { strs };//方法参数
            Type type = GameFacade.Instance.GetActionManager(this).GetType();//获取类
            // GetMethod matches the exact, case-sensitive public name; with no match it returns
            // null and Invoke throws NullReferenceException.
            type.GetMethod(strs[0]).Invoke(GameFacade.Instance.GetActionManager(this), objs);//调用方法
        }
    }
}
