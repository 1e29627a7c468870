using System.Collections.Generic;
using UnityEngine;

public class ListTool
{
    //返回乱序表
    public static List<T> RandomSort<T>(List<T> myList)
    {
        int randomIndex = 0;
        for (int i = 0; i < myList.Count; i++)
        {
            // Each position swaps with any index in the whole list, including ones already
            // visited.
            randomIndex = Random.Range(0, myList.Count);
            if (randomIndex != i)
            {
                T temp = myList[i];
                myList[i] = myList[randomIndex];
                myList[randomIndex] = temp;
            }

        }
        return myList;
    }
}
