/*
 * Runs one example scene as the engine would. Main builds the scene named by the first argument,
 * starts a background thread that queues console lines, activates the roots and then loops frames.
 * Each frame takes at most one queued command once the game clock has reached the time the last
 * "wait" set. Run carries out a command and returns that time; any error inside a command is
 * printed rather than ending the loop. End of input quits the program once the queue is empty.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zensator.Galmeno;

/// <summary>
/// Host example: does the engine's part for one scene. It builds the scene named by its argument
/// (dino, solitaire, menus or particles), runs frames in real time and relays the player's input,
/// one command a line: click PATH, drag PATH PATH, wait SECONDS, show PATH, touch X Y, quit.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string name = args.Length > 0 ? args[0] : "dino";
        JTouchParticle particles = null;
        switch (name)
        {
            // Any second argument turns on android, whatever its text; "dino x" signs in with an
            // empty id and password.
            case "dino": new DinoScene(args.Length > 1, args.ElementAtOrDefault(2) ?? "", args.ElementAtOrDefault(3) ?? ""); break;
            case "solitaire": Scenes.Solitaire(); break;
            case "menus": Scenes.Menus(); break;
            // Only the particles scene keeps its object, so "touch" works only there.
            case "particles": particles = Scenes.Particles(); break;
            // An unknown name prints usage and returns before anything is built or run.
            default: Console.WriteLine("Scenes: dino [android [ID PASSWORD]], solitaire, menus, particles"); return;
        }
        bool quit = false;
        // The loop sees the flag only at its next check, so the current frame and sleep still
        // finish.
        Application.quitting += () => quit = true;
        var input = new BlockingCollection<string>();
        // The reader blocks on ReadLine; as a background thread it does not keep the process
        // alive. CompleteAdding at end of input lets IsCompleted become true once the queue
        // drains.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
                input.Add(line);
            input.CompleteAdding();
        }) { IsBackground = true }.Start();

        Scene.Activate();
        float waitUntil = 0;
        while (!quit)
        {
            // While waiting, commands stay queued but frames keep running. For example, "wait 1.5"
            // at Time.time 2.0 holds commands until 3.5.
            if (Time.time >= waitUntil)
            {
                // TryTake does not block, so the frame loop continues whether or not a line is
                // ready.
                if (input.TryTake(out string line))
                    waitUntil = Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), particles);
                else if (input.IsCompleted)
                    Application.Quit();
            }
            EngineLoop.Frame();
            // Sleeping one frame's delta keeps the frames close to real time.
            Thread.Sleep(TimeSpan.FromSeconds(Time.deltaTime));
        }
    }

    /// <summary>Runs one command; returns the time until which the next one waits.</summary>
    private static float Run(string[] command, JTouchParticle particles)
    {
        Console.WriteLine("> " + string.Join(' ', command));
        try
        {
            // A blank line splits into an empty array, so FirstOrDefault gives null and the null
            // case does nothing.
            switch (command.FirstOrDefault())
            {
                case "click":
                    // A missing argument throws IndexOutOfRangeException, and an unknown path
                    // throws from Find; both are caught below.
                    Click(Find(command[1]));
                    break;
                case "drag":
                    Drag(Find(command[1]), Find(command[2]));
                    break;
                case "wait":
                    // The only case that returns a time; every other path returns 0, so the next
                    // command can run on the next frame.
                    return Time.time + float.Parse(command[1]);
                case "show":
                    Show(Find(command[1]).transform, "");
                    break;
                // Without a particles object, "touch" falls to default and prints the usage.
                case "touch" when particles != null:
                    particles.PlayTouchParticle(new Vector3(float.Parse(command[1]), float.Parse(command[2]), 0));
                    break;
                case "quit":
                    Application.Quit();
                    break;
                case null:
                    break;
                default:
                    Console.WriteLine("Commands: click PATH, drag PATH PATH, wait SECONDS, show PATH, touch X Y (particles), quit");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("Exception: " + e);
        }
        return 0;
    }

    private static GameObject Find(string path) => Scene.Find(path) ?? throw new ArgumentException("No object at " + path);

    /// <summary>Begins a drag on the first object, drops it on the second and ends the drag.</summary>
    public static void Drag(GameObject from, GameObject to)
    {
        // Each step gets its own event data. The drop must come before the end of the drag:
        // DDUnit's begin-drag selects the unit, DDVessel's drop moves it, and DDUnit's end-drag
        // clears the selection.
        ExecuteEvents.Execute(from, new PointerEventData(EventSystem.current), ExecuteEvents.beginDragHandler);
        ExecuteEvents.Execute(to, new PointerEventData(EventSystem.current), ExecuteEvents.dropHandler);
        ExecuteEvents.Execute(from, new PointerEventData(EventSystem.current), ExecuteEvents.endDragHandler);
    }

    /// <summary>Clicks the object's Button, its Toggle, or its pointer-click handlers.</summary>
    public static void Click(GameObject target)
    {
        // A hidden target is reported and left alone. Otherwise a Button takes priority, then a
        // Toggle, then plain pointer-click handlers; a non-interactable Button or Toggle is
        // ignored without a message.
        if (!target.activeInHierarchy)
            Console.WriteLine(target.name + " is not shown");
        else if (target.GetComponent<Button>() is Button button)
        {
            if (button.interactable)
                button.onClick.Invoke();
        }
        else if (target.GetComponent<Toggle>() is Toggle toggle)
        {
            if (toggle.interactable)
                toggle.isOn = !toggle.isOn;
        }
        else
        {
            ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }
    }

    /// <summary>Prints what the object and those below it show.</summary>
    private static void Show(Transform t, string indent)
    {
        // Uses activeSelf, so an object under a hidden parent is marked only if it is itself
        // inactive.
        string line = indent + t.name + (t.gameObject.activeSelf ? "" : " (hidden)");
        foreach (Component c in t.GetComponents<Component>())
        {
            // Each component adds the text of the first arm it matches: an empty Text adds
            // nothing, and a card shows as face down when its y rotation is not 0.
            line += c switch
            {
                Text text when text.text != "" => $" text=\"{text.text}\"",
                TMP_Text text => $" text=\"{text.text}\"",
                InputField field => $" input=\"{field.text}\"",
                Image image when image.sprite != null => $" sprite={image.sprite.name}",
                Animator animator when animator.state != null => $" animator={animator.state}",
                Toggle toggle => $" toggle={(toggle.isOn ? "on" : "off")}{(toggle.interactable ? "" : " (locked)")}",
                Button button when !button.interactable => " (not interactable)",
                ParticleSystem particle => $" emitted={particle.emitted} at ({particle.transform.position.x}, {particle.transform.position.y})",
                DDUnit unit => $" {(t.rotation.eulerAngles.y == 0 ? "face up" : "face down")}",
                _ => "",
            };
        }
        Console.WriteLine(line);
        // Children are visited recursively, inactive ones included, two spaces deeper per level.
        foreach (Transform child in t)
            Show(child, indent + "  ");
    }
}
