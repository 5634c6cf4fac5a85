// The start: does the host's part for the game's scripts. Loads a scene, holds the input given on
// the command line for its number of frames, and prints what changed.
// Usage: Example <scene> [input[+input...]:frames ...]
//   inputs: right left up down jump melee fire pause clear wait
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using data;

namespace example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 0 || !int.TryParse(args[0], out int scene))
            {
                Console.Error.WriteLine("usage: Example <scene 0-3> [input[+input...]:frames ...]");
                return 2;
            }
            Scenes.Register();
            Engine.LoadScene(scene);
            string last = null;
            foreach (string token in args.Skip(1).DefaultIfEmpty("wait:1"))
            {
                string[] parts = token.Split(':');
                Hold(parts[0].Split('+'));
                for (int i = int.Parse(parts.Length > 1 ? parts[1] : "1"); i > 0 && !Application.hasQuit; i--)
                {
                    Engine.Step();
                    string now = State();
                    if (now != last) Console.WriteLine("frame " + Engine.frame + ": " + now);
                    last = now;
                }
            }
            if (Application.hasQuit) Console.WriteLine("the game quit");
            string save = Path.Combine(Application.persistentDataPath, "savedGames.gd");
            Console.WriteLine("save file: " + (File.Exists(save) ? File.ReadAllText(save) : "none"));
            return 0;
        }

        /// <summary>Holds the named inputs from the next frame on.</summary>
        public static void Hold(params string[] inputs)
        {
            var buttons = new Dictionary<string, string> { ["jump"] = "Jump", ["melee"] = "Melee", ["fire"] = "Fire", ["pause"] = "Pause", ["clear"] = "Clear", ["down"] = "Crouch" };
            Input.Hold(inputs.Where(buttons.ContainsKey).Select(i => buttons[i]),
                inputs.Contains("down") ? new[] { KeyCode.LeftControl } : null,
                (inputs.Contains("right") ? 1 : 0) - (inputs.Contains("left") ? 1 : 0),
                (inputs.Contains("up") ? 1 : 0) - (inputs.Contains("down") ? 1 : 0));
        }

        /// <summary>One line of what the scripts show: scene, player, enemies, boss, save, menu and dialog.</summary>
        static string State()
        {
            var parts = new List<string> { "scene " + SceneManager.GetActiveScene().buildIndex };
            var active = Scenes.Active();
            var player = GameObject.Find("Player")?.GetComponent<player.Player>();
            if (player != null)
            {
                parts.Add($"player ({player.getXpos():F1}, {player.getYpos():F1}){(player.m_Grounded ? " grounded" : "")}");
                parts.Add("health " + player.GetComponent<healthsystem.HSPlayer>().getHealth());
                parts.Add("enemies " + active.Count(g => g.CompareTag("Enemy")));
            }
            parts.Add("clones " + active.Count(g => g.name.EndsWith("(Clone)")));
            var boss = GameObject.FindGameObjectWithTag("Boss")?.GetComponent<healthsystem.HSBoss>();
            if (boss != null) parts.Add("boss " + boss.getHealth());
            if (SaveLoad.savedGame != null) parts.Add("checkpoint " + SaveLoad.savedGame.getCheckpoint());
            var menu = active.Select(g => g.GetComponent<ui.AbstractMenu>()).FirstOrDefault(m => m != null);
            if (menu != null) parts.Add("menu " + menu.name + " at " + Scenes.Get(menu, "selected"));
            var text = GameObject.Find("Dialog Text")?.GetComponent<TMPro.TextMeshProUGUI>();
            var dialog = active.Select(g => g.GetComponent<cutscenes.Dialog>()).FirstOrDefault(d => d != null);
            if (text != null && dialog != null && !dialog.isTyping) parts.Add($"dialog {GameObject.Find("Name").GetComponent<TMPro.TextMeshProUGUI>().text}: \"{text.text}\"");
            if (ui.PopupMenu.GameIsPaused) parts.Add("paused");
            return string.Join(" | ", parts);
        }
    }
}
