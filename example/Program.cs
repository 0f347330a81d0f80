// The example: does the Unity player's part and no more. It creates scene 0's start object, runs frames
// in real time (60 a second, also while it waits for input), and takes the user's input as typed commands:
//   show                   the screen: active objects under the UI root with texts, buttons, sliders, sprites
//   click NAME|PATH        a click on the button (or other click handler) of that object
//   drag NAME DX DY        a finger drag on that object: begin, move by DX,DY, a frame, end
//   slide NAME VALUE       sets that slider's value
//   key KEYCODE down|up    presses or releases a key (W, S, Space ...)
//   mic LEVEL              the microphone's loudness, 0 to 1
//   open PANEL             opens a panel by its name, as UIManager.CreatePanel(name) does (ShopPanel ...)
//   wait SECONDS           lets that much time pass
//   quit                   ends the program (so does the end of the input)
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double nextFrame;

    static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        BlockingCollection<string> input = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) input.Add(line);
            input.CompleteAdding();
        }) { IsBackground = true }.Start();

        PartnerServer.Start();
        new GameObject("GameLaunch").AddComponent<GameLaunch>();
        while (true)
        {
            string line;
            if (input.TryTake(out line, 5))
            {
                if (!Run(line.Trim())) return;
            }
            else if (input.IsCompleted) return;
            Frames(0);
        }
    }

    /// <summary>
    /// Runs the frames that are due, then those of the next seconds, in real time.
    /// </summary>
    static void Frames(double seconds)
    {
        double until = clock.Elapsed.TotalSeconds + seconds;
        do
        {
            while (nextFrame <= clock.Elapsed.TotalSeconds) Step();
            double left = Math.Min(until, nextFrame) - clock.Elapsed.TotalSeconds;
            if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
        }
        while (clock.Elapsed.TotalSeconds < until);
    }

    static void Step()
    {
        Host.Step();
        nextFrame += Host.FrameTime;
    }

    static bool Run(string line)
    {
        string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        Console.WriteLine("> " + line);
        try
        {
            switch (a[0])
            {
                case "quit":
                    return false;
                case "show":
                    Console.Write(UserInput.Show());
                    break;
                case "wait":
                    Frames(Number(a[1]));
                    break;
                case "click":
                    UserInput.Click(UserInput.Target(string.Join(" ", a, 1, a.Length - 1)));
                    break;
                case "drag":
                    UserInput.Drag(UserInput.Target(a[1]), new Vector2(Number(a[2]), Number(a[3])));
                    break;
                case "slide":
                    UserInput.Target(a[1]).GetComponent<Slider>().value = Number(a[2]);
                    break;
                case "open":
                    UIManager.CreatePanel(a[1]);
                    break;
                case "key":
                    Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true), a[2] == "down");
                    break;
                case "mic":
                    Microphone.Loudness = Number(a[1]);
                    break;
                default:
                    Console.WriteLine("unknown command: " + a[0]);
                    return true;
            }
            // What the input does shows from the next frame on, as on a device.
            if (a[0] != "show" && a[0] != "wait") Step();
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException)
        {
            Console.WriteLine(e.Message);
        }
        return true;
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
