using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh on scene "Start", with no save and no settings.</summary>
public abstract class Harness
{
    static Harness()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Scenes.Register();
    }

    protected Harness()
    {
        PlayerPrefs.DeleteAll();
        SaveTool.Clear();
        Engine.Start("Start");
        Player.Do("wait 0.1");
    }

    protected static GameFacade Game { get { return GameFacade.Instance; } }

    protected static GameObject Shown(string name) { return Engine.Active().FirstOrDefault(go => go.name == name); }

    protected static string TextOf(string name) { return Shown(name).GetComponent<Text>().text; }

    protected static Card TopCard()
    {
        Transform cards = GameObject.Find("Cards").transform;
        return cards.GetChild(cards.childCount - 1).GetComponent<CardUI>().GetCard();
    }

    protected static void Lay(Card card)
    {
        Transform cards = GameObject.Find("Cards").transform;
        cards.GetChild(cards.childCount - 1).GetComponent<CardUI>().SetCard(card);
    }

    /// <summary>Lays the card on top, then swipes it up (approve) or down (oppose).</summary>
    protected static void Play(Card card, bool approve = true)
    {
        Lay(card);
        Player.Do(approve ? "drag 400" : "drag -400");
        Player.Do("drop");
    }

    protected static void Play(string id, bool approve = true) { Play(Game.AllCardDic[id], approve); }

    /// <summary>A card of the court's own role with the given effects, for branches that the data doesn't hold.</summary>
    protected static Card Effect(string approve)
    {
        return new Card("t", Game.RoleDic["丞相"], "", "是#否", approve, "People_1", 0);
    }

    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); } finally { Console.SetOut(console); }
        return writer.ToString();
    }
}
