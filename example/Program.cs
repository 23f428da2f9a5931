// The start: does Unity's part for the game scripts. It loads a level (the first one, or the one
// named on the command line), runs frames and takes typed commands in place of the screen, the
// keyboard, the touch controls and the scene editor.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using MadLevelManager;
using UnityEngine;
using UnityEngine.UI;

// Parses with the invariant culture, so a number such as 2.5 reads the same whatever the machine's
// locale is; a malformed number throws and is reported by the catch below.
static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);
// Gives null when no active LevelManager exists, as in a scene without one; the callers below
// check for that before they use it.
static LevelManager Level() => (LevelManager)UnityEngine.Object.FindObjectOfType(typeof(LevelManager));

static void Show()
{
    Console.WriteLine($"scene {Application.loadedLevelName}, level {MadLevel.currentLevelName} ({MadLevel.arguments}), time {Time.time:0.00}");
    LevelManager level = Level();
    if (level == null) return;
    // Reflection over the public fields lists every Text and Canvas that LevelManager exposes, so
    // new UI fields show up here without edits to this method.
    FieldInfo[] fields = typeof(LevelManager).GetFields();
    Console.WriteLine("texts: " + string.Join(", ", fields.Where(f => f.FieldType == typeof(Text))
        .Select(f => $"{f.Name}=\"{((Text)f.GetValue(level)).text}\"")));
    Console.WriteLine("canvases: " + string.Join(", ", fields.Where(f => f.FieldType == typeof(Canvas))
        .Select(f => f.Name + (((Canvas)f.GetValue(level)).enabled ? " on" : " off"))));
    Console.WriteLine("images: " + string.Join(", ", level.countingimg.Select(i => i.name + (i.activeSelf ? " shown" : " hidden"))));
    Console.WriteLine($"timer {level.MyTimer:0.00}, player health {LevelManager.playerH}, scoreondead {level.scoreondead}, levelscore {level.levelscore}, TotalScore {level.TotalScore}");
    GameObject player = GameObject.FindGameObjectWithTag("Player");
    Console.WriteLine($"player at {player.transform.position}, clip {player.GetComponent<Animation>().clip?.name}, flying {player.GetComponent<PlayerController>().flyTrig}");
    foreach (Enemy e in Engine.objects.Select(o => o.GetComponent<Enemy>()).Where(e => e != null))
        Console.WriteLine($"{e.gameObject.name} (layer {e.gameObject.layer}): health {e.Health:0.00} at {e.transform.position}, clip {e.animation.clip?.name}, dead {e.dead}");
}

// Command-line words are joined with spaces, so a name such as Level 3 can be typed unquoted as
// two arguments.
LevelScene.Start(args.Length > 0 ? string.Join(" ", args) : "Level 1");
// One frame runs before the first command, so every script's Start has run by then.
Engine.Frame();
Console.WriteLine("commands: animal LAYER X Z [aggressive] [PX PZ] | deathfield X Z [RADIUS] | hold KEY | release KEY"
    + " | wait SECONDS | press BUTTON | level NAME | show | quit");
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (w.Length == 0) continue;
    try
    {
        switch (w[0])
        {
            case "animal":
                // Traced: "animal 8 12 0 aggressive 20 0" gives aggressive true, p = 5 and, since
                // 7 words > 6, a point at (20, 1, 0); "animal 8 12 0 20 0" gives p = 4 and the
                // same point; a lone extra number gives no point.
                bool aggressive = w.Length > 4 && w[4] == "aggressive";
                int p = aggressive ? 5 : 4;
                LevelScene.PlaceAnimal(int.Parse(w[1]), F(w[2]), F(w[3]), aggressive, w.Length > p + 1 ? new Vector3(F(w[p]), 1, F(w[p + 1])) : null);
                break;
            case "deathfield": LevelScene.PlaceDeathField(F(w[1]), F(w[2]), w.Length > 3 ? F(w[3]) : 2); break;
            case "hold": Input.held.Add(w[1]); break;
            case "release": Input.held.Remove(w[1]); break;
            // wait and show skip the frame after the switch: wait has run its own frames, and show
            // must not move time.
            case "wait": Engine.Run(F(w[1])); continue;
            case "press":
                // A button is any public LevelManager method, named exactly, such as "press
                // RestartButton", and it is called with no arguments.
                MethodInfo button = typeof(LevelManager).GetMethod(w[1]) ?? throw new ArgumentException("no button " + w[1]);
                button.Invoke(Level() ?? throw new InvalidOperationException("no level is running"), null);
                break;
            case "level": MadLevel.LoadLevelByName(string.Join(" ", w.Skip(1))); break;
            case "show": Show(); continue;
            case "quit": return;
            default: Console.WriteLine("unknown command " + w[0]); continue;
        }
        // Every other command is followed by one frame, so a held key or a placed object takes
        // effect at once.
        Engine.Frame();
    }
    catch (Exception e)
    {
        // Method.Invoke wraps an exception from the button in an outer one, so the inner message
        // is shown; a missing word or a bad number prints an error and the loop goes on.
        Console.WriteLine("error: " + (e.InnerException ?? e).Message);
    }
}
