/*
 * Checks the game's rules one at a time against a fresh game. Most tests play a card from the
 * data, or a card that Effect builds from one effect string such as Feel_无名_5, then read ProDic,
 * RoleDic, NickDic, the deck and the shown texts. A card's approve and oppose sides join such
 * strings with #, and each string starts with a name before its first underscore. The data test
 * ties each of those names to a public method declared on ActionManager.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>The rules that the jobs rest on: the balances, the deck, the save, each effect, the steps and the titles.</summary>
public class RuleTests : Harness
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this constructor gives every test its own
    /// fresh game.
    /// </summary>
    public RuleTests()
    {
        Player.Do("click NewGame");
    }

    [Fact]
    public void FavourScalesPropertyOneCardsAndBalancesStayInsideZeroToTwenty()
    {
        // With the g2 role's favour at 80, +5 people becomes 18 and -5 army becomes 8. g1 then
        // applies its values unweighted: army goes 8 to 3, and people goes 18 to 23, held at 20.
        Game.AllCardDic["g2"].Role.SetFeel(80);
        Game.UpdateSlider(Game.AllCardDic["g2"], 5, -5, 0, 0);
        Assert.Equal(18, Game.ProDic["people"]);
        Assert.Equal(8, Game.ProDic["army"]);
        Game.UpdateSlider(Game.AllCardDic["g1"], 5, -5, 0, 0);
        Assert.Equal(20, Game.ProDic["people"]);
        Assert.Equal(3, Game.ProDic["army"]);
        // SetSlider holds every balance inside 0 to 20, so -4 becomes 0 and 25 becomes 20.
        Game.SetSlider(-4, 25, 0, 20);
        Assert.Equal(new[] { 0, 20, 0, 20 }, new[] { "people", "army", "polity", "money" }.Select(k => Game.ProDic[k]));
    }

    [Fact]
    public void TheDataHoldsTheDealtCardsAndEveryEffectStandsOnACard()
    {
        // A separate JsonManager is loaded so that the data itself is checked.
        JsonManager data = new JsonManager();
        data.Init();
        Assert.All(new[] { "g1", "g2", "g3", "g20" }, id => Assert.True(data.AllCardDic.ContainsKey(id)));
        // Each card's Role must be the same object as in RoleDic, so a favour change made through
        // a card reaches the shared role.
        Assert.All(data.AllCardDic.Values, card => Assert.Same(data.RoleDic[card.Role.Name], card.Role));
        IEnumerable<string> effects = data.AllCardDic.Values.SelectMany(card => (card.Pro_Approve + "#" + card.Pro_Oppose).Split('#')).Select(effect => effect.Split('_')[0]);
        IEnumerable<string> methods = typeof(ActionManager).GetMethods().Where(m => m.DeclaringType == typeof(ActionManager)).Select(m => m.Name);
        // The sorted method names must equal the sorted distinct effect names, so no effect lacks
        // a method and no method goes unused.
        Assert.Equal(methods.OrderBy(m => m), effects.Distinct().OrderBy(e => e));
    }

    [Fact]
    public void ShuffleKeepsEveryId()
    {
        List<string> ids = Enumerable.Range(0, 40).Select(i => "c" + i).ToList();
        // A copy of 40 ids is shuffled and sorted back by number; equality proves that no id was
        // lost or repeated.
        Assert.Equal(ids, ListTool.RandomSort(ids.ToList()).OrderBy(id => int.Parse(id.Substring(1))));
    }

    [Fact]
    public void SaveLoadsBackUntilCleared()
    {
        SaveTool.Save(new Dictionary<string, int> { { "people", 3 } }, new List<string> { "g1" });
        SaveTool.Save(new Dictionary<string, int> { { "people", 4 } }, new List<string> { "g2", "s1" });
        SaveDate save = SaveTool.Load();
        // The second save replaces the first, and Clear then makes Load return null.
        Assert.Equal(4, save.proDic["people"]);
        Assert.Equal(new[] { "g2", "s1" }, save.cardList);
        SaveTool.Clear();
        Assert.Null(SaveTool.Load());
    }

    [Fact]
    public void FeelChangesTheCardsRoleOrTheNamedOne()
    {
        Play("g4");
        // g4 raises 皇后 to 70, and g11 with false leaves 将军 at 55. Three plays take three steps, so
        // time ends at 3.
        Assert.Equal(70, Game.RoleDic["皇后"].Feel);
        Play("g11", false);
        Assert.Equal(55, Game.RoleDic["将军"].Feel);
        Play(Effect("Feel_无名_5"));
        Assert.Equal(new[] { 50, 55, 70, 40, 50 }, Game.RoleDic.Values.Select(r => r.Feel));
        Assert.Equal(3, Game.ProDic["time"]);
    }

    [Fact]
    public void ToShowsTheNamedCardWithoutAStep()
    {
        Play("g3");
        // g3 leaves s1 on top and money at 7, with time at 1.
        Assert.Equal("s1", TopCard().Id);
        Assert.Equal(7, Game.ProDic["money"]);
        Assert.Equal(1, Game.ProDic["time"]);
        // An unknown target prints 没有该卡片：none, and the card t stays on top with time unchanged.
        Assert.Contains("没有该卡片：none", Output(() => Play(Effect("To_none"))));
        Assert.Equal("t", TopCard().Id);
        Assert.Equal(1, Game.ProDic["time"]);
    }

    [Fact]
    public void AddPutsTheCardInTheDeckAndAtItsEndWhenTheDeckIsShort()
    {
        Play("g11");
        // Add inserts at a random index, so only a range is checked: s2 lands between 2 and 8, and
        // s3 between 2 and 4.
        Assert.InRange(Game.UseCardIndexList.IndexOf("s2"), 2, 8);
        Play("g12");
        Assert.InRange(Game.UseCardIndexList.IndexOf("s3"), 2, 4);
        // With the deck cut to three ids, s2 goes to the end instead.
        Game.UseCardIndexList.RemoveRange(3, Game.UseCardIndexList.Count - 3);
        Play("g11");
        Assert.Equal("s2", Game.UseCardIndexList.Last());
        Assert.Equal(3, Game.ProDic["time"]);
    }

    [Fact]
    public void AddclassPutsEveryCardOfTheRoleInTheDeckAndShowsG20()
    {
        int count = Game.UseCardIndexList.Count;
        Play("g5");
        // g5 adds six cards and shows g20 next without a step, so time stays 0.
        Assert.Equal(count + 6, Game.UseCardIndexList.Count);
        Assert.Equal("g20", TopCard().Id);
        Assert.Equal(0, Game.ProDic["time"]);
    }

    [Fact]
    public void LifeAddsOneOrTheGivenNumber()
    {
        Play("g6");
        Play("g7");
        Play(Effect("Life_Feel"));
        // Playing g6 and g7 and then Life_Feel leaves the lives at 2, 4, 2 and 2, and the people
        // icon shows 2.
        Assert.Equal(new[] { 2, 4, 2, 2 }, new[] { "peopleLife", "armyLife", "polityLife", "moneyLife" }.Select(k => Game.ProDic[k]));
        Assert.Equal("2", Shown("people").transform.Find("LifeIcon").GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ResetSetsOneBalanceAndKeepsTheOthersOrSetsAllOrTheFavour()
    {
        Game.SetSlider(5, 6, 7, 8);
        Play("g9");
        // From 5, 6, 7, 8, g9 sets polity to 10 and leaves the other three. g13 with false then
        // sets all four to 9.
        Assert.Equal(new[] { 5, 6, 10, 8 }, new[] { "people", "army", "polity", "money" }.Select(k => Game.ProDic[k]));
        Play("g13", false);
        Assert.Equal(new[] { 9, 9, 9, 9 }, new[] { "people", "army", "polity", "money" }.Select(k => Game.ProDic[k]));
        Play("g7", false);
        // g7 with false sets the favour of 将军 to 10, and Reset_Feel_0 leaves 丞相 at 50.
        Assert.Equal(10, Game.RoleDic["将军"].Feel);
        Play(Effect("Reset_Feel_0"));
        Assert.Equal(50, Game.RoleDic["丞相"].Feel);
    }

    [Fact]
    public void ProSetsAKnownFlagOnly()
    {
        Play("g8");
        // g8 sets reform to 1, which also completes 变法图强; Pro_unknown_3 adds no key.
        Assert.Equal(1, Game.ProDic["reform"]);
        Assert.True(Game.NickDic["变法图强"].IsFinish);
        Play(Effect("Pro_unknown_3"));
        Assert.False(Game.ProDic.ContainsKey("unknown"));
    }

    [Fact]
    public void EndFinishesTheReignWithoutAStep()
    {
        // g10 with false ends the reign with 叛军攻破京城 and takes no step.
        Play("g10", false);
        Assert.Equal("GAMEOVER", TextOf("Title"));
        Assert.Equal("叛军攻破京城", TextOf("Content"));
        Assert.Equal(0, Game.ProDic["time"]);
    }

    [Fact]
    public void AnExtremeSpendsALifeAndComesBackToEight()
    {
        // Army at 1 played against g2 with false spends the one army life (1 to 0) and puts army
        // back at 8. A step is still taken and no game over shows.
        Game.ProDic["army"] = 1;
        Play("g2", false);
        Assert.Equal(8, Game.ProDic["army"]);
        Assert.Equal(0, Game.ProDic["armyLife"]);
        Assert.Equal(1, Game.ProDic["time"]);
        Assert.Null(Shown("GameOver"));
        Game.ProDic["people"] = 1;
        Game.ProDic["polity"] = 1;
        Play(Effect("Value_-1_0_-1_0_0"));
        Assert.Equal(new[] { 8, 0, 0, 1 }, new[] { "people", "peopleLife", "polity", "polityLife" }.Select(k => Game.ProDic[k]));
    }

    [Fact]
    public void ATitleNeedsAllItsConditionsAndKnownKeys()
    {
        // 偃武修文 needs every condition: army 12 leaves it unfinished, while army 8 with the rest
        // unchanged completes it.
        Game.SetSlider(16, 12, 10, 10);
        Play("g4");
        Assert.False(Game.NickDic["偃武修文"].IsFinish);
        Game.SetSlider(16, 8, 10, 10);
        Play("g4");
        Assert.True(Game.NickDic["偃武修文"].IsFinish);
        // A condition on a key that ProDic does not hold keeps the title unfinished.
        Nick unknown = new Nick("x", "", "", "Maxby_nokey_0#Maxby_time_-1");
        unknown.OnJudge();
        Assert.False(unknown.IsFinish);
    }

    [Fact]
    public void HintArrowsDoubleFromFiveAndAddclassNamesTheRole()
    {
        Lay(Effect("Value_5_-5_4_-4_0"));
        Player.Do("drag 400");
        // A value of magnitude 5 draws two arrows and 4 draws one, and each entry is padded to the
        // same width.
        Assert.Equal("民意↑↑ 军事↓↓ 政治↑  经济↓  ", TextOf("Effects"));
        Player.Do("drop");
        Lay(Game.AllCardDic["g5"]);
        Player.Do("drag 400");
        // The Addclass card g5 shows its role's deck text instead of arrows.
        Assert.Equal("增加丞相牌组", TextOf("Effects"));
    }

    [Fact]
    public void ReignTimeCountsYearsAndMonths()
    {
        Game.ProDic["time"] = 26;
        Play("g4");
        // 26 plus one step is 27 months, shown as 在位2年3月 because 27 = 2 × 12 + 3.
        Assert.Equal("在位2年3月", TextOf("Time"));
    }
}
