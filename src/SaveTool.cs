/*
 * Keeps game progress in Save.json and an appended text log in Debug.json, both under the
 * persistent data path. Save writes a SaveDate built from a list and a dictionary as JSON,
 * replacing any earlier file, and sets the PlayerPrefs Reset key to 0. Load reads the file back or
 * returns null when none exists, and Clear deletes it. The FileInfo objects are created on first
 * use and cached in static fields.
 */
using LitJson;
using System.Collections.Generic;
using System.IO;
using UnityEngine;



class SaveTool : MonoBehaviour
{

    static FileInfo info;
    static FileInfo debugInfo;
    public static void Save(Dictionary<string,int> dic,List<string> list)
    {
        string str = JsonMapper.ToJson(new SaveDate(list,dic));
        PlayerPrefs.SetInt("Reset", 0);   //记录判断重新开始设置
        info = info == null ? SetFileInfo() : info;
        if (!info.Exists)
        {
            StreamWriter sw = info.CreateText();
            sw.WriteLine(str);
            sw.Close();
        }else
        {
            File.WriteAllText(info.FullName, str);
        }

    }
    public static void SaveDebug(string str)
    {
        Debug(str);
    }
    static void Debug(string str)
    {
        debugInfo = debugInfo == null ? SetDebugInfo() : debugInfo;
        debugInfo.Refresh();
        //不存在
        if (!debugInfo.Exists)
        {
            StreamWriter sw = File.CreateText(debugInfo.FullName);
            sw.WriteLine(str);
            sw.Close();
        }
        else
        {
            StreamWriter sw = File.AppendText(debugInfo.FullName);
            sw.WriteLine(str);
            sw.Close();
        }
    }
    public static SaveDate Load()
    {
        info = info == null ? SetFileInfo() : info;
        // Refresh is needed because the cached FileInfo keeps Exists from an earlier check, for
        // example one made before Save created the file.
        info.Refresh();
        if (info.Exists)
        {

            return JsonMapper.ToObject<SaveDate>(File.ReadAllText(info.FullName));
        }
        return null;
    }
    public static void Clear()
    {
        info = info == null ? SetFileInfo() : info;
        info.Delete();
    }

    static FileInfo SetFileInfo()
    {
        return new FileInfo(Application.persistentDataPath + "/Save.json");
    }
    static FileInfo SetDebugInfo()
    {
        return new FileInfo(Application.persistentDataPath + "/Debug.json");
    }
}
