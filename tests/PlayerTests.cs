/*
 * Tests the player's controls in a running level: walking, turning, flying, landing, death and
 * respawn, and attacks. Play starts the level in the constructor, and Hold and Engine.Run drive
 * the input and time before the test reads the player's transform, animation and PlayerController
 * flags.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : LevelTest
{
    public PlayerTests() => Play();

    [Fact]
    public void WalksTurnsAndFliesAtItsSpeeds()
    {
        Hold("W", 1);
        // In one second each: forward to z 10, back to z 5 (half speed backwards), and a turn of
        // 80 degrees.
        Assert.Equal(10, Player.position.z, 0.01);
        Hold("S", 1);
        Assert.Equal(5, Player.position.z, 0.01);
        Hold("D", 1);
        Assert.Equal(80, Player.yaw, 0.01);

        Hold("Jump", Engine.step);
        Vector3 from = Player.position;
        Hold("W", 1);
        // After a jump the same second of W covers 15 units.
        Assert.Equal(15, Vector3.Distance(from, Player.position), 0.01);
    }

    [Fact]
    public void JumpSetsFlightAndLandingOnTerrainEndsIt()
    {
        PlayerController player = Player.GetComponent<PlayerController>();
        Hold("Jump", 0.2f);
        Assert.True(player.flyTrig);
        Engine.Run(1);
        Assert.False(Player.rigidbody.useGravity);
        Assert.True(player.flyTrig);

        Hold("Down", 1);
        Assert.False(player.flyTrig);
        Assert.True(Player.rigidbody.useGravity);
        // Holding Down brings the player to the ground, where flight ends and gravity is on again,
        // resting between heights 0.5 and 1.
        Assert.InRange(Player.position.y, 0.5f, 1);
    }

    [Fact]
    public void RespawnAfterDeathLoopsClipsAgain()
    {
        Player.gameObject.SendMessage("Die");
        Assert.Equal(WrapMode.ClampForever, Player.animation.wrapMode);
        Engine.Run(1.1f);
        Assert.Equal("idleAnimation", Player.animation.clip.name);
        // After 1.1 seconds the respawn plays idle again and the wrap mode no longer clamps.
        Assert.NotEqual(WrapMode.ClampForever, Player.animation.wrapMode);
    }

    [Fact]
    public void AttacksNeverOverlap()
    {
        // All three attack buttons held in the same frame start only the first attack, and the
        // others still never start after it is released.
        Input.held.UnionWith(new[] { "Attack1", "Attack2", "Attack3" });
        Engine.Frame();
        Assert.True(PlayerController.attack);
        Assert.False(PlayerController.attack2 || PlayerController.attack3);
        Input.held.ExceptWith(new[] { "Attack1" });
        Engine.Run(1);
        Assert.False(PlayerController.attack2 || PlayerController.attack3);
    }

    [Fact]
    public void Attack3HurtsByDamage3()
    {
        Enemy cow = LevelScene.PlaceAnimal(8, 0, 4, false);
        Engine.Frame();
        Hold("Attack3", Engine.step);
        Engine.Frame();
        Assert.True(PlayerController.attack3);
        // The cow starts at 100 health, the cap seen in the regeneration test.
        Assert.Equal(100 - PlayerController.damage3, cow.Health, 0.01);
    }
}
