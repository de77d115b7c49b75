/*
 * Runs the built menu scene as a console program. Main reads input lines on a background thread
 * into a queue and advances frames on the main thread while it waits. Each line goes to Execute,
 * which handles a few commands, a key press or a method call on a scene object; then a frame runs
 * and PrintScreen writes the visible UI tree. The loop ends on quit, at the end of input, or once
 * Host.QuitRequested turns true.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The player: builds the menu scene, runs frames in real time and takes typed lines (see the README).
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/30 of a second; as milliseconds it truncates to 33.
    /// </summary>
    private const float Step = 1f / 30;

    public static int Main(string[] args)
    {
        // An optional first argument names a RuntimePlatform member, e.g. WP8Player; a name
        // Enum.Parse does not know throws before anything is built.
        if (args.Length > 0) Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), args[0]);
        Console.OutputEncoding = Encoding.UTF8;
        var lines = new BlockingCollection<string>();
        // Console.ReadLine blocks, so it runs on a background thread, which does not keep the
        // process alive.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            // Completing the queue at end of input makes IsCompleted true once every queued line
            // is taken, which ends the loop.
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        MenuScene.Build();
        Host.Frame(Step);
        PrintScreen();
        while (!Host.QuitRequested && !lines.IsCompleted)
        {
            string line;
            // Waits at most 33 ms for a line and runs a frame either way, so the scene keeps
            // ticking at about 30 frames a second while no input comes.
            if (lines.TryTake(out line, (int)(Step * 1000)))
            {
                // Execute returns false only for quit.
                if (!Execute(line.Trim())) break;
                Host.Frame(Step);
                PrintScreen();
            }
            else
            {
                Host.Frame(Step);
            }
        }
        // The news client's threads wait on their server for as long as it takes.
        Environment.Exit(0);
        return 0;
    }

    private static bool Execute(string line)
    {
        // Split yields at most three words, so for set the third keeps the rest of the line with
        // its spaces; it always yields at least one word, so words[0] exists even for an empty
        // line.
        var words = line.Split(new[] { ' ' }, 3);
        KeyCode key;
        switch (words[0])
        {
            case "":
                return true;
            case "quit":
                return false;
            case "pause":
            case "resume":
                Host.Pause(words[0] == "pause");
                return true;
            case "wait":
                // Frames are spaced by real sleeps until the given seconds pass, so "wait 2" runs
                // about 60 frames of 1/30 s.
                for (var t = 0f; t < float.Parse(words[1]); t += Step)
                {
                    Thread.Sleep((int)(Step * 1000));
                    Host.Frame(Step);
                }
                return true;
            case "set":
                var target = GameObject.Find(words[1]);
                // Only an object with a UILabel can be set; without a third word its text is
                // cleared.
                if (target == null || target.GetComponent<UILabel>() == null) Console.WriteLine("No label named " + words[1]);
                else target.GetComponent<UILabel>().text = words.Length > 2 ? words[2] : string.Empty;
                return true;
        }
        // A line matching no command is tried as a KeyCode name such as Escape; Enum.TryParse also
        // accepts a plain number as a KeyCode value.
        if (Enum.TryParse(line, out key))
        {
            Host.Press(key);
            return true;
        }
        // The last dot splits object from method, so "A.B.Run" targets object A.B with method Run,
        // and a line with no dot searches every object.
        var dot = line.LastIndexOf('.');
        var objectName = dot < 0 ? null : line.Substring(0, dot);
        var method = line.Substring(dot + 1);
        // The receiver is the first active object in Host.Objects order with a MonoBehaviour that
        // has a public parameterless instance method of that name; methods taking parameters never
        // match.
        var receiver = Host.Objects.Where(g => g.activeInHierarchy && (objectName == null || g.name == objectName))
            .FirstOrDefault(g => g.GetComponents<MonoBehaviour>().Any(c => c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes) != null));
        if (receiver == null) Console.WriteLine("Nothing in the scene answers " + line);
        else Host.Send(receiver, method);
        return true;
    }

    /// <summary>Every active object with a visible panel or widget, and its text.</summary>
    private static void PrintScreen()
    {
        Console.WriteLine("---- " + Application.loadedLevelName + " ----");
        foreach (var root in Host.Objects.Where(g => g.transform.parent == null)) Print(root.transform, 0);
    }

    private static void Print(Transform t, int depth)
    {
        var panel = t.GetComponent<UIPanel>();
        var widget = t.GetComponent<UIWidget>();
        // An inactive object, or a panel at alpha 0, hides its whole subtree.
        if (!t.gameObject.activeSelf || panel != null && panel.alpha <= 0) return;
        // A panel always prints and a widget only above alpha 0, with only labels adding text;
        // depth grows only under printed objects, so skipped ones add no indentation.
        if (panel != null || widget != null && widget.alpha > 0)
        {
            var label = widget as UILabel;
            Console.WriteLine(new string(' ', depth * 2) + t.name + (label != null ? ": " + label.text : string.Empty));
            depth++;
        }
        for (var i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth);
    }
}
