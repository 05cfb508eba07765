// The host example: plays Unity's part. It starts the server stand-in on loopback, builds the scene,
// runs frames and takes commands from standard input.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace start
{
    public static class Program
    {
        /// <summary>
        /// Game time passed to Host.Step per loop; RunUntil also sleeps 10 ms of real time between
        /// steps.
        /// </summary>
        private const float FRAME = 0.1f;

        public static void Main()
        {
            // The server listens on a free prefix, and the scene uses that same prefix as
            // App.serverUrl, so every action reaches this server.
            var prefix = GameServerStandIn.GameServer.FreePrefix();
            var server = new GameServerStandIn.GameServer(prefix);
            server.Start();
            var scene = SceneBuilder.Build(prefix);
            // Steps until the loading screen has gone inactive, giving up after 10 seconds of wall
            // time.
            RunUntil(() => !scene.app.loadingScreen.gameObject.activeSelf, 10);
            Console.WriteLine(Host.Render());

            string line;
            while (!Application.quitRequested && (line = Console.ReadLine()) != null)
            {
                // Splits into at most three words, so the last one keeps its spaces. For example,
                // "call button OnClick a b" gives "call", "button" and "OnClick a b".
                var words = line.Trim().Split(' ', 3);
                // Unknown commands fall through with no default case and are ignored.
                switch (words[0])
                {
                    case "call":
                        Call(Find(words[1]), words.Length > 2 ? words[2] : null);
                        // Steps for half a second so a server answer can arrive and its callback
                        // run before the next command is read.
                        RunUntil(() => false, 0.5f);
                        break;
                    case "show":
                        prefabs.Window.Show(words[1]);
                        RunUntil(() => false, 0.5f);
                        break;
                    case "profile":
                        // A UserProfile with only userID set is enough: DisplayProfile compares
                        // that ID with Models.user and fetches the full profile for anyone else.
                        drataVio.models.profiles.UserHelpers.DisplayProfile(new drataVio.models.profiles.UserProfile { userID = int.Parse(words[1]) });
                        RunUntil(() => false, 0.5f);
                        break;
                    case "setting":
                        drataVio.models.types.Settings.instance[words[1]].ToggleValue();
                        RunUntil(() => false, 0.5f);
                        break;
                    case "type":
                        // Only sets the text; no frames run, so any effects appear after a later
                        // command steps.
                        Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : string.Empty;
                        break;
                    case "wait":
                        // Invariant culture, so "0.5" parses the same under any system locale.
                        RunUntil(() => false, float.Parse(words[1], CultureInfo.InvariantCulture));
                        break;
                    case "screen":
                        Console.WriteLine(Host.Render());
                        break;
                }
            }
            // Reached when input ends or the application has asked to quit.
            server.Stop();
        }

        /// <summary>
        /// Runs frames at real speed, so that server answers come in between them.
        /// </summary>
        public static void RunUntil(Func<bool> done, float seconds)
        {
            var watch = Stopwatch.StartNew();
            // Stops at the first of three events: done returns true, the time budget runs out, or
            // the application asks to quit.
            while (!done() && watch.Elapsed.TotalSeconds < seconds && !Application.quitRequested)
            {
                Host.Step(FRAME);
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// The active object of that name, else any.
        /// </summary>
        public static GameObject Find(string name)
        {
            // FindObjectsOfTypeAll also returns inactive objects, which GameObject.Find would
            // skip; with no match, First throws.
            var all = Resources.FindObjectsOfTypeAll<Transform>().Select(t => t.gameObject).Where(g => g.name == name);
            // OrderBy is stable, so among several active matches the enumeration order decides
            // which one is taken.
            return all.OrderBy(g => g.activeInHierarchy ? 0 : 1).First();
        }

        /// <summary>
        /// What a button's onClick does: a method of one of the object's components, with an
        /// optional text argument.
        /// </summary>
        public static void Call(GameObject target, string methodAndArgument)
        {
            // methodAndArgument must not be null: its first word names the method, and the rest,
            // if any, is one string argument.
            var words = methodAndArgument.Split(' ', 2);
            foreach (var component in target.GetComponents<MonoBehaviour>())
            {
                // Takes the first component that has a public instance method with that name;
                // overloaded names make GetMethod throw AmbiguousMatchException.
                var method = component.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance);
                if (method != null)
                {
                    // The argument is always a string, so the method must take either one string
                    // parameter or none.
                    method.Invoke(component, words.Length > 1 ? new object[] { words[1] } : null);
                    return;
                }
            }
            // Reached only when none of the components has the method.
            Console.WriteLine("no method " + words[0] + " on " + target.name);
        }
    }
}
