/*
 * Plays MenuScene through the same helpers: tests load it, often with starting prefs given as
 * key=value lines for life, time and gold. They then click its buttons or tap Escape and check
 * shown text, MenuUI's counts, saved prefs, the scene name and Engine's quit flag. Times are
 * seeded with Now, so life regeneration is tested by placing the saved time some seconds in the
 * past.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>MenuScene: lives, coins, the store, sound, the notice and the exit box.</summary>
public class MenuTests : Play
{
    /// <summary>Local-clock seconds since 1970, as the menu counts them.</summary>
    static long Now() => (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;

    [Fact]
    public void StartCostsALifeOrOffersLivesWhenNoneAreLeft()
    {
        Load("MenuScene");
        Engine.Click(Find("start"));
        Assert.Equal(4, MenuUI.getLife());
        // Starting writes the current time to prefs; the range allows a few seconds for the test
        // itself to run.
        Assert.InRange(long.Parse(PlayerPrefs.GetString("time", "0")), Now() - 5, Now() + 1);
        Frames(1);
        Assert.Equal("GameScene", Engine.sceneName);
        Load("MenuScene", $"life=0\ntime={Now()}");
        Engine.Click(Find("start"));
        Frames(1);
        // With no lives left, start stays on the menu and opens the offer of lives instead.
        Assert.Equal("MenuScene", Engine.sceneName);
        Assert.NotNull(Find("lifeBuy"));
    }

    [Fact]
    public void YesTradesCoinsForLivesOrOpensTheStoreAndNoCloses()
    {
        Load("MenuScene", $"life=0\ntime={Now()}\ngold=150");
        Engine.Click(Find("start"));
        Engine.Click(Find("yes"));
        // Yes trades 100 of the 150 coins for lives, leaving 50 coins and 5 lives.
        Assert.Equal(("50", "5", 50, 5), (Shown("gold"), Shown("life"), MenuUI.getGold(), MenuUI.getLife()));
        // With only 50 coins left, yes can no longer pay, so it closes the offer and opens the
        // store.
        Engine.Click(Find("yes"));
        Assert.Null(Find("lifeBuy"));
        Assert.NotNull(Find("storePanel"));
        Load("MenuScene", $"life=0\ntime={Now()}");
        Engine.Click(Find("start"));
        Engine.Click(Find("no"));
        Assert.Null(Find("lifeBuy"));
    }

    [Fact]
    public void TheStoreOpensSellsCoinsByTierAndCloses()
    {
        Load("MenuScene");
        Engine.Click(Find("store"));
        Engine.Click(Find("buy3"));
        // From fresh prefs the third tier leaves 240 coins, both shown and saved.
        Assert.Equal(("240", 240), (Shown("gold"), MenuUI.getGold()));
        Engine.Click(Find("Exit"));
        Assert.Null(Find("storePanel"));
    }

    [Fact]
    public void SoundTogglesThePauseAndTheButtonSprite()
    {
        Load("MenuScene");
        var image = Find("sound").GetComponent<Image>();
        Engine.Click(Find("sound"));
        Assert.Equal((true, "soundoff"), (AudioListener.pause, image.sprite.name));
        Engine.Click(Find("sound"));
        Assert.Equal((false, "soundon"), (AudioListener.pause, image.sprite.name));
    }

    [Fact]
    public void OpeningTheMenuRegeneratesALifePer600SecondsUpToFive()
    {
        // 1300 seconds hold two whole periods of 600, so 2 lives become 4, and the saved time is
        // reset to now.
        Load("MenuScene", $"life=2\ntime={Now() - 1300}");
        Assert.Equal("4", Shown("life"));
        Assert.InRange(long.Parse(PlayerPrefs.GetString("time", "0")), Now() - 5, Now() + 1);
        // 500 seconds is under one period, so nothing is added.
        Load("MenuScene", $"life=2\ntime={Now() - 500}");
        Assert.Equal("2", Shown("life"));
        // 6000 seconds would earn ten lives, but the count stops at 5.
        Load("MenuScene", $"life=4\ntime={Now() - 6000}");
        Assert.Equal("5", Shown("life"));
    }

    [Fact]
    public void EscapeAsksBeforeQuittingAndQuitQuits()
    {
        Load("MenuScene");
        Tap(KeyCode.Escape);
        Assert.Equal("您确定要退出游戏吗？", Shown("msg"));
        Engine.Click(Find("cancel"));
        Assert.Null(Find("dialog"));
        Tap(KeyCode.Escape);
        Engine.Click(Find("ok"));
        Assert.True(Engine.quitRequested);
        // The flag is cleared by hand so the quit button's own request can be seen.
        Engine.quitRequested = false;
        Engine.Click(Find("quit"));
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void TheNoticeFadesOnTheFirstMenuOnlyAndIsThenDestroyed()
    {
        // isFirst is static and outlives scene loads, so reflection sets it back to true to make
        // this load count as the first.
        typeof(NoticePanel).GetField("isFirst", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
        Load("MenuScene");
        var image = Find("notice").GetComponent<Image>();
        Frames(160);
        // After 160 frames the notice is part way through its fade.
        Assert.InRange(image.color.a, 0.01f, 0.99f);
        Frames(90);
        Assert.Null(Find("notice"));
        Load("MenuScene");
        // The second load shows no notice, since the first showing has used it up.
        Assert.Null(Find("notice"));
    }
}
