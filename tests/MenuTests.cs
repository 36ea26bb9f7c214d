/*
 * Checks the menu scene. Each test clicks, slides and waits through the start, garage, car,
 * purchase, coin-shop and settings panels, and reads which panels are found, their texts, the
 * stored PlayerPrefs values and the ad and console output. Some tests load a level through
 * StartMission and come back through MissionButton or LevelClearMenu. These check that coins,
 * bought cars, volumes and the chosen car panel survive the scene loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// Shown treats a null from Find as not found, so this read needs the object to be found.
    /// </summary>
    static float Volume(string name) => GameObject.Find(name).GetComponent<AudioSource>().volume;

    [Fact]
    public void StartShowsStartPanelCoinsAndOwnership()
    {
        Assert.True(Shown("StartPanel"));
        Assert.False(Shown("MainGaragePanel"));
        Assert.Equal("0", Text("Coins"));
        // Straight after boot, two banner requests are expected, with default volumes of 0.5 for
        // music and 0.9 for sound. The unbought car 0 shows Buy0 rather than Play0.
        Assert.Equal(2, admob_mannager.Instance.banners);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("SoundVolume"));
        Do("click StartPlayButton", "click Car0Button");
        Assert.True(Shown("Buy0"));
        Assert.False(Shown("Play0"));
    }

    [Theory]
    [InlineData(4, 0)]
    [InlineData(5, 1)]
    public void BackFromLevelOpensTheGarageOnThatCarPanel(int mission, int panel)
    {
        // Missions 4 and 5 must return to car panels 0 and 1, matching the mission / 5 grouping
        // that StartMission uses to pick the car button.
        StartMission(mission);
        Do("click MissionButton");
        Assert.Equal(0, Engine.loadedScene);
        Assert.Equal(panel, PlayerPrefs.GetInt("CurrentPanel"));
        Assert.True(Shown("MainGaragePanel"));
        Assert.True(Shown("CarPanel" + panel));
        Assert.False(Shown("StartPanel"));
        // The flag must be 0 again once the garage has opened from the level.
        Assert.Equal(0, PlayerPrefs.GetInt("FromInsideGame"));
    }

    [Fact]
    public void NavigationBetweenStartGarageAndSettings()
    {
        Do("click StartPlayButton");
        Assert.True(Shown("MainGaragePanel"));
        Assert.False(Shown("StartPanel"));
        Do("click GarageBackButton");
        Assert.True(Shown("StartPanel"));
        Assert.False(Shown("MainGaragePanel"));
        // Leaving the garage for the start panel must count one interstitial request.
        Assert.Equal(1, admob_mannager.Instance.interstitials);
        Do("click SettingButton");
        Assert.True(Shown("SettingsPanel"));
        Assert.False(Shown("StartPanel"));
        Do("click SettingOkButton");
        Assert.False(Shown("SettingsPanel"));
        Assert.True(Shown("StartPanel"));
    }

    [Fact]
    public void CarSelectShowsOnlyThatPanelAndBackHidesIt()
    {
        Do("click StartPlayButton", "click Car0Button", "click Car2Button");
        // Choosing car 2 after car 0 must leave only CarPanel2 among the three panels, so opening
        // one car panel closes the previous one.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 3).Where(n => Shown("CarPanel" + n)));
        Do("click CarPanelBack");
        Assert.False(Shown("CarPanel2"));
    }

    [Fact]
    public void BuyingACarTakesItsPriceAndSwapsBuyForPlay()
    {
        PlayerPrefs.SetInt("Score", 700);
        // Car 1 costs 600 here: 700 coins leave 100, and the purchase is stored as 1 under
        // JournyVan. The buy panel hides the garage back button until it closes.
        Do("click StartPlayButton", "click Car1Button", "click Buy1");
        Assert.True(Shown("BuyPanel1"));
        Assert.False(Shown("GarageBackButton"));
        Do("click BuyYes");
        Assert.Equal(100, Score);
        Assert.Equal("100", Text("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("JournyVan"));
        Assert.False(Shown("BuyPanel1"));
        Assert.False(Shown("Buy1"));
        Assert.True(Shown("Play1"));
        Assert.True(Shown("GarageBackButton"));
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndLeadToTheCoinShop()
    {
        PlayerPrefs.SetInt("Score", 299);
        // 299 coins is one short of car 0's 300 price, so nothing is spent and Nissan stays 0.
        Do("click StartPlayButton", "click Car0Button", "click Buy0", "click BuyYes");
        Assert.True(Shown("NotEnoughCash"));
        Assert.Equal(299, Score);
        Assert.Equal(0, PlayerPrefs.GetInt("Nissan"));
        Do("click BuyCross");
        Assert.False(Shown("NotEnoughCash"));
        // The coin-shop link must close both the warning and the buy panel before the shop opens.
        Do("click BuyYes", "click BuyCoins");
        Assert.False(Shown("NotEnoughCash"));
        Assert.False(Shown("BuyPanel0"));
        Assert.True(Shown("BuyCoinsPanel"));
    }

    [Fact]
    public void BackAndNoCloseTheBuyPanel()
    {
        // Both BuyBack and BuyNo must close the panel and bring back the garage back button, and
        // Buy0 must still reopen it afterwards.
        Do("click StartPlayButton", "click Car0Button", "click Buy0", "click BuyBack");
        Assert.False(Shown("BuyPanel0"));
        Assert.True(Shown("GarageBackButton"));
        Do("click Buy0", "click BuyNo");
        Assert.False(Shown("BuyPanel0"));
        Assert.True(Shown("MainGaragePanel"));
        Assert.True(Shown("GarageBackButton"));
        Do("click Buy0");
        Assert.True(Shown("BuyPanel0"));
    }

    [Fact]
    public void CoinShopPanelsOpenAndClose()
    {
        Do("click BuyCoinsStartButton");
        Assert.True(Shown("BuyCoinsStartPanel"));
        // The start-panel shop and the garage shop are separate panels, each with its own close
        // button.
        Do("click BuyCoinsStartClose", "click StartPlayButton", "click BuyCoinsButton");
        Assert.False(Shown("BuyCoinsStartPanel"));
        Assert.True(Shown("BuyCoinsPanel"));
        Do("click BuyCoinsClose");
        Assert.False(Shown("BuyCoinsPanel"));
    }

    [Fact]
    public void SlidersStoreTheVolumesThatMenuAndLevelApply()
    {
        // The sliders must store the volumes and apply them at once. Loading the level and
        // returning to the menu must apply the stored values again.
        Do("click SettingButton", "slide MusicSlider 0.2", "slide SoundSlider 0.3");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundVolume"));
        Assert.Equal(0.2f, Volume("Music"));
        Assert.Equal(0.3f, Volume("ButtonSound"));
        Do("click SettingOkButton");
        StartMission(0);
        Assert.Equal(0.2f, Volume("Music"));
        Assert.Equal(0.3f, Volume("ButtonSound"));
        Do("click MissionButton");
        Assert.Equal(0.2f, Volume("Music"));
    }

    [Fact]
    public void GarageViewerShowsTheChosenCarAndWrapsToTheFirst()
    {
        // Car 1 puts the show camera at x 10 and car 0 at x 0. Two more NextCar clicks from car 1
        // wrap back to car 0, so three cars are cycled, while PrevCar on car 0 stays there.
        Do("click StartPlayButton", "click NextCar", "wait 0.04");
        Assert.True(Shown("CarImg1"));
        Assert.False(Shown("CarImg0"));
        Assert.Equal(10, Get("ShowCam").transform.position.x);
        Do("click NextCar", "click NextCar", "wait 0.04");
        Assert.True(Shown("CarImg0"));
        Assert.Equal(0, Get("ShowCam").transform.position.x);
        Do("click PrevCar", "wait 0.04");
        Assert.True(Shown("CarImg0"));
    }

    [Fact]
    public void MissionButtonStoresRewardAndMissionAndLoadsTheLevel()
    {
        // Mission 7 must store its number and a reward of 700 and load scene 1.
        StartMission(7);
        Assert.Equal(1, Engine.loadedScene);
        Assert.Equal(7, PlayerPrefs.GetInt("Mission"));
        Assert.Equal(700, PlayerPrefs.GetInt("Reward"));
    }

    [Fact]
    public void ShareMoreGamesRateUsAndQuit()
    {
        // The share, more-games and rate buttons are checked only through the console lines they
        // write, which must carry the send intent and the store links.
        Do("click ShareButton", "click MoreGamesButton", "click RateUsButton");
        string said = output.ToString();
        Assert.Contains("setAction(android.content.Intent.ACTION_SEND) setType(text/plain)", said);
        Assert.Contains("putExtra(android.content.Intent.EXTRA_TEXT, https://play.google.com/store/apps/details?id=com.example.parking)", said);
        Assert.Contains("url market://search?q=pub:ExampleStudio", said);
        Assert.Contains("url market://details?id=com.example.parking", said);
        Do("click QuitButton");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void CoinsAndBoughtCarsLastAcrossMenuLoads()
    {
        // Clearing mission 0 must earn over 300 coins so that car 0, priced 300, can be bought.
        // The coins and the purchase must survive a level load and the return to the menu.
        StartMission(0);
        Do("drive ParkPoint", "wait 4", "click LevelClearMenu");
        int coins = Score;
        Assert.True(coins > 300);
        Assert.Equal(coins.ToString(), Text("Coins"));
        Do("click Buy0", "click BuyYes", "click Mission1", "click MissionButton");
        Assert.Equal(coins - 300, Score);
        Assert.Equal(1, PlayerPrefs.GetInt("Nissan"));
        Assert.True(Shown("Play0"));
        Assert.False(Shown("Buy0"));
    }
}
