/*
 * Tests LevelManager over a level's life: the setup taken from the level's arguments, starting
 * with ok, timing out, a death field, counting kills to success, and pausing. Each test plays
 * Level 1 unless it starts another through LevelScene.Start, then advances the engine and reads
 * LevelManager's public UI fields and scores.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

public class LevelManagerTests : LevelTest
{
    /// <summary>
    /// Each case gives the level, its start text, the two target counts (empty when there is no
    /// second target) and whether the counting images are shown.
    /// </summary>
    [Theory]
    [InlineData("Level 1", "Find and Kill 3 Cows", "3", "", false)]
    [InlineData("Level 3", "Find and Kill 3 Panther and 4 Pigs", "3", "4", true)]
    public void LevelIsSetUpByItsArgument(string name, string start, string target1, string target2, bool imagesShown)
    {
        LevelScene.Start(name);
        Engine.Frame();
        Assert.Equal(start, Level.starttext.text);
        Assert.Equal(target1, Level.totallevelanimal1.text);
        Assert.Equal(target2, Level.totallevelanimal2.text);
        Assert.All(Level.countingimg, image => Assert.Equal(imagesShown, image.activeSelf));
        Assert.True(Level.startcanvas.enabled);
    }

    [Fact]
    public void OkStartsPlay()
    {
        // Before ok, holding W does not move the player and the timer stays at 350.
        Hold("W", 1);
        Assert.Equal(0, Player.position.z);
        Assert.Equal(350f, Level.MyTimer);

        Play();
        Assert.True(Level.control.activeSelf);
        Assert.False(Level.startcanvas.enabled);
        Engine.Run(1);
        Assert.Equal("348", Level.TimeCount.text);
        Hold("W", 1);
        Assert.True(Player.position.z > 0);
    }

    [Fact]
    public void TimeoutFailsTheLevel()
    {
        Play();
        // Not failed after 348.5 seconds of play, failed after 350.5, so the 350-second limit is
        // what ends it.
        Engine.Run(348.5f);
        Assert.False(Level.Failedwind.enabled);
        Engine.Run(2);
        Assert.True(Level.Failedwind.enabled);
        Assert.Equal(0, LevelManager.playerH);
        Assert.False(Level.control.activeSelf);
        Assert.True(PlayerController.stopPlayer);
    }

    [Fact]
    public void DeathFieldDuringPlayFailsTheLevelOnTheNextFrame()
    {
        Play();
        LevelScene.PlaceDeathField(0, 3, 2);
        // The first frame finds the player in the field; the failure shows on the frame after, as
        // the test's name says.
        Engine.Frame();
        Engine.Frame();
        Assert.True(Level.Failedwind.enabled);
        Assert.True(Level.MyTimer < 1);
        Assert.True(PlayerController.stopPlayer);
        Hold("W", 1);
        Assert.Equal(0, Player.position.z);
    }

    [Fact]
    public void KillsCountToSuccess()
    {
        // PlayerPrefs is static and keeps values across tests in one process, so the stored total
        // is read first and only the growth is checked.
        int stored = PlayerPrefs.GetInt("TotalScore");
        Play();
        for (int i = 0; i < 3; i++) Kill(LevelScene.PlaceAnimal(8, 10 * i + 10, 0, false));
        Assert.Equal("3", Level.count1.text);
        Assert.Equal("150", Level.showscore.text);
        Assert.Equal(1150, Level.levelscore);
        Assert.True(MadLevelProfile.IsCompleted("Level 1"));
        Assert.False(Level.Successwind.enabled);

        Engine.Run(3);
        Assert.True(Level.Successwind.enabled);
        // Three seconds later the success window shows and the stored total has grown by the level
        // score of 1150.
        Assert.Equal(stored + 1150, PlayerPrefs.GetInt("TotalScore"));
        Assert.Equal((stored + 1150).ToString(), Level.SuccessTotal.text);
    }

    [Fact]
    public void TwoAnimalLevelNeedsBothTargets()
    {
        LevelScene.Start("Level 3");
        Engine.Frame();
        Play();
        for (int i = 0; i < 3; i++) Kill(LevelScene.PlaceAnimal(17, 10 * i + 10, 0, false));
        for (int i = 0; i < 3; i++) Kill(LevelScene.PlaceAnimal(11, -10 * i - 10, 0, false));
        Assert.Equal("3", Level.count1.text);
        Assert.Equal("3", Level.count2.text);
        // Three of the four layer-11 targets leave the level unfinished, so the score stays 0; the
        // fourth kill gives 1350.
        Assert.Equal(0, Level.levelscore);

        Kill(LevelScene.PlaceAnimal(11, 0, -50, false));
        Assert.Equal(1350, Level.levelscore);
    }

    [Fact]
    public void PauseStopsTheTimerUntilResume()
    {
        Play();
        Hold("Escape", Engine.step);
        Assert.True(Level.Pausedwind.enabled);
        Assert.False(Level.control.activeSelf);
        float timer = Level.MyTimer;
        Engine.Run(1);
        Assert.Equal(timer, Level.MyTimer);

        Level.ResumeButton();
        Engine.Run(1);
        Assert.True(Level.MyTimer < timer);
        Assert.False(Level.Pausedwind.enabled);

        Level.pausebutton();
        timer = Level.MyTimer;
        Engine.Run(1);
        Assert.Equal(timer, Level.MyTimer);
        // pausebutton leaves timeScale at 0, so Frame's deltaTime is 0 and the timer cannot fall.
        Assert.Equal(0, Time.timeScale);
    }
}
