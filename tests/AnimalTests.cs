/*
 * Tests animal behaviour in a running level. Play starts the level in the constructor, each test
 * places animals through LevelScene.PlaceAnimal and moves time with Engine.Run or Engine.Frame,
 * then checks positions, the player's health and the animals' own fields.
 */
using UnityEngine;
using Xunit;

public class AnimalTests : LevelTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a freshly started level.
    /// </summary>
    public AnimalTests() => Play();

    [Fact]
    public void FieldProvokesOnlyAggressiveAnimalsButAHitAlwaysDoes()
    {
        Enemy calm = LevelScene.PlaceAnimal(8, 0, 4, false);
        Enemy wild = LevelScene.PlaceAnimal(18, 0, -14, true);
        Engine.Run(0.5f);
        // After half a second the calm animal has not moved from z 4, while the aggressive one has
        // left z -14, and neither has hit the player yet.
        Assert.Equal(4, calm.transform.position.z);
        Assert.True(wild.transform.position.z > -13);
        Assert.Equal(100, LevelManager.playerH);

        Engine.Run(3);
        Assert.True(LevelManager.playerH < 100);
        // The whole loss is a multiple of the aggressive animal's Damage, so only its attacks
        // count.
        Assert.Equal(0, (100 - LevelManager.playerH) % wild.Damage);
        Assert.NotEqual("attackAnimation", calm.animation.clip?.name);

        Hold("Attack1", Engine.step);
        Engine.Frame();
        Assert.Equal("attackAnimation", calm.animation.clip.name);
    }

    [Fact]
    public void ChaseGoesStraightAtThePlayerAndPatrolResumesWhereItEnds()
    {
        Enemy cow = LevelScene.PlaceAnimal(8, 12, 0, true, new Vector3(20, 1, 0));
        Engine.Run(0.5f);
        Assert.Equal(0, cow.transform.position.z, 0.01);
        Assert.InRange(cow.transform.position.x, 3, 9);
        Engine.Run(2);
        Vector3 chased = cow.transform.position;
        cow.DeActivate();
        Engine.Frame();
        Assert.True(Vector3.Distance(chased, cow.transform.position) < 0.1f);
        Player.position = new Vector3(-40, 1, 0);
        Engine.Run(29 - chased.x);
        Assert.InRange(cow.transform.position.x, 11, 20);
    }

    [Fact]
    public void ReactivatingWithinAnIntervalKeepsOneAttackLoop()
    {
        Enemy wolf = LevelScene.PlaceAnimal(18, 0, 4, true);
        Engine.Run(1.5f);
        wolf.DeActivate();
        Engine.Frame();
        wolf.Activate();
        Engine.Frame();
        int health = LevelManager.playerH;
        Engine.Run(2.5f);
        // Exactly two hits in 2.5 seconds after reactivating; a second attack loop started beside
        // the first would take more.
        Assert.Equal(health - 2 * wolf.Damage, LevelManager.playerH);
    }

    [Fact]
    public void DeathRaisesItsLayersFlagOnceAndAdjustsHealth()
    {
        Enemy aurochs = LevelScene.PlaceAnimal(9, 20, 0, false);
        aurochs.AddHealthForKilling = 5;
        aurochs.RemoveHealthForKilling = 2;
        Kill(aurochs);
        Assert.True(aurochs.dead);
        Assert.True(Level.aurochsdead);
        Assert.False(Level.cowdead);
        // Health is 100 + 5 - 2 = 103 after the kill.
        Assert.Equal(103, LevelManager.playerH);

        // Clearing the flag and waiting a second checks that a dead animal neither raises it again
        // nor changes health a second time.
        Level.aurochsdead = false;
        Engine.Run(1);
        Assert.False(Level.aurochsdead);
        Assert.Equal(103, LevelManager.playerH);
    }

    [Fact]
    public void RegenerationStopsAtMaxHeath()
    {
        Enemy cow = LevelScene.PlaceAnimal(8, 20, 0, false);
        cow.Health = 99.9f;
        Engine.Run(0.2f);
        Assert.True(cow.Health > 99.9f && cow.Health < 100);
        Engine.Run(1);
        Assert.Equal(100, cow.Health);
    }

    [Fact]
    public void PatrolGoesToItsPointAndBack()
    {
        Enemy cow = LevelScene.PlaceAnimal(8, 10, 0, false, new Vector3(20, 1, 0));
        Engine.Run(5);
        // Starting at x 10, it is near 15 after 5 seconds, near 20 after 9.5 and back near 10 to
        // 12 after 18.5, which is about one unit a second each way.
        Assert.InRange(cow.transform.position.x, 14.5f, 15.5f);
        Engine.Run(4.5f);
        Assert.InRange(cow.transform.position.x, 19, 20);
        Engine.Run(9);
        Assert.InRange(cow.transform.position.x, 10, 12);
    }
}
