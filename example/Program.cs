// The example: plays the host for the menus and the first level. It registers the scenes, loads
// "MainMenu" and runs frames, reading one command a line until input ends: a MainMenu button
// handler's name, "slider N", "wait S", or in a level Rima's on-screen buttons "left", "right",
// "stop" and "jump". After each it prints what changed that a player would see, and after a
// button where Rima is and whether she stands on the ground.
// Start it with "signed-in" as its argument to let the Play Games sign-in succeed.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    static Dictionary<string, string> shown = new Dictionary<string, string>();

    public static void Main(string[] args)
    {
        Social.SetSignIn(args.Contains("signed-in"));
        Scenes.Register();
        Host.LoadScene("MainMenu");
        Host.Step();
        Report();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "wait" && words.Length > 1) Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
            else if (words[0] == "slider" && words.Length > 1) { Slider(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); Host.Step(); }
            else if (RimaButton(words[0])) shown.Remove("rima");
            else if (!Press(words[0])) { Console.WriteLine("unknown command: " + words[0]); continue; }
            Report();
            if (Host.Quit) break;
        }
    }

    // Calls a MainMenu button handler as the UI button would, then runs one frame.
    static bool Press(string handler)
    {
        MainMenu menu = Find<MainMenu>();
        MethodInfo m = typeof(MainMenu).GetMethod(handler, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
        if (menu == null || m == null || m.ReturnType != typeof(void)) return false;
        m.Invoke(menu, null);
        Host.Step();
        return true;
    }

    // Presses one of Rima's on-screen buttons in a level, as the UI button would (left, right and
    // stop call RimaMovement.StartMoving with -1, 1 and 0, jump calls Jump), then runs one frame.
    public static bool RimaButton(string button)
    {
        RimaMovement rima = Find<RimaMovement>();
        if (rima == null) return false;
        if (button == "left") rima.StartMoving(-1);
        else if (button == "right") rima.StartMoving(1);
        else if (button == "stop") rima.StartMoving(0);
        else if (button == "jump") rima.Jump();
        else return false;
        Host.Step();
        return true;
    }

    // Moves the brightness slider; its OnValueChanged, as the scene wires it, calls MainMenuBrightness.Initiate.
    public static void Slider(float value)
    {
        UnityEngine.UI.Slider slider = Find<UnityEngine.UI.Slider>();
        slider.value = value;
        slider.GetComponent<MainMenuBrightness>().Initiate();
    }

    // Two decimals, without a sign on a value that rounds to zero.
    static string Number(float v) { return ((float)Math.Round(v, 2) + 0f).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture); }

    static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    static void Report()
    {
        Dictionary<string, string> now = new Dictionary<string, string>();
        now["scene"] = SceneManager.GetActiveScene().name;
        MainMenu menu = Find<MainMenu>();
        if (menu != null)
        {
            string[] ticks = { "TickHigh", "TickMedium", "TickLow", "TickON", "TickOFF", "TickEasy", "TickNormal", "TickHard", "TickHDRON", "TickHDROFF" };
            now["ticks shown"] = string.Join(" ", ticks.Where(t => GameObject.Find(t) != null).Select(t => t.Substring(4)));
            Animation cam = menu.TCam.GetComponent<Animation>();
            now["camera clip"] = cam.Current ?? "(none)";
            now["button canvas"] = menu.ButtonCanvas.GetComponent<Animator>().CurrentState ?? "(none)";
            now["brightness"] = menu.slider.value + " (material " + menu.slider.GetComponent<MainMenuBrightness>().One.GetFloat("_Brightness").ToString("0.00") + ")";
            if (GameObject.Find("UninstallText") != null) now["message"] = "the level is not installed";
        }
        RimaMovement rima = Find<RimaMovement>();
        if (rima != null)
            now["rima"] = "at (" + Number(rima.transform.position.x) + ", " + Number(rima.transform.position.y) + "), "
                + (rima.Grounded ? "on the ground" : "not on the ground");
        GameControl c = GameControl.control;
        if (c != null)
            now["saved"] = "difficulty " + c.Difficulty + ", resolution " + c.ResSelected + ", motion blur " + c.MotionBlurSelected
                + ", HDR " + c.HDRSelected + ", brightness " + c.SliderValue + ", level '" + c.LevelName + "', health " + c.RimaHealthValue;
        now["loading"] = Host.Loading() ?? "(nothing)";
        now["signed in"] = Social.localUser.authenticated ? "yes" : "no";
        now["audio volume"] = AudioListener.volume.ToString("0.00");
        if (GUI.Labels.Count > 0) now["label"] = GUI.Labels[GUI.Labels.Count - 1].text;
        if (Host.Quit) now["application"] = "quit";
        foreach (KeyValuePair<string, string> pair in now)
        {
            string old;
            if (shown.TryGetValue(pair.Key, out old) && old == pair.Value) continue;
            Console.WriteLine("  " + pair.Key + ": " + pair.Value);
        }
        shown = now;
    }
}
