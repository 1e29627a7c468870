/*
 * Holds small test types: a behaviour that logs an empty StringBuilder followed by a caret on
 * Start and logs a fixed message from Hahaha, a test enum, a string-changing interface and a
 * serializable two-field class.
 */
using Assets.Scripts.Test;
using System;
using System.Text;
using UnityEngine;

public class TypeTest : MonoBehaviour
{

    private void Start()
    {
        StringBuilder stringBuilder = new StringBuilder();
        Debug.Log(stringBuilder + "^");
    }
    public void Hahaha()
    {
        Debug.Log("被调用了");
    }
}


namespace Test
{
    enum Type
    {
        to,
        Feeladd,
        feelsub,
        addclass,
        add,

    }
}

namespace Assets.Scripts.Test
{
    interface IChange
    {
        string ChangeThing(string thing);
    }
}

[Serializable]
public class ValueTest
{

    public int a;
    public string b;


}
