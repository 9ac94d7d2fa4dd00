using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

namespace Tests
{
    /// <summary>
    /// One run of the game through the player's Session, in a load context of its own so that every
    /// run starts with fresh statics, as a new start of the program does.
    /// </summary>
    public sealed class Game : IDisposable
    {
        static readonly string[] own = { "Player", "Assembly-CSharp", "UnityEngine", "Plugins" };

        sealed class Context : AssemblyLoadContext
        {
            public Context() : base(isCollectible: true) { }

            protected override Assembly Load(AssemblyName name) =>
                Array.IndexOf(own, name.Name) >= 0 ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll")) : null;
        }

        readonly Context context = new Context();
        readonly object session;
        readonly MethodInfo execute;
        readonly StringWriter output = new StringWriter();

        public readonly string SaveFolder;

        /// <param name="start">false: only the engine is set up with the save folder, the game is not started.</param>
        /// <param name="beforeStart">runs before the game starts, for example to set the phone's platform.</param>
        public Game(string saveFolder = null, bool start = true, Action<Game> beforeStart = null)
        {
            SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            beforeStart?.Invoke(this);
            if (!start)
            {
                Directory.CreateDirectory(SaveFolder);
                Type("UnityEngine.Application").GetProperty("persistentDataPath").SetValue(null, SaveFolder);
                return;
            }
            var type = Type("Player.Session");
            session = Activator.CreateInstance(type, SaveFolder, output);
            execute = type.GetMethod("Execute");
        }

        /// <summary>A type of this run's game, engine or plugins.</summary>
        public Type Type(string name)
        {
            foreach (var assembly in own)
            {
                var type = context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(name);
                if (type != null) return type;
            }
            throw new ArgumentException("no type " + name);
        }

        /// <summary>Calls a static method of this run (for example GameData.GetInstance).</summary>
        public dynamic Static(string type, string method, params object[] args) =>
            Type(type).GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

        public dynamic Data => Static("GameData", "GetInstance");

        /// <summary>A field of a game object, private ones too.</summary>
        public static dynamic Field(object target, string name)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null) return field.GetValue(target);
            }
            throw new ArgumentException("no field " + name);
        }

        /// <summary>Sets a field of a game object, private ones too.</summary>
        public static void SetField(object target, string name, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var field = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field != null) { field.SetValue(target, value); return; }
            }
            throw new ArgumentException("no field " + name);
        }

        /// <summary>The saved progress (GameData's GameInfo).</summary>
        public object SaveData => Field(Data, "data");

        /// <summary>A save folder whose progress was set up by a run that ended with a save.</summary>
        public static string Saved(Action<Game> prepare)
        {
            using var game = new Game();
            prepare(game);
            game.Data.Save();
            return game.SaveFolder;
        }

        /// <summary>
        /// A save folder after one finished game, a challenge played and today's daily reward taken,
        /// so the next start shows the whole menu and nothing over it.
        /// </summary>
        public static string AfterFirstGame(Action<Game> prepare = null) => Saved(game =>
        {
            game.Data.OnEndGame(10);
            game.Data.OnPlayChallenge();
            game.Data.OnGetDailyReward();
            prepare?.Invoke(game);
        });

        /// <summary>Starts a run from the main menu: a tap, and the menu's hide animation.</summary>
        public void StartRun() => Do("tap 0 0", "wait 1");

        /// <summary>
        /// Drops shapes far to the right and to the left until one misses the tower and the run
        /// leaves the play state (a wide shape can still rest on the pedestal's edge).
        /// </summary>
        public void Miss()
        {
            for (int i = 0; i < 8 && States() == "PlayState"; i++) Drop(i % 2 == 0 ? 480 : -480, 7);
        }

        /// <summary>Takes the shape in hand at x 0, releases it at x and waits for it to settle.</summary>
        public string Drop(float x = 0, float wait = 2.5f) =>
            Do("press 0 0", "move " + x / 2 + " 0", "move " + x + " 0", "release " + x + " 0", "wait " + wait);

        /// <summary>Types the commands, one a line, and returns what the player printed since the last call.</summary>
        public string Do(params string[] commands)
        {
            foreach (var command in commands) execute.Invoke(session, new object[] { command });
            var printed = output.ToString();
            output.GetStringBuilder().Clear();
            return printed;
        }

        /// <summary>The states on the stack, bottom to top, as the screen shows them.</summary>
        public string States()
        {
            foreach (var line in Do("screen").Split('\n'))
                if (line.StartsWith("states: ")) return line.Substring(8).Trim();
            return "";
        }

        /// <summary>The errors and exceptions the engine logged in this run.</summary>
        public System.Collections.Generic.List<string> Errors =>
            (System.Collections.Generic.List<string>)Type("UnityEngine.Debug").GetField("errors").GetValue(null);

        /// <summary>A scene object by name, or null.</summary>
        public dynamic Find(string name) => Type("UnityEngine.GameObject").GetMethod("Find").Invoke(null, new object[] { name });

        public void Dispose() => context.Unload();
    }
}
