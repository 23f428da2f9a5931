// Stand-in for the Mad Level Manager library, which no registry serves. It reads the game's level
// configuration (levels.txt beside the program: one level a line, tab-separated name, type, group,
// arguments, scene and, optionally, comma-separated extension scenes), keeps the current level, and
// loads scenes through Application.LoadLevel. The profile is kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevelConfiguration
    {
        public class Level
        {
            public string name, arguments, sceneName;
            public string[] extension;
            public MadLevel.Type type;
            public int groupId, order;
        }

        public class Group
        {
            public int id;
            public string name;
        }

        public readonly List<Level> levels = new List<Level>();
        public readonly List<Group> groups = new List<Group>();

        public Level FindLevelByName(string name) => levels.FirstOrDefault(l => l.name == name);

        public Group FindGroupByName(string name) => groups.FirstOrDefault(g => g.name == name);

        public static MadLevelConfiguration Load(string path)
        {
            var config = new MadLevelConfiguration();
            foreach (string line in File.ReadLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                string[] f = line.Split('\t');
                Group group = config.FindGroupByName(f[2]);
                if (group == null) config.groups.Add(group = new Group { id = config.groups.Count, name = f[2] });
                config.levels.Add(new Level {
                    name = f[0], type = Enum.Parse<MadLevel.Type>(f[1]), groupId = group.id, arguments = f[3], sceneName = f[4],
                    extension = f.Length > 5 ? f[5].Split(',', StringSplitOptions.RemoveEmptyEntries) : new string[0],
                    order = config.levels.Count });
            }
            return config;
        }
    }

    public static class MadLevel
    {
        public enum Type { Level, Other }

        public static MadLevelConfiguration activeConfiguration =
            MadLevelConfiguration.Load(Path.Combine(AppContext.BaseDirectory, "levels.txt"));
        public static string arguments = "", currentLevelName, currentGroupName;
        static MadLevelConfiguration.Level current;
        /// <summary>Index of the loaded extension scene; -1 while in the level's own scene.</summary>
        static int extensionScene = -1;

        public static bool hasExtension => current != null && current.extension.Length > 0;

        public static bool CanContinue() => hasExtension && extensionScene + 1 < current.extension.Length;

        public static void Continue() => Application.LoadLevel(current.extension[++extensionScene]);

        static IEnumerable<MadLevelConfiguration.Level> NextInGroup(Type type) =>
            activeConfiguration.levels.Where(l => l.groupId == current.groupId && l.type == type && l.order > current.order).OrderBy(l => l.order);

        public static bool HasNextInGroup(Type type) => current != null && NextInGroup(type).Any();

        public static void LoadNextInGroup(Type type) => LoadLevelByName(NextInGroup(type).First().name);

        public static void LoadLevelByName(string name)
        {
            current = activeConfiguration.FindLevelByName(name) ?? throw new ArgumentException("no level named " + name);
            extensionScene = -1;
            currentLevelName = current.name;
            currentGroupName = activeConfiguration.groups[current.groupId].name;
            arguments = current.arguments;
            Application.LoadLevel(current.sceneName);
        }
    }

    public static class MadLevelProfile
    {
        static readonly HashSet<string> completed = new HashSet<string>();

        public static void SetCompleted(string levelName, bool value)
        {
            if (value) completed.Add(levelName); else completed.Remove(levelName);
        }

        public static bool IsCompleted(string levelName) => completed.Contains(levelName);
    }
}
