using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each job played through the start's scene as a user would, from cleared PlayerPrefs.
/// </summary>
public class GameTests
{
    BikeScene scene;

    // A new player's start, with the given saved values.
    BikeScene Start(params (string key, int value)[] saved)
    {
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "bike-game-tests-prefs.txt");
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Ad.AdsSystem.GetInstance().IsInterFlag = Ad.AdsSystem.GetInstance().IsVideoFlag = false;
        return scene = BikeScene.Build();
    }

    void Do(params string[] lines)
    {
        foreach (string line in lines) scene.Do(line);
    }

    string Screen() => scene.Describe();

    static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    static T Find<T>() => (T)(object)Object.FindObjectOfType(typeof(T));

    string Fact() => Screen().Split('\n').Single(l => l.StartsWith("  FunnyFact: ")).Substring(13);

    static List<string> Facts() => (List<string>)typeof(FunnyFactsController)
        .GetField("Facts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Find<FunnyFactsController>());

    [Fact]
    public void MenuAtStartShowsAListedFactAndTheSavedBestAndGems()
    {
        Start(("BESTSCORE", 42), ("GEMS", 7));
        Assert.StartsWith("state=MENU", Screen());
        Assert.Contains("screen Menu\n", Screen());
        Assert.Contains("  BestScore: 42\n  Gems: 7\n", Screen());
        Assert.Contains("  ShopBtn: Shop\n  Light: *\n  point: *\n", Screen());
        Assert.Contains(Fact(), Facts());
    }

    [Fact]
    public void FirstRoundShowsTheTutorialWithTimeFrozenUntilTheThrottle()
    {
        Start();
        Do("click GameController.SetGame");
        Assert.StartsWith("state=TUTORIAL timeScale=0 ", Screen());
        Assert.Contains("screen Tutorial\n", Screen());
        Do("click TutorialManager.Throttle");
        Assert.StartsWith("state=GAME timeScale=1.3 ", Screen());
        Assert.Contains("screen Game\n", Screen());
    }

    [Fact]
    public void RidingScoresAThirdOfTheDistanceAndTheBestIsKept()
    {
        Start(("FIRSTLAUNCH", 1), ("BESTSCORE", 5));
        Do("click GameController.SetGame", "ride 31.5", "ride -3");
        Assert.StartsWith("state=GAME timeScale=1.3 score=10 best=10 ", Screen());
        Do("touch Enemy", "click GameController.Replay", "ride 9");
        Assert.StartsWith("state=GAME timeScale=1.3 score=3 best=10 ", Screen());
        Assert.Equal(10, PlayerPrefs.GetInt("BESTSCORE"));
    }

    [Fact]
    public void AGemCountsOnceAndGoesOnceItsBurstHasPlayed()
    {
        Start(("FIRSTLAUNCH", 1), ("GEMS", 3));
        Do("click GameController.SetGame", "ride 5", "touch Gem");
        GameObject gem = GameObject.FindGameObjectsWithTag("Gem").OrderBy(g => Math.Abs(g.transform.position.x - 5)).First();
        Assert.True(gem.GetComponentInChildren<ParticleSystem>().isPlaying);
        Do("touch Gem");
        Assert.Contains(" gems=4 ", Screen());
        Assert.Equal(4, PlayerPrefs.GetInt("GEMS"));
        Assert.True(gem.activeInHierarchy);
        Do("frames 60");
        Assert.False(gem.activeInHierarchy);
    }

    [Fact]
    public void ACrashEndsTheRoundWithTheGameOverPanelAndTheNextRoundCanEndToo()
    {
        Start(("FIRSTLAUNCH", 1));
        int grounded = PlayerController.groundedWheels;
        Do("click GameController.SetGame", "ride 31.5", "touch Road", "touch Road", "touch Enemy");
        Assert.Contains("screen GameOver\n  Score: 10\n  Best: 10\n", Screen());
        Assert.Equal(grounded + 1, PlayerController.groundedWheels);
        Do("ride 30");
        Assert.StartsWith("state=GAME timeScale=1.3 score=0 ", Screen());
        Assert.Contains("次数2", Logged(() => Do("click GameController.Replay", "touch Enemy")));
        Assert.Contains("screen GameOver\n", Screen());
    }

    [Fact]
    public void PauseLeadsToTheMenuWithANewFactAndReplayStartsAgain()
    {
        Start(("FIRSTLAUNCH", 1));
        Do("click GameController.SetGame", "ride 40", "touch Gem", "click GameController.SetPause");
        Assert.StartsWith("state=PAUSE", Screen());
        Find<FunnyFactsController>().T_Funny_Fact.text = string.Empty;
        Do("click GameController.SetMenuFromPause");
        Assert.Contains("screen Menu\n", Screen());
        Assert.Contains(Fact(), Facts());
        Assert.Equal(0f, scene.Player.transform.position.x);
        Assert.Equal((13, 1), (PlayerPrefs.GetInt("BESTSCORE"), PlayerPrefs.GetInt("GEMS")));
        Do("click GameController.Replay");
        Assert.StartsWith("state=GAME timeScale=1.3 score=0 ", Screen());
        Assert.Contains("screen Game\n", Screen());
    }

    [Fact]
    public void SettingsStatsAndQuit()
    {
        Start();
        Do("click GameController.SetSettings");
        Assert.Contains("state=SETTINGS", Screen());
        Assert.Contains("screen Settings\n", Screen());
        Do("click GameController.SetStats");
        Assert.Contains("screen Stats\n", Screen());
        Do("click GameController.ExitApp");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheShopBuysTheScrolledBikeAndTheGemsStaySpent()
    {
        Start(("FIRSTLAUNCH", 1), ("GEMS", 300));
        Do("click GameController.SetShop");
        Assert.Contains("  Bike2: Toggle Lock PinkFrame Mask\n", Screen());
        Do("scroll bikes 1", "click ShopManager.RandomBuy 0");
        Assert.Contains(" gems=50 bike=bike2 ", Screen());
        Assert.Contains("  Bike2: Toggle Check RotationLight YellowFrame WhiteFrame\n", Screen());
        Assert.Contains("  Bike: bike2\n  Unlocked: Unlocked!\n", Screen());
        Assert.Equal(1, StatsManager.unlockedBikes);
        Do("click ShopManager.HideConfirm", "click GameController.SetMenu");
        Assert.Contains("  MenuBike: bike2\n", Screen());
        Do("click GameController.SetShop", "scroll bikes 1");
        Assert.Contains(" bike=bike2 ", Screen());
        Do("click GameController.SetMenu", "click GameController.SetGame", "touch Enemy", "click GameController.Replay");
        Assert.Contains(" gems=50 ", Screen());
        Assert.Equal(50, PlayerPrefs.GetInt("GEMS"));
    }

    [Fact]
    public void ABoughtThemeTintsTheRoadAndThePiecesLaidLater()
    {
        Start(("FIRSTLAUNCH", 1), ("GEMS", 250));
        Do("click GameController.SetShop", "scroll themes 0.6", "click ShopManager.RandomBuy 1");
        Color orange = Find<ShopManager>().ThemesColor[1];
        Assert.Contains("  Bike:  " + orange + "\n", Screen());
        Do("click GameController.SetMenu", "click GameController.SetGame", "ride 200");
        Assert.All(GameObject.FindGameObjectsWithTag("Road"), r => Assert.Equal(orange, r.GetComponent<SpriteRenderer>().color));
    }

    [Fact]
    public void ShortOfGemsTheShopSaysSoAndChangesNothing()
    {
        Start(("GEMS", 249));
        Do("click GameController.SetShop", "scroll bikes 1", "click ShopManager.RandomBuy 0");
        Assert.Contains("  Bike2: Toggle Lock PinkFrame Mask\n", Screen());
        Assert.Contains("  Coins: 249\n  Prompt: 金币不足\n", Screen());
        Assert.Equal((249, 0), (PlayerPrefs.GetInt("GEMS"), PlayerPrefs.GetInt("BUYED_ITEM_2")));
        Do("frames 120");
        Assert.DoesNotContain("金币不足", Screen());
    }

    [Fact]
    public void WithEverythingBoughtTheBuyButtonsAndShopLightGoOffAndARestartKeepsIt()
    {
        Start(("GEMS", 1000));
        Do("click GameController.SetShop");
        foreach (string list in new[] { "bikes", "themes" })
            foreach (string position in new[] { "0.5", "1" })
                Do("scroll " + list + " " + position, "click ShopManager.RandomBuy " + (list == "bikes" ? 0 : 1));
        Assert.Contains("  Coins: 0\n", Screen());
        Assert.DoesNotContain("Buy", Screen());
        Do("click GameController.SetMenu");
        Assert.DoesNotContain("Light", Screen());
        scene = BikeScene.Build();
        Do("click GameController.SetShop");
        Assert.DoesNotContain("Lock", Screen());
        Assert.Contains(" gems=0 ", Screen());
        Assert.Equal((2, 2), (StatsManager.unlockedBikes, StatsManager.unlockedThemes));
    }

    [Fact]
    public void ATileShowsItsLockUntilBoughtAndItsCheckWhileInUse()
    {
        Start(("GEMS", 250));
        Do("click GameController.SetShop", "scroll bikes 0.5", "click ShopManager.RandomBuy 0");
        Transform content = Find<ShopManager>().BikeItemContent.transform;
        Assert.Equal(new[] { false, false, true }, Enumerable.Range(0, 3).Select(i => content.GetChild(i).GetComponent<ItemBike>().Islock));
        Assert.Contains("  Bike0: PinkFrame Mask\n  Bike1: Toggle Check RotationLight YellowFrame WhiteFrame\n", Screen());
        Assert.Contains("  Theme0: Toggle Check RotationLight YellowFrame WhiteFrame\n  Theme1: Toggle Lock PinkFrame Mask\n", Screen());
    }

    [Fact]
    public void AdsShowAnInterstitialEveryFifthAndAVideoEveryTenthGameOver()
    {
        Start(("FIRSTLAUNCH", 1));
        Ad.AdsSystem.GetInstance().IsInterFlag = Ad.AdsSystem.GetInstance().IsVideoFlag = true;
        string[] logs = Enumerable.Range(1, 10).Select(_ => Logged(() => Do("click GameController.Replay", "touch Enemy"))).ToArray();
        Assert.Equal(new[] { 5 }, Enumerable.Range(1, 10).Where(i => logs[i - 1].Contains("[ads] interstitial shown")));
        Assert.Equal(new[] { 10 }, Enumerable.Range(1, 10).Where(i => logs[i - 1].Contains("[ads] video shown")));
        Assert.Single(logs[9].Split('\n'), l => l == "视频显示成功");
    }

    [Fact]
    public void WithNoInterstitialReadyTheSlotIsTriedAgainThenFallsBackToAVideo()
    {
        Start(("FIRSTLAUNCH", 1));
        Ad.AdsSystem.GetInstance().IsVideoFlag = true;
        string log = Logged(() => { for (int i = 0; i < 6; i++) Do("click GameController.Replay", "touch Enemy"); });
        Assert.Contains("次数5\n进入插屏判断\n[ads] 插屏失败,4\n", log);
        Assert.Contains("次数5\n进入插屏判断\n[ads] 插屏失败,展示视频\n[ads] video shown\n", log);
        Assert.DoesNotContain("interstitial shown", log);
    }
}
