/*
 * Fills a list with 1 to 8 on Start and logs it, then replaces it with ListTool.RandomSort's
 * result and logs that; the insert and delete helpers each log the list after one change.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// list随机测试
/// </summary>
public class ListRandomTest : MonoBehaviour
{
    List<int> list = new List<int>();
    // Start is called before the first frame update
    void Start()
    {
        //测试数据
        list.AddRange(new int[] { 1, 2, 3, 4, 5, 6, 7, 8 });
        SortMinToMax();
        SortRandom();
    }

    /// <summary>
    /// 排序(正序)
    /// </summary>
    private void SortMinToMax()
    {
        Debug.Log("正序:长度-" + list.Count);
        foreach (var temp in list)
        {
            Debug.Log(temp);
        }
    }

    /// <summary>
    /// 排序(插入)
    /// </summary>
    private void SortInsert()
    {
        //0~list.Count插入位置,int要要插入的值
        list.Insert(3, 100);
        // After Insert(3, 100) on 1..8 the list reads 1,2,3,100,4,5,6,7,8 and Count is 9.
        Debug.Log("插入后:长度-" + list.Count);
        foreach (var temp in list)
        {
            Debug.Log(temp);
        }
    }

    /// <summary>
    /// 排序(删除)
    /// </summary>
    private void SortDelete()
    {
        // Remove matches by value, not index: it drops the first element equal to 1, or returns
        // false and leaves the list unchanged if there is none.
        list.Remove(1); //直接删除列表中对应的元素，需匹配元素种类
        Debug.Log("删除后:长度-" + list.Count);
        foreach (var temp in list)
        {
            Debug.Log(temp);
        }
    }

    /// <summary>
    /// 排序(随机)
    /// </summary>
    private void SortRandom()
    {
        list = ListTool.RandomSort(list);   
        Debug.Log("打乱后:长度-" + list.Count);
        foreach (var temp in list)
        {
            Debug.Log(temp);
        }
    }
}
