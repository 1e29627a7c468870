/*
 * Plays each player-facing job end to end through the Harness. Player.Do sends clicks, keys,
 * drags, drops, presses and waits, and the assertions read back what is shown, the Game state,
 * PlayerPrefs and the files in persistentDataPath. Most tests click NewGame first, so people 10
 * and time 0 are the fresh-game baseline. Several tests restart the Start scene with Engine.Start
 * and click Continue to check what outlives a run: the deck, the titles and the sound setting.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of ../shared/jobs.md, played through the start's scenes and input.</summary>
public class JobTests : Harness
{
    [Fact]
    public void StartMenuShowsWithTheDonationPanelHidden()
    {
        Assert.NotNull(Shown("NewGame"));
        // A null from Shown is how these tests express that something is not on screen; the 捐助
        // panel starts hidden.
        Assert.Null(Shown("捐助"));
    }

    [Fact]
    public void DonationButtonShowsAndHidesThePanel()
    {
        // The same button is clicked twice: the first click shows the panel with its text and the
        // second hides it, so the button toggles rather than only opening.
        Player.Do("click Donate");
        Assert.Equal("感谢支持", TextOf("捐助"));
        Player.Do("click Donate");
        Assert.Null(Shown("捐助"));
    }

    [Fact]
    public void NewGameClearsTheSaveAndTheSettings()
    {
        // A set title flag and a non-empty save are seeded so that the test proves NewGame wipes
        // both, instead of passing on state that was empty anyway.
        PlayerPrefs.SetInt("初登大宝", 1);
        SaveTool.Save(new Dictionary<string, int> { { "people", 3 } }, new List<string> { "g9" });
        Player.Do("click NewGame");
        Assert.NotNull(Shown("Game"));
        // 10 is the fresh-game value, not the 3 held in the seeded save.
        Assert.Equal(10, Game.ProDic["people"]);
        Assert.Null(SaveTool.Load());
        Assert.Equal(0, PlayerPrefs.GetInt("初登大宝"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameNumber"));
    }

    [Fact]
    public void ContinueBringsBackTheSavedValuesAndDeck()
    {
        Player.Do("click NewGame");
        Play("g1");
        // These are copies, not references, so a later change to Game's own dictionary or list
        // cannot make the comparison pass by comparing a collection with itself.
        Dictionary<string, int> values = new Dictionary<string, int>(Game.ProDic);
        List<string> deck = Game.UseCardIndexList.ToList();
        Player.Do("key escape");
        // Button0 of the escape menu brings the start menu back, so Continue can be clicked.
        Player.Do("click Button0");
        Player.Do("click Continue");
        Assert.Equal(values, Game.ProDic);
        Assert.Equal(deck, Game.UseCardIndexList);
        // The top card must be the deck's first id, so Continue restores the order as well as the
        // content.
        Assert.Equal(deck[0], TopCard().Id);
    }

    [Fact]
    public void ExitAndEscapeLeaveFromTheMenu()
    {
        PlayerPrefs.SetInt("Reset", 1);
        Player.Do("click Exit");
        Assert.True(Engine.Quit);
        // Reset is set to 1 beforehand and is read with a default of 1, so a 0 can only come from
        // Exit writing it.
        Assert.Equal(0, PlayerPrefs.GetInt("Reset", 1));
        // A fresh Start scene checks the second way out, the escape key.
        Engine.Start("Start");
        Player.Do("key escape");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void FirstGameDealsG1ToG3AndShowsTheCourt()
    {
        Player.Do("click NewGame");
        Transform cards = GameObject.Find("Cards").transform;
        // The first game deals g1, g2 and g3 in a fixed order, and the children of Cards hold them
        // reversed, with g3 at child 0.
        Assert.Equal(new[] { "g3", "g2", "g1" }, Enumerable.Range(0, 3).Select(i => cards.GetChild(i).GetComponent<CardUI>().GetCard().Id));
        // Fresh-game baseline: a balance of 10, one life on the icon and a reign time of 0 months.
        Assert.Equal(10, Shown("people").transform.Find("Slider").GetComponent<Slider>().value);
        Assert.Equal("1", Shown("LifeIcon").GetComponentInChildren<Text>().text);
        Assert.Equal("在位0月", TextOf("Time"));
        Player.Do("click FeelPanelButton");
        // Counts the cloned list rows: four favour items and three title items are expected.
        Assert.Equal(4, Engine.Active().Count(go => go.name == "FeelItem(Clone)"));
        Player.Do("click NickPanelButton");
        Assert.Equal(3, Engine.Active().Count(go => go.name == "NickItem(Clone)"));

        // Continuing straight after a first game must still put the deck's first card on top.
        Engine.Start("Start");
        Player.Do("click Continue");
        Assert.Equal(Game.UseCardIndexList[0], TopCard().Id);
    }

    [Fact]
    public void DraggingShowsTheHintPastThreeHundredAndAShortDropGoesBack()
    {
        Player.Do("click NewGame");
        // A drag of 400 passes the 300 threshold, so the hint shows the approve side's decision
        // and effect arrows; a drag of -400 shows the oppose side.
        Player.Do("drag 400");
        Assert.Equal("开仓赈灾", TextOf("Decide"));
        Assert.Equal("民意↑  经济↓  ", TextOf("Effects"));
        Player.Do("drag -400");
        Assert.Equal("不必赈灾", TextOf("Decide"));
        // A drag of 100 stays under the threshold, so no hint shows; on drop the card returns to y
        // 0 and time stays 0, so nothing was decided.
        Player.Do("drag 100");
        Assert.Null(Shown("Hint"));
        Player.Do("drop");
        Assert.Equal(0, Shown("Card2").transform.localPosition.y);
        Assert.Equal(0, Game.ProDic["time"]);
    }

    [Fact]
    public void ApprovingAndOpposingRunTheEffectsAndTakeAStep()
    {
        Player.Do("click NewGame");
        Player.Do("drag 400");
        Player.Do("drop");
        // Approving g1 leaves people at 13, money at 8 and the favour of 丞相 at 55, and it takes a
        // step: one month passes and g2 comes up.
        Assert.Equal(13, Game.ProDic["people"]);
        Assert.Equal(8, Game.ProDic["money"]);
        Assert.Equal(55, Game.RoleDic["丞相"].Feel);
        Assert.Equal("在位1月", TextOf("Time"));
        Assert.Equal("g2", TopCard().Id);
        Player.Do("drag -400");
        Player.Do("drop");
        Assert.Equal(7, Game.ProDic["army"]);
    }

    [Fact]
    public void ATitleIsEarnedAndStaysEarnedInALaterRun()
    {
        Player.Do("click NewGame");
        // Four plays of g4 earn 初登大宝. The completion shows in NickDic, as a PlayerPrefs value of
        // 1, in the Nick text and as the Finished sprite.
        for (int i = 0; i < 4; i++) Play("g4");
        Assert.True(Game.NickDic["初登大宝"].IsFinish);
        Assert.Equal(1, PlayerPrefs.GetInt("初登大宝"));
        Assert.Equal("初登大宝", TextOf("Nick"));
        Assert.Equal("Sprites/Finished", Game.NickDic["初登大宝"].NickItemUI.icon.sprite.name);

        // After a restart the title is still finished, which matches the PlayerPrefs flag checked
        // above.
        Engine.Start("Start");
        Player.Do("click Continue");
        Assert.True(Game.NickDic["初登大宝"].IsFinish);
        Assert.Equal("初登大宝", TextOf("Nick"));
    }

    [Fact]
    public void EachPanelButtonTogglesItsPanelAndClosesTheOther()
    {
        Player.Do("click NewGame");
        Player.Do("click FeelPanelButton");
        Assert.NotNull(Shown("FeelPanel"));
        Player.Do("click NickPanelButton");
        Assert.NotNull(Shown("NickPanel"));
        Assert.Null(Shown("FeelPanel"));
        Player.Do("click NickPanelButton");
        Assert.Null(Shown("NickPanel"));

        // The panel moves by animation. After one invoke and 0.2 s it is already shown, and after
        // the second invoke and 1 s it rests 1200 units above the y read at the start.
        Transform feel = GameObject.Find("Mission").transform.Find("FeelPanel");
        float closed = feel.localPosition.y;
        Shown("FeelPanelButton").GetComponent<Button>().onClick.Invoke();
        Player.Do("wait 0.2");
        Assert.NotNull(Shown("FeelPanel"));
        Shown("FeelPanelButton").GetComponent<Button>().onClick.Invoke();
        Player.Do("wait 1");
        Assert.Equal(closed + 1200, feel.localPosition.y);
    }

    [Fact]
    public void HoldingATitleShowsItsDescription()
    {
        Player.Do("click NewGame");
        Player.Do("click NickPanelButton");
        // Pressing title item 1 shows its description in Toast only while held; release hides it
        // again.
        Player.Do("press NickItem(Clone) 1");
        Assert.Equal("登基已满三月，朝局初定。", TextOf("Toast"));
        Player.Do("release");
        Assert.Null(Shown("Toast"));
    }

    [Fact]
    public void InGameMenuClosesOrSavesAndQuits()
    {
        Player.Do("click NewGame");
        Player.Do("key escape");
        Assert.Equal("是否退出游戏", TextOf("Content"));
        Assert.Equal(new[] { "返回主界面", "退出游戏", "关闭此窗口" }, Enumerable.Range(0, 3).Select(i => Shown("Button" + i).GetComponentInChildren<Text>().text));
        // Button2 closes the dialog without leaving, so GameOver is no longer shown.
        Player.Do("click Button2");
        Assert.Null(Shown("GameOver"));
        Player.Do("key escape");
        // Button1 quits, and the save written on the way holds the current deck in order.
        Player.Do("click Button1");
        Assert.True(Engine.Quit);
        Assert.Equal(Game.UseCardIndexList, SaveTool.Load().cardList);
    }

    [Fact]
    public void ALostBalanceEndsTheReignAndAnEmptyDeckIsTheGoodEnd()
    {
        Player.Do("click NewGame");
        // With people at 2 and peopleLife at 0 there is no life to spend, so playing g1 with false
        // ends the reign. The title is GAMEOVER and time stays 0.
        Game.ProDic["people"] = 2;
        Game.ProDic["peopleLife"] = 0;
        Play("g1", false);
        Assert.Equal("GAMEOVER", TextOf("Title"));
        Assert.Equal("水能载舟，亦能覆舟", TextOf("Content"));
        Assert.Equal(0, Game.ProDic["time"]);
        GameFacade over = Game;
        // Button0 on the ending starts a new game: Game becomes a different object with fresh
        // values.
        Player.Do("click Button0");
        Assert.NotSame(over, Game);
        Assert.Equal(10, Game.ProDic["people"]);

        // Trimming the deck to its first three ids lets one play of g4 reach the good end; Button0
        // there returns to the start menu.
        Game.UseCardIndexList.RemoveRange(3, Game.UseCardIndexList.Count - 3);
        Play("g4");
        Assert.Equal("GOODEND", TextOf("Title"));
        Player.Do("click Button0");
        Assert.NotNull(Shown("NewGame"));
    }

    [Fact]
    public void SoundButtonSwitchesSoundOffForThisAndLaterRuns()
    {
        Player.Do("click NewGame");
        // Output captures the lines printed during the action, and a [play] line marks a sound.
        // Once the sound button is pressed, neither a panel click nor a played card produces one.
        Assert.Contains("[play] Sounds/click", Output(() => Player.Do("click FeelPanelButton")));
        Player.Do("click SoundButton");
        Assert.Equal("Sprites/SoundOff", Shown("SoundButton").GetComponent<Image>().sprite.name);
        Assert.DoesNotContain("[play]", Output(() => { Player.Do("click FeelPanelButton"); Play("g4"); }));

        // The off setting survives a restart. Switching sound back on plays clock and back and
        // stores isSound as 1.
        Engine.Start("Start");
        Player.Do("click Continue");
        Assert.Equal("Sprites/SoundOff", Shown("SoundButton").GetComponent<Image>().sprite.name);
        string output = Output(() => Player.Do("click SoundButton"));
        Assert.Contains("[play] Sounds/clock", output);
        Assert.Contains("[play] Sounds/back", output);
        Assert.Equal(1, PlayerPrefs.GetInt("isSound"));
    }

    [Fact]
    public void TheLogGetsALineAnEventAndTheSaveHoldsTheGame()
    {
        Player.Do("click NewGame");
        Play("g4");
        Play("g6", false);
        string[] log = File.ReadAllLines(Path.Combine(Application.persistentDataPath, "Debug.json"));
        // Each effect run appends a line of the form card:effect to Debug.json, and the last two
        // belong to g4 and g6.
        Assert.Equal(new[] { "g4:Feel_10", "g6:Polity_-2" }, log.TakeLast(2));
        Player.Do("key escape");
        Player.Do("click Button0");
        // Returning to the menu writes Save.json with lower-case keys: polity 8 after the logged
        // Polity_-2, and the card list in deck order.
        string save = File.ReadAllText(Path.Combine(Application.persistentDataPath, "Save.json"));
        Assert.Contains("\"polity\":8", save);
        Assert.Contains("\"cardList\":[\"" + string.Join("\",\"", Game.UseCardIndexList) + "\"]", save);
    }

    [Fact]
    public void TheAuthorsTestScriptsLogWhatTheyLog()
    {
        GameObject scripts = new GameObject("Scripts");
        scripts.AddComponent<ListRandomTest>();
        scripts.AddComponent<TypeTest>();
        scripts.AddComponent<Test.EnumTest>();
        scripts.AddComponent<LitjsonTest>();
        // The four components are added to a new object and given 0.1 s to run; only the expected
        // log lines are checked.
        string output = Output(() => Player.Do("wait 0.1"));
        Assert.Contains("[log] 打乱后:长度-8", output);
        Assert.Contains("[log] ^", output);
        Assert.Contains("[log] to", output);
        Assert.Contains("[log] 3", output);
    }
}
