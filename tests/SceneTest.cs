using System;
using System.Linq;
using System.Reflection;
using drataVio.core;
using drataVio.models;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using prefabs;
using RSG;
using scene;
using start;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test gets a fresh engine and game state, its own server stand-in on loopback and the
    /// scene the start program builds, loaded.
    /// </summary>
    public abstract class SceneTest : IDisposable
    {
        protected readonly GameServer server;
        protected readonly SceneBuilder scene;

        protected SceneTest(bool load = true)
        {
            Host.Reset();
            ResetGame();
            string prefix = GameServer.FreePrefix();
            server = new GameServer(prefix);
            server.Start();
            scene = SceneBuilder.Build(prefix);
            if (load)
                RunUntil(() => !scene.app.loadingScreen.gameObject.activeSelf);
        }

        /// <summary>
        /// The server's world, for a test that needs other data than world.json's.
        /// </summary>
        protected JObject World
        {
            get { return (JObject)typeof(GameServer).GetField("_world", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(server); }
        }

        public void Dispose()
        {
            server.Stop();
        }

        /// <summary>
        /// Runs frames until done, so that server answers come in; fails after ten seconds.
        /// </summary>
        protected static void RunUntil(Func<bool> done)
        {
            Program.RunUntil(done, 10);
            Assert.True(done(), "timed out");
        }

        protected static T Find<T>(string name) where T : Component
        {
            return Program.Find(name).GetComponent<T>();
        }

        /// <summary>
        /// The game's statics live as long as the process, as in the engine; between tests they are
        /// set back, keeping the handlers of objects that outlive a scene (the settings).
        /// </summary>
        private static void ResetGame()
        {
            const BindingFlags all = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;
            foreach (FieldInfo f in typeof(Models).GetFields(all).Where(f => !f.IsInitOnly))
                f.SetValue(null, null);
            ((System.Collections.IDictionary)typeof(Models).GetField("_listeners", all).GetValue(null)).Clear();
            foreach (Type t in new[] { typeof(User), typeof(Town), typeof(Map), typeof(Group) })
            {
                Type source = typeof(ChangeEventSource<>).MakeGenericType(t);
                source.GetField("_raised", all).SetValue(null, false);
                FieldInfo changed = source.GetField("_changed", all);
                Delegate handlers = (Delegate)changed.GetValue(null);
                Delegate kept = handlers == null ? null : Delegate.Combine(handlers.GetInvocationList().Where(d => !(d.Target is UnityEngine.Object)).ToArray());
                changed.SetValue(null, kept);
            }
            ((System.Collections.Generic.Queue<string>)typeof(Feedback).GetField("_messages", all).GetValue(null)).Clear();
            typeof(Promise).GetField("_settled", all).SetValue(GameController.startPromise, false);
            typeof(Promise).GetField("_handlers", all).SetValue(GameController.startPromise, new System.Collections.Generic.List<Action>());
        }
    }
}
