using System;
using System.IO;
using System.Reflection;
using Example;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from a clean engine and an empty settings folder, registers the host's scenes
    /// and plays through the host's typed commands and the game's own classes.
    /// </summary>
    public abstract class Play : IDisposable
    {
        readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected Play()
        {
            Directory.CreateDirectory(prefs);
            Environment.SetEnvironmentVariable("STANDIN_PREFS_DIR", prefs);
            Engine.Reset();
            ForgetSingletons();
            UnityEngine.Random.InitState(1);
            Scenes.Register();
        }

        /// <summary>The game's singletons keep their instance in statics; a clean engine forgets them too (one
        /// destroyed by the last reset would otherwise stay null, as after shutdown).</summary>
        static void ForgetSingletons()
        {
            foreach (Type t in typeof(GameLogic).Assembly.GetTypes())
                if (t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(Singleton<>))
                    foreach (var f in t.BaseType.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }

        public void Dispose()
        {
            Engine.Reset();
            Directory.Delete(prefs, true);
        }

        protected static GameLogic Logic { get { return Singleton<GameLogic>.Instance; } }

        /// <summary>Loads a scene as the program does and lets it settle.</summary>
        protected static void Load(string scene, float seconds = 2f)
        {
            Engine.LoadScene(scene);
            Engine.Run(seconds);
        }

        /// <summary>A typed command, as the player gives it to the host.</summary>
        protected static string Do(string command)
        {
            return Program.Execute(command);
        }

        protected static GameObject Find(string name)
        {
            return GameObject.Find(name);
        }

        /// <summary>Runs frames until the condition holds or the game time is up.</summary>
        protected static bool RunUntil(Func<bool> condition, float seconds)
        {
            for (float t = 0; t < seconds; t += 0.1f)
            {
                if (condition())
                    return true;
                Engine.Run(0.1f);
            }
            return condition();
        }
    }
}
