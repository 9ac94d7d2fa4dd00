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

        public Game(string saveFolder = null, Action<Game> beforeStart = null)
        {
            SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
            beforeStart?.Invoke(this);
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

        /// <summary>Types the commands, one a line, and returns what the player printed.</summary>
        public string Do(params string[] commands)
        {
            output.GetStringBuilder().Clear();
            foreach (var command in commands) execute.Invoke(session, new object[] { command });
            return output.ToString();
        }

        /// <summary>The states on the stack, bottom to top, as the screen shows them.</summary>
        public string States()
        {
            foreach (var line in Do("screen").Split('\n'))
                if (line.StartsWith("states: ")) return line.Substring(8).Trim();
            return "";
        }

        public void Dispose() => context.Unload();
    }
}
