/*
 * Tests leaving a level: going on to the next level, falling back to a level select, restarting
 * and going home. Win starts play with ok and kills three layer-8 animals, which completes Level
 * 1; NextLevel presses the button, then waits two seconds and one more frame.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

public class LeavingTests : LevelTest
{
    static void Win()
    {
        Level.ok();
        for (int i = 0; i < 3; i++) Kill(LevelScene.PlaceAnimal(8, 10 * i + 10, 0, false));
    }

    static void NextLevel()
    {
        Level.nextLevel();
        Engine.Run(2);
        Engine.Frame();
    }

    [Fact]
    public void NextLevelLoadsTheNextLevelInTheGroupOnceCompleted()
    {
        Win();
        NextLevel();
        Assert.Equal("Level 2", MadLevel.currentLevelName);
        Assert.Equal("Find and Kill 4 Aurochs", Level.starttext.text);
    }

    [Fact]
    public void NextLevelGoesToTheLevelSelectWhenNotCompletedOrAtTheLast()
    {
        NextLevel();
        Assert.Equal("MainLevel", MadLevel.currentLevelName);
        // The scene that is loaded then has no LevelManager.
        Assert.Null(Level);

        LevelScene.Start("Level 10");
        Engine.Frame();
        Level.ok();
        for (int i = 0; i < 6; i++) Kill(LevelScene.PlaceAnimal(9, 10 * i + 10, 0, false));
        Assert.True(MadLevelProfile.IsCompleted("Level 10"));
        NextLevel();
        Assert.Equal("MainLevel", MadLevel.currentLevelName);
    }

    [Fact]
    public void WithoutMainLevelTheGroupsFirstOtherLevelIsTheLevelSelect()
    {
        MadLevelConfiguration.Level select = MadLevel.activeConfiguration.FindLevelByName("MainLevel");
        // activeConfiguration is static and shared by all tests, so the finally block restores the
        // name even when the assertion fails.
        select.name = "Select";
        try
        {
            NextLevel();
            Assert.Equal("Select", MadLevel.currentLevelName);
        }
        finally
        {
            select.name = "MainLevel";
        }
    }

    [Fact]
    public void RestartReloadsTheLevelAndHomeLoadsTheMainMenu()
    {
        LevelManager first = Level;
        Level.ok();
        Engine.Run(1);
        Level.RestartButton();
        Engine.Frame();
        Assert.NotSame(first, Level);
        Assert.Equal("Level 1", MadLevel.currentLevelName);
        // 350 is the timer's starting value, as seen before play in OkStartsPlay.
        Assert.Equal(350f, Level.MyTimer);
        Assert.True(Level.startcanvas.enabled);

        Level.HomeButton();
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
