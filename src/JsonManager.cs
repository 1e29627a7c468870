/*
 * Loads the game's static data from JSON text assets under Resources into public dictionaries
 * keyed by name or id. Init must run once before any dictionary is read. It parses sounds, roles,
 * nicknames, main cards, special cards and starting property values in that order, and both card
 * passes look their role up in RoleDic, so roles must be parsed first. Every Add throws on a
 * repeated key, so a second Init call or a duplicate key in a file makes loading fail.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

public class JsonManager
{
    private string dir_roles = "Jsons/roles";
    private string dir_card = "Jsons/cards";
    private string dir_scard = "Jsons/sCards";
    private string dir_nicks = "Jsons/nicks";
    private string dir_initPro = "Jsons/init";
    private string dir_music = "Jsons/music";
    /// <summary>
    /// Roles by their Key field; both card passes take their role from here.
    /// </summary>
    public Dictionary<string, Role> RoleDic = new Dictionary<string, Role>();
	public Dictionary<string, Nick> NickDic = new Dictionary<string, Nick>();
	public Dictionary<string, Card> AllCardDic = new Dictionary<string, Card>();
    /// <summary>
    /// Holds only main-file cards whose Property is 0 or 1, while AllCardDic holds every card from
    /// both files.
    /// </summary>
    public Dictionary<string, Card> CurrentCardDic = new Dictionary<string, Card>();
    public Dictionary<string, int> ProDic = new Dictionary<string, int>();
    public Dictionary<string, AudioClip> SoundDic = new Dictionary<string, AudioClip>();
    public void Init()
    {
        //解析声音
        TextAsset musicTextAsset = Resources.Load<TextAsset>(dir_music);
        // Each file is read as a JSON array whose entries are walked by Count and integer index.
        JsonData musicData = JsonMapper.ToObject(musicTextAsset.ToString());
        for (int i = 0; i < musicData.Count; i++)
        {
            string name = (string)musicData[i]["Name"];
            AudioClip audio = Resources.Load<AudioClip>((string)musicData[i]["Path"]);
            SoundDic.Add(name, audio);
        }

		//解析角色Json数据
		TextAsset roleTextAsset = Resources.Load<TextAsset>(dir_roles);
		JsonData roleData = JsonMapper.ToObject(roleTextAsset.ToString());
		for (int i = 0; i < roleData.Count; i++)
        {
            string Key = (string)roleData[i]["Key"];
            Sprite icon = Resources.Load<Sprite>((string)roleData[i]["Path"]);
            // The int casts need whole-number JSON values; LitJson throws on any other type.
            int feel = (int)roleData[i]["Feel"];
            int gender = (int)roleData[i]["Gender"];
            // IsShow becomes true only for the value 1; 0 or any other number gives false.
            bool isShow = (int)roleData[i]["IsShow"] == 1 ? true : false;
            Role role = new Role(Key, icon, feel, gender,isShow);
            RoleDic.Add(Key, role);
		}

        //解析称号
        TextAsset nickJson = Resources.Load<TextAsset>(dir_nicks);
        JsonData nickData = JsonMapper.ToObject(nickJson.ToString());
        for (int i = 0; i < nickData.Count; i++)
        {
            // Nicknames whose IsShow is not 1 are skipped and never enter NickDic.
            if ((int)nickData[i]["IsShow"] == 1)
            {
                string name = nickData[i]["Nick"].ToString();
                string desc = (string)nickData[i]["Desc"];
                string hint = (string)nickData[i]["Hint"];
                string judgeConditions = (string)nickData[i]["JudgeConditions"];
                // Completion is read from PlayerPrefs under the nickname itself with a default of
                // 0, so a nickname counts as finished only if a nonzero int was stored under that
                // name.
                bool isFinish = Convert.ToBoolean(PlayerPrefs.GetInt(name, 0));
                Nick nick = new Nick(name, hint, desc, judgeConditions, isFinish);
                NickDic.Add(name, nick);
            }
        }

        //解析当前卡牌Json数据
        TextAsset cardTextAsset = Resources.Load<TextAsset>(dir_card);
        JsonData cardData = JsonMapper.ToObject(cardTextAsset.ToString());
        for (int i = 0; i < cardData.Count; i++)
		{
			string id = (string)cardData[i]["Id"];
            // A card naming a role missing from the roles file throws KeyNotFoundException here,
            // which is why roles are parsed before cards.
            Role role = RoleDic[(string)cardData[i]["Name"]];
            string desc = (string)cardData[i]["Desc"];
            string decide = (string)cardData[i]["Decide"];
            string approve = (string)cardData[i]["Approve"];
            string oppose = (string)cardData[i]["Oppose"];
            int Property = (int)cardData[i]["Property"];
			Card card = new Card(id, role, desc, decide, approve,oppose, Property);
			AllCardDic.Add(id, card);
            // Example: a card with Property 2 goes only into AllCardDic, while Property 0 or 1
            // also puts it into CurrentCardDic.
            if (Property == 1 || Property == 0)
            {
                CurrentCardDic.Add(id, card);
            }
		}

        //解析H卡牌Json数据
        TextAsset sCardTextAsset = Resources.Load<TextAsset>(dir_scard);
        JsonData sCardData = JsonMapper.ToObject(sCardTextAsset.ToString());
        for (int i = 0; i < sCardData.Count; i++)
        {
            string id = (string)sCardData[i]["Id"];
            Role role = RoleDic[(string)sCardData[i]["Name"]];
            string desc = (string)sCardData[i]["Desc"];
            string decide = (string)sCardData[i]["Decide"];
            string approve = (string)sCardData[i]["ApProve"];
            string oppose = (string)sCardData[i]["Oppose"];
            int Property = (int)sCardData[i]["Property"];
            Card card = new Card(id, role, desc, decide, approve, oppose, Property);
            // Special cards share AllCardDic with main cards, so an id used in both files makes
            // Add throw; none of them enter CurrentCardDic.
            AllCardDic.Add(id, card);
		}

        //解析初始化属性
        TextAsset initProTextAsset = Resources.Load<TextAsset>(dir_initPro);
        JsonData initProData = JsonMapper.ToObject(initProTextAsset.ToString());
        for (int i = 0; i < initProData.Count; i++)
        {
            string Pro = (string)initProData[i]["Pro"];
            int Value = (int)initProData[i]["Value"];
            ProDic.Add(Pro, Value);
        }

    }
}
