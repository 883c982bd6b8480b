// The console example: plays the Unity engine's part for the game's scripts. It starts the local
// clock server, loads the loading scene, runs frames at a fixed step, turns typed commands into taps
// and prints what a player would see after each command.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    public const float frameTime = 1f / 30;
    static readonly string[] screens = { "loading", "mainMenu", "credits", "game", "gameOver", "thankYouBar" };

    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "ghost-game");
        using (ClockServer clock = new ClockServer(8765))
        {
            CountDownTime_GetLife.onlineTimeUrl = clock.url;
            Scenes.Register();
            Engine.LoadScene("loading");
            Wait(frameTime);
            Console.Write(View());
            Wait(1);
            Console.Write(View());
            string line;
            while (!Engine.quit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("$ " + line);
                Console.Write(Run(line) ? View() : "unknown command or object\n");
            }
        }
    }

    // One command: "<object> <method> [argument]", "wait <seconds>", "key escape", "pause" or "resume".
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "wait") Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words.Length == 2 && words[0] == "key" && words[1] == "escape") Escape();
        else if (words.Length == 1 && (words[0] == "pause" || words[0] == "resume")) Pause(words[0] == "pause");
        else return words.Length >= 2 && Tap(words[0], words[1], words.Length > 2 ? words[2] : null);
        return true;
    }

    public static void Wait(float seconds)
    {
        for (int frame = 0; frame < Math.Max(1, (int)Math.Round(seconds / frameTime)); frame++) Engine.Step(frameTime);
    }

    // A press and release on the object, then the message that its button sends, then a few frames.
    public static bool Tap(string objectName, string method, string argument = null)
    {
        GameObject target = GameObject.Find(objectName);
        if (target == null) return false;
        target.SendMessage("OnPress", true);
        target.SendMessage("OnPress", false);
        target.SendMessage(method, argument);
        Wait(0.1f);
        return true;
    }

    public static void Escape()
    {
        Engine.Press(KeyCode.Escape);
        Wait(frameTime);
    }

    public static void Pause(bool paused)
    {
        foreach (GameObject go in Engine.Live().Select(b => b.gameObject).Distinct().ToList()) go.SendMessage("OnApplicationPause", paused);
    }

    // Active screens, the text of every shown label, open bars, the hearts, sounds playing and what
    // the stand-ins logged since the last view.
    public static string View()
    {
        StringBuilder view = new StringBuilder("screens: " + string.Join(", ", screens.Where(s => GameObject.Find(s) != null)) + "\n");
        foreach (UILabel label in Engine.Live().OfType<UILabel>().Where(l => l.text != "" && !OffScreen(l.transform)))
            view.Append("  " + label.gameObject.name + ": " + label.text.Replace("\n", " / ") + "\n");
        foreach (string bar in new[] { "exitBar", "addLifeBar" }.Where(b => GameObject.Find(b) != null && GameObject.Find(b).transform.position.y < 3000))
            view.Append("bar " + bar + " at " + GameObject.Find(bar).transform.position + "\n");
        if (GameObject.Find("game") != null)
        {
            UISprite ghost = GameObject.Find("ghost").GetComponent<UISprite>();
            view.Append("question " + GameObject.Find("question").GetComponent<UISprite>().spriteName + ", ghost " + ghost.spriteName
                + " at " + ghost.transform.localPosition + ", time " + GameObject.Find("timer").GetComponent<UISlider>().value.ToString("0.00") + "\n");
            view.Append("hearts: " + string.Join(" ", Scenes.hearts.Select(h => h.GetComponent<UI2DSprite>()).Select(h => h.enabled ? h.sprite2D.name : "-")) + "\n");
            view.Append("camera at " + GameObject.Find("camera").transform.position + "\n");
        }
        string[] playing = Engine.Live().OfType<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name).ToArray();
        if (playing.Length > 0) view.Append("sounds: " + string.Join(", ", playing) + "\n");
        foreach (string entry in Engine.log) view.Append("> " + entry.Replace("\n", " / ") + "\n");
        Engine.log.Clear();
        return view.ToString();
    }

    // Bars are hidden by moving them up to y 3000.
    static bool OffScreen(Transform t) { return t != null && (t.position.y >= 3000 || OffScreen(t.parent)); }
}
