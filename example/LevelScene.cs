// The host's part of Unity: builds the level scene the game scripts expect (the Unity scene itself
// is not in this repository) when a game level is loaded, and places animals and death fields.
using System;
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
    /// <summary>The one scene of the game levels in levels.txt.</summary>
    public const string GameScene = "Game";
    /// <summary>The species of layers 8 to 20, as Enemy's death branches read them.</summary>
    public static readonly string[] species = { "Cow", "Aurochs", "Fox", "Pig", "Sheep", "Bear", "Cheetah", "Dog", "Tiger", "Panther", "Wolf", "Dragon", "Gorilla" };
    /// <summary>The ground is a sphere this large below y = 0, flat enough where the level is played.</summary>
    const float GroundRadius = 10000;
    static int placed;

    /// <summary>Hooks scene loading, then loads the named level as the game would.</summary>
    public static void Start(string level)
    {
        Application.sceneBuilder = Build;
        MadLevel.LoadLevelByName(level);
    }

    static void Build(string scene)
    {
        if (scene != GameScene)
        {
            Console.WriteLine($"[scene] {scene} is not in this repository: `level NAME` loads a level from it");
            return;
        }
        var manager = new GameObject("LevelManager").AddComponent<LevelManager>();
        foreach (FieldInfo f in typeof(LevelManager).GetFields())
        {
            if (f.FieldType == typeof(Text)) f.SetValue(manager, new GameObject(f.Name).AddComponent<Text>());
            if (f.FieldType == typeof(Canvas)) f.SetValue(manager, new GameObject(f.Name).AddComponent<Canvas>());
        }
        manager.countingimg = Enumerable.Range(0, 4).Select(i => new GameObject("countingimg" + i)).ToArray();
        manager.control = CFInput.control = new GameObject("control");
        manager.PlayerStartHealth = manager.PlayerMaxHealth = 100;

        var ground = new GameObject("Ground") { tag = "Terrain" };
        ground.transform.position = new Vector3(0, -GroundRadius, 0);
        ground.AddComponent<Collider>().radius = GroundRadius;

        var player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 1, 0);
        player.AddComponent<AudioSource>();
        player.AddComponent<Animation>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>().radius = 1;
        var controller = player.AddComponent<PlayerController>();
        Clips(controller);
        controller.runSpeed = 5;
        controller.damageFromAttack = 60;
        controller.useAtack2 = true;
        controller.damageFromAttack2 = 100;
        controller.useAtack3 = true;
        controller.damageFromAttack3 = 30;
        controller.timeOfAttack3 = 1;
        controller.fireobj = new GameObject("fireobj");
        controller.fireobj.transform.parent = player.transform;
    }

    /// <summary>An animal of the species of layer 8..20 at (x, 1, z), patrolling to patrol when given.</summary>
    public static Enemy PlaceAnimal(int layer, float x, float z, bool aggressive, Vector3? patrol = null)
    {
        var animal = new GameObject(species[layer - 8] + "#" + ++placed) { layer = layer };
        animal.transform.position = new Vector3(x, 1, z);
        animal.AddComponent<Animation>();
        animal.AddComponent<AudioSource>();
        animal.AddComponent<Rigidbody>();
        var range = animal.AddComponent<Collider>();
        range.isTrigger = true;
        range.radius = 4;
        var enemy = animal.AddComponent<Enemy>();
        Clips(enemy);
        enemy.currentanimal = animal;
        enemy.Agressive = aggressive;
        enemy.Health = enemy.MaxHeath = 100;
        enemy.Damage = 10;
        enemy.EnableRegeneration = true;
        if (patrol != null)
        {
            enemy.Movement = movementType.MovingBetweenPoints;
            enemy.PointToGo = patrol.Value;
        }
        var field = new GameObject(animal.name + " field");
        field.transform.parent = animal.transform;
        field.transform.position = animal.transform.position;
        var trigger = field.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = 15;
        field.AddComponent<EnemyField>();
        return enemy;
    }

    public static void PlaceDeathField(float x, float z, float radius)
    {
        var field = new GameObject("DeathField") { tag = "DeathField" };
        field.transform.position = new Vector3(x, 1, z);
        var trigger = field.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.radius = radius;
    }

    /// <summary>Gives every clip and sound field a clip named after the field.</summary>
    static void Clips(MonoBehaviour script)
    {
        foreach (FieldInfo f in script.GetType().GetFields())
        {
            if (f.FieldType == typeof(AnimationClip)) f.SetValue(script, new AnimationClip(f.Name));
            if (f.FieldType == typeof(AudioClip)) f.SetValue(script, new AudioClip(f.Name));
        }
    }
}
