/*
 * Serializable save record pairing a list of card strings with the named attribute values.
 */
using System.Collections.Generic;
using UnityEngine;

#region 存档数据模型
[System.Serializable]
public class SaveDate
{
    public List<string> cardList;
    public Dictionary<string, int> proDic;

    public SaveDate() { }

    public SaveDate(List<string> cardList, Dictionary<string, int> proDic)
    {
        this.cardList = cardList;
        this.proDic = proDic;
    }
}
#endregion 
