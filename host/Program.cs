// The start: it says what each scene holds (Scenes.cs), loads the first, runs the frame loop at a fixed step of game
// time (or the scene named as its argument), and turns standard input into the player's touches, keys and button presses, one line an action:
//   Type.Method [arg ...]   calls that public method of the scene's object of that type, as a button's onClick does
//                           (not the store's answers, StoreAnswers: only the store's success reaches them)
//   Type.member [= value]   logs (or first sets) that field, as the inspector shows (and edits) it
//   type Type.field TEXT     types TEXT (the rest of the line) into the input field held in that field, as the keyboard does
//   touch x y | drag x y | release   a finger on the screen (pointer handlers such as the joystick, and Input)
//   key Name                 presses a key for one frame
//   pause | resume           sends the game to the background and back
//   wait S                   runs S seconds of game time; in the background, lets S seconds of real time pass, no frame
// At the end of input it quits.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;

static class Program
{
    static void Main(string[] args)
    {
        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : Engine.BuildScenes[0]);
        string line;
        while (!EngineLoop.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            var p = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith("#")) continue;
            Console.Out.WriteLine("> " + line.Trim());
            Act(p, line.Trim());
        }
        Console.Out.WriteLine("> end of input");
    }

    // What the store's success and restore hand a product on to (UnityIAPController's ProcessPurchase, RestorePurchases): not buttons.
    static readonly string[] StoreAnswers = { "UIShopCoin.BuyIAPProduct", "UIShopCoin.AutoRestore", "PanelButton.RemoveBtnNoAds" };

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static bool paused; // in the background: no frame runs, the clock goes on

    static void Act(string[] p, string line)
    {
        switch (p[0])
        {
            case "wait":
                if (paused) { System.Threading.Thread.Sleep(TimeSpan.FromSeconds(F(p[1]))); return; }
                for (float t = 0; t < F(p[1]) - 1e-4f && !EngineLoop.QuitRequested; t += Time.Step) Engine.Frame();
                return;
            case "type":
                var field = p[1].Split('.');
                Engine.TypeText(field[0], field[1], line.Substring(line.IndexOf(p[1]) + p[1].Length).TrimStart());
                break;
            case "touch":
            case "drag":
            case "release":
                var phase = p[0] == "touch" ? TouchPhase.Began : p[0] == "drag" ? TouchPhase.Moved : TouchPhase.Ended;
                var at = p.Length > 2 ? new Vector2(F(p[1]), F(p[2])) : (Vector2)Input.mousePosition;
                Input.Touch(at, phase);
                EventSystem.Pointer(at, phase);
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(p[1]));
                break;
            case "pause":
            case "resume":
                Engine.ApplicationPause(paused = p[0] == "pause");
                break;
            default:
                var dot = p[0].LastIndexOf('.');
                if (dot < 0) { Console.Out.WriteLine("? " + p[0]); return; }
                if (Array.IndexOf(StoreAnswers, p[0]) >= 0) { Debug.LogWarning(p[0] + " is the store's answer, not a button"); return; }
                Engine.Press(p[0].Substring(0, dot), p[0].Substring(dot + 1), p[1..]);
                break;
        }
        Engine.Frame();
    }
}
