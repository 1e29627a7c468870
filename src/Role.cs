/*
 * Holds a character's display data and a favour value kept within 0 to 100. Changes go through
 * SetFeel, which clamps the value and refreshes the linked FeelItemUI when one is set.
 */
using UnityEngine;

/// <summary>
/// 角色类
/// </summary>
public class Role
{

    /// <summary>
    /// 角色名
    /// </summary>
    public string Name { get; private set; }
    /// <summary>
    /// 角色图片
    /// </summary>
    public Sprite Icon { get; private set; }
    /// <summary>
    /// 初始好感度
    /// </summary>
    public int Feel { get; private set; }
    /// <summary>
    /// 角色性别
    /// </summary>
    public int Gender { get; private set; }
    /// <summary>
    /// 角色是否展示
    /// </summary>
    public bool IsShow { get; private set; }

    /// <summary>
    /// Set by UIManager.InitFeelPanel only for shown roles; it stays null otherwise.
    /// </summary>
    public FeelItemUI FeelItemUI { get; set; }

    public Role(string name, Sprite icon, int feel, int gender, bool isShow)
    {
        Name = name;
        Icon = icon;
        Feel = feel;
        Gender = gender;
        IsShow = isShow;
    }

    /// <summary>
    /// 好感度增减
    /// </summary>
    /// <param name="value"></param>
    public void AddFeel(int value)
    {
        // Adds first and clamps after: Feel 95 plus 10 gives 105, which is stored as 100; 3 minus
        // 8 gives 0.
        Feel += value;
        SetFeel(Feel);
    }

    public void SetFeel(int value)
    {
        Feel = value;
        if (Feel > 100) { Feel = 100; }
        else if (Feel < 0) { Feel = 0; }
        if (FeelItemUI != null) { FeelItemUI.UpdateFeel(); }

    }

    public override string ToString()
    {
        return Name + ":" + Feel + ":" + Gender;
    }
}
