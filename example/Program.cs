// The host: plays the engine's part. It loads the scene, then runs frames from the commands on
// standard input and prints what the screen would show.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using Unity.Entities;
using UnityEngine;

// Builds one instance of each component system found in the assembly that holds UISystem. The
// first Frame call below runs them once before any command is read.
World world = new World(typeof(UISystem).Assembly);
Scene.Load();
Scene.Frame(world);
// Counts the frames run so far, starting at 1 for the frame above. Status turns this count into
// elapsed time at 0.02 s a frame.
int frames = 1;
string line;
while ((line = Console.ReadLine()) != null)
{
    // A blank line gives no words, so FirstOrDefault returns null and the null case skips the
    // line.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // With the invariant culture, "0.5" parses the same in any locale. A command that lacks the
    // word it needs throws.
    float Number(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
    switch (words.FirstOrDefault())
    {
        case "play":
            Scene.Click(Scene.ui.PlayBtn);
            break;
        case "pause":
            Scene.Click(Scene.ui.PauseBtn);
            break;
        case "hit":
            Scene.Click(Scene.ui.HitBtn);
            break;
        case "telegram":
            Scene.Click(Scene.ui.TelegramBtn);
            break;
        case "hover":
            // Any word other than "on" turns hover off.
            Scene.ui.SetOnHitOver(words[1] == "on");
            break;
        case "move":
            Input.horizontal = Number(1);
            break;
        case "aim":
            Input.mousePosition = new Vector3(Number(1), Number(2), 0);
            break;
        case "click":
            // World.Update clears this flag at the end of every frame, so one click counts only in
            // the next frame run.
            Input.mouseButtonDown = true;
            break;
        case "wait":
            // Frames at the pace of real time, since the game's timers are real-time waits.
            Stopwatch clock = Stopwatch.StartNew();
            for (int i = 1, n = (int)Number(1); i <= n; i++, frames++)
            {
                Scene.Frame(world);
                // Frame i is held until i × 20 ms after the start. If three frames took 45 ms, the
                // third sleeps 15 ms. A late frame sleeps 0, and the frames after it sleep less
                // until they are back on that schedule.
                Thread.Sleep(Math.Max(0, i * 20 - (int)clock.ElapsedMilliseconds));
            }
            Console.WriteLine(Status());
            break;
        case null:
            break;
        default:
            Console.WriteLine("unknown command: " + line);
            break;
    }
}

string Status()
{
    Transform player = Scene.player.transform;
    PlayerAnimatorData animData = Scene.player.GetComponent<PlayerAnimatorData>();
    string enemies = string.Join(" ", Scene.enemies.Select(e => e.healthData.Die ? "dead" : e.healthData.health.ToString(CultureInfo.InvariantCulture)));
    return string.Format(CultureInfo.InvariantCulture,
        "t={0:0.00}s {1} | {2} | hit {3} | player x={4:0.00} facing {5} aim={6:0.0} health={7} | enemies {8}",
        frames * 0.02f, Time.timeScale == 0 ? "paused" : "running", Scene.ui.ScoreTxt.text,
        Scene.ui.HitBtn.interactable ? "on" : "off", player.position.x, player.right.x < 0 ? "left" : "right",
        animData.anim.GetFloat(animData.AimParam), Scene.player.GetComponent<PlayerHealthData>().health, enemies);
}
