// Test helper: a fresh engine with the example's scenes, a save folder of the test's own, and input.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using example;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    public abstract class Game : IDisposable
    {
        readonly string saveDir = Path.Combine(Path.GetTempPath(), "platformer-test-" + Guid.NewGuid());

        protected Game()
        {
            Engine.Reset();
            Scenes.Register();
            Application.persistentDataPath = saveDir;
            data.SaveLoad.savedGame = null;
            ui.PopupMenu.GameIsPaused = false;
            player.Controls.playable = true;
        }

        public void Dispose()
        {
            if (Directory.Exists(saveDir)) Directory.Delete(saveDir, true);
        }

        /// <summary>Loads the scene and runs its first frame, where Start places everything.</summary>
        protected static void Load(int scene)
        {
            Engine.LoadScene(scene);
            Engine.Step();
        }

        /// <summary>Holds the inputs (as the example names them) for a number of frames, then lets go.</summary>
        protected static void Play(int frames, params string[] inputs)
        {
            Program.Hold(inputs);
            Engine.Step(frames);
            Program.Hold();
        }

        protected static GameObject Obj(string name) => Engine.Objects.First(g => g.name == name);

        protected static T Get<T>(string name) => Obj(name).GetComponent<T>();

        protected static player.Player Player => Get<player.Player>("Player");

        protected static int Health(string name) => Get<healthsystem.HealthSystem>(name).getHealth();

        protected static string SpriteOf(string name) => Get<SpriteRenderer>(name).sprite?.name;

        /// <summary>Puts the player at x on the street and lets it land.</summary>
        protected static void Teleport(float x, float y = 0.6f)
        {
            Player.setPos(new Vector3(x, y));
            Play(3);
        }

        /// <summary>The object's turn about z, in degrees.</summary>
        protected static double Angle(string name)
        {
            Quaternion r = Obj(name).transform.rotation;
            return 2 * Math.Atan2(r.z, r.w) * 180 / Math.PI;
        }

        protected static object Field(object target, string name) => Scenes.Get(target, name);
    }
}
