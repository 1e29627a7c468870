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
            // Each position swaps with an index from itself to the end, so every order is as
            // likely as any other.
            randomIndex = Random.Range(i, myList.Count);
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
