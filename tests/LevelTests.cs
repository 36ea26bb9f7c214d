/*
 * Checks the level scene end to end. Each test picks a mission through the menu, then drives the
 * vehicle into named objects, waits and clicks. It reads the outcome from which objects are found,
 * their texts, materials and button states, the stored coins and the vehicle's rigidbody
 * constraints. Together the tests cover the timer, checkpoints, the bonus pickup, parking,
 * level-clear scoring, crashes and the continue offers, the pause controls and scenery effects.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Gives the name of the first material on the object's renderer, which the tests compare with
    /// colour names such as Green, Grey and Orange.
    /// </summary>
    static string Material(string name) => GameObject.Find(name).GetComponent<MeshRenderer>().materials[0].name;
    /// <summary>
    /// Fill of the parking progress image, kept between 0 and 1 by the Image stub's clamp.
    /// </summary>
    static float ParkBar => GameObject.Find("ParkBar").GetComponent<UnityEngine.UI.Image>().fillAmount;

    [Fact]
    public void OnlyTheChosenMissionPlaysAndTheTimerCounts()
    {
        PlayerPrefs.SetInt("Score", 40);
        StartMission(7);
        Assert.Equal(new[] { 7 }, Enumerable.Range(0, 15).Where(m => Shown("Mission" + m)));
        Do("wait 3");
        // After three seconds of waiting the clock text must read 3, the coin text carries a
        // leading space, and mission 7 shows a reward of 700.
        Assert.Equal("3", Text("Time"));
        Assert.Equal(" 40", Text("Score"));
        Assert.Equal("700", Text("LevelReward"));
    }

    [Fact]
    public void CheckpointHidesTheCubeAndGreensTheNext()
    {
        StartMission(0);
        Do("drive Cube0");
        Assert.False(Shown("Cube0"));
        // Clearing Cube0 must turn only the next cube green, leaving Cube2 grey, and play the
        // checkpoint sound.
        Assert.Equal("Green", Material("Cube1"));
        Assert.Equal("Grey", Material("Cube2"));
        Assert.Contains("sound CheckPoint", output.ToString());
    }

    [Fact]
    public void BonusPickupIsCountedAndShownTimesFifty()
    {
        StartMission(0);
        Do("drive Bonus");
        Assert.False(Shown("Bonus"));
        Assert.Equal("50", Text("TotalBonus"));
    }

    [Fact]
    public void ParkBarFillsOverTheParkPointAndDrainsOffIt()
    {
        StartMission(0);
        // One second on the park point must push the bar past 0.4. Leaving the point for half a
        // second must lower the bar and turn the point orange, and three more seconds away must
        // not clear the level.
        Do("drive ParkPoint", "wait 1");
        float filled = ParkBar;
        Assert.True(filled > 0.4f);
        Assert.True(Shown("ParkingBar"));
        Assert.Equal("Green", Material("ParkPoint"));
        Do("drive Cube0", "wait 0.5");
        Assert.True(ParkBar < filled);
        Assert.Equal("Orange", Material("ParkPoint"));
        Do("wait 3");
        Assert.False(Shown("LevelClearPanel"));
    }

    [Fact]
    public void LevelClearAwardsRewardLessSecondsPlusBonus()
    {
        PlayerPrefs.SetInt("Score", 100);
        StartMission(0);
        // Worked example: with 100 stored coins, mission 0's reward of 500 and a 50 bonus, a clear
        // whose Deduction reads 4 must leave 100 + 500 - 4 + 50 = 646 coins and show 546 as
        // RewardAchieved.
        Do("drive Bonus", "drive ParkPoint", "wait 4");
        Assert.True(Shown("LevelClearPanel"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Vehicle);
        int seconds = int.Parse(Text("Deduction"));
        Assert.Equal(100 + 500 - seconds + 50, Score);
        Assert.Equal((500 - seconds + 50).ToString(), Text("RewardAchieved"));
        Assert.Equal(" " + Score, Text("Score"));
        // Three seconds later the clock must still show the deducted seconds, so it stopped at the
        // clear. By then the panel has reached full scale, the stamp sound has played and one
        // interstitial request has been counted.
        Do("wait 3");
        Assert.Equal(seconds.ToString(), Text("Time"));
        Assert.Equal(1, Get("LevelClearPanel").transform.localScale.x);
        Assert.Contains("sound Stamp", output.ToString());
        Assert.Equal(1, admob_mannager.Instance.interstitials);
    }

    [Fact]
    public void CrashWithFewerThanHalfTheCubesIsGameOver()
    {
        StartMission(0);
        // Two cleared cubes before hitting the hurdle must give the game-over panel, while the
        // later tests clear three and get the continue offer instead.
        ClearCubes(2);
        Do("drive Hurdle", "wait 0.1");
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Shown("RewardPanel"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Vehicle);
    }

    [Theory]
    [InlineData(99, false)]
    [InlineData(100, true)]
    public void CrashWithHalfTheCubesOffersToContinue(int score, bool coinButton)
    {
        PlayerPrefs.SetInt("Score", score);
        StartMission(0);
        Do("wait 1.1");
        ClearCubes(3);
        Do("drive Hurdle", "wait 2");
        Assert.True(Shown("RewardPanel"));
        Assert.False(Shown("GameOverPanel"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Vehicle);
        Assert.Equal("1", Text("Time"));
        Assert.Equal(coinButton, Usable("Coins100"));
        Assert.True(Usable("WatchVideo"));
        // Continue stays unusable until coins are paid or a video is watched.
        Assert.False(Usable("ContinueButton"));
    }

    [Fact]
    public void TrailerCrashIsGameOver()
    {
        StartMission(0);
        ClearCubes(3);
        Do("drive PostMark", "wait 0.1");
        Assert.True(Shown("GameOverPanel"));
        Assert.False(Shown("RewardPanel"));
    }

    [Fact]
    public void ContinueWithCoinsIgnoresCrashesForFiveSeconds()
    {
        PlayerPrefs.SetInt("Score", 150);
        StartMission(0);
        ClearCubes(3);
        Do("drive Hurdle", "click Coins100");
        // Paying 100 of 150 coins leaves 50, and continuing frees the vehicle again.
        Assert.Equal(50, Score);
        Assert.Equal("50", Text("Score"));
        Assert.True(Usable("ContinueButton"));
        Do("click ContinueButton");
        Assert.Equal(RigidbodyConstraints.None, Vehicle);
        Assert.False(Shown("RewardPanel"));
        Assert.True(Shown("Remaining5Seconds"));
        // Within the five protected seconds, a hurdle crash with enough cubes cleared must show
        // neither panel.
        Do("drive Cube3", "drive Hurdle");
        Assert.False(Shown("RewardPanel"));
        Assert.False(Shown("GameOverPanel"));
        Do("wait 5");
        Assert.False(Shown("Remaining5Seconds"));
        // The clock reads 1 after 5 and then 1.1 seconds of waiting, so those six seconds are not
        // all counted.
        Do("drive Cube4", "wait 1.1");
        Assert.Equal("1", Text("Time"));
    }

    [Fact]
    public void WatchedVideoEnablesContinue()
    {
        StartMission(0);
        ClearCubes(3);
        Do("drive Hurdle", "click WatchVideo");
        Assert.True(Usable("ContinueButton"));
    }

    [Theory]
    [InlineData(300, 0)]
    [InlineData(299, 299)]
    public void DeductCoinsTakes300FromThreeHundredUp(int score, int left)
    {
        PlayerPrefs.SetInt("Score", score);
        StartMission(0);
        ClearCubes(3);
        Do("drive Hurdle", "click Coins300");
        Assert.Equal(left, Score);
    }

    [Fact]
    public void PauseResumeRestartAndHome()
    {
        StartMission(0);
        // The clock reads 1 after 1.5 seconds followed by 2 paused seconds, so pausing stops it.
        // Pausing also counts one interstitial request.
        Do("wait 1.5", "click PauseButton", "wait 2");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(RigidbodyConstraints.FreezeAll, Vehicle);
        Assert.Equal("1", Text("Time"));
        Assert.Equal(1, admob_mannager.Instance.interstitials);
        Assert.Equal("(1.2, 1, 1)", Get("Stamp").transform.localScale.ToString());
        // After resuming, the pause panel is still found until another second passes, and by then
        // the clock reads 2.
        Do("click ResumeButton");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(RigidbodyConstraints.None, Vehicle);
        Do("wait 1");
        Assert.False(Shown("PausePanel"));
        Assert.Equal("2", Text("Time"));
        // Restart must load scene 1 again with an empty clock text, and Home must load scene 0.
        Do("click PauseButton", "click RestartButton");
        Assert.Equal(1, Engine.loadedScene);
        Assert.Equal("", Text("Time"));
        Do("click PauseButton", "click HomeButton");
        Assert.Equal(0, Engine.loadedScene);
    }

    [Fact]
    public void EffectsHideMoveAndTurnBack()
    {
        StartMission(0);
        Assert.True(Shown("Smoke"));
        // After 1.1 seconds the smoke is gone, the flag has moved past x 1.5 and the fan has
        // turned past 45 degrees. One second later the flag is back under 0.5 and the fan angle is
        // lower.
        Do("wait 1.1");
        float flag = Get("Flag").transform.position.x, fan = Get("Fan").transform.eulerAngles.x;
        Assert.False(Shown("Smoke"));
        Assert.True(flag > 1.5f);
        Assert.True(fan > 45);
        Do("wait 1");
        Assert.True(Get("Flag").transform.position.x < 0.5f);
        Assert.True(Get("Fan").transform.eulerAngles.x < fan);
    }

    [Fact]
    public void AfterAGameOverTheRestartedLevelPlays()
    {
        StartMission(0);
        // A restart from the game-over panel must give a free vehicle and a clock that reads 1
        // after 1.1 seconds.
        Do("drive Hurdle", "wait 0.1", "click GameOverRestart", "wait 1.1");
        Assert.False(Shown("GameOverPanel"));
        Assert.Equal(RigidbodyConstraints.None, Vehicle);
        Assert.Equal("1", Text("Time"));
    }
}
