/*
 * Runs the game from text commands: Main registers the scene builders, loads the first scene and
 * then reads one command per line from standard input until the input ends. A command can advance
 * time in fixed 0.02-second frames, set one input for a single frame, act on a named active
 * object, print the active hierarchy or call a method by reflection. A failing command prints a
 * message and the loop carries on.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the engine's part. It loads a scene, runs the frames and turns typed commands
/// into the presses and events a player makes.
/// </summary>
public static class Program
{
    /// <summary>
    /// Every frame step advances time by this fixed 0.02 seconds, which is 50 frames per second.
    /// </summary>
    public const float Frame = 0.02f;

    public static void Main(string[] args)
    {
        Scenes.Register();
        // The first argument names the start scene; with no arguments the splash loads.
        Load(args.Length > 0 ? args[0] : "Splash");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    /// <summary>
    /// Loads the scene at the end of one frame; its objects wake then and start on the next.
    /// </summary>
    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        Time.Step(Frame);
    }

    public static void Wait(float seconds)
    {
        // Runs Math.Round(seconds / Frame) frames, so "wait 1.5" runs 75 frames.
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
        {
            Time.Step(Frame);
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "wait":
                    Wait(Number(words[1]));
                    break;
                // key, button and tap each set one input and then step exactly one frame, during
                // which that input is seen.
                case "key":
                    Input.heldKey = Enum.Parse<KeyCode>(words[1]);
                    Time.Step(Frame);
                    break;
                case "button":
                    Input.pressedButton = words[1];
                    Time.Step(Frame);
                    break;
                case "tap":
                    Input.tap = new Vector2(Number(words[1]), Number(words[2]));
                    Time.Step(Frame);
                    break;
                // click and move act immediately and step no frame.
                case "click":
                    Find(words[1]).GetComponent<Button>().onClick.Invoke();
                    break;
                case "move":
                    Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
                    break;
                case "show":
                    // Prints every root tree; Show skips inactive objects together with everything
                    // under them.
                    foreach (GameObject root in Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().Where(g => g.transform.parent == null))
                    {
                        Show(root.transform, 0);
                    }
                    break;
                default:
                    Call(words);
                    break;
            }
        }
        catch (Exception e)
        {
            // A missing argument, a bad number or a failing call ends up here and the loop goes
            // on; reflection wraps a called method's exception, so the inner message is printed.
            Console.WriteLine("'" + line + "' failed: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
    }

    static float Number(string word)
    {
        // Invariant culture makes "1.5" parse the same way under every locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        // GameObject.Find only matches active objects, so a hidden panel cannot be clicked or
        // moved by name.
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            throw new ArgumentException("no active object named " + name);
        }
        return found;
    }

    /// <summary>
    /// Type.Method args: as a button's or an event's persistent call, on the first component of
    /// that type on an active object, or on the class itself for a static method.
    /// </summary>
    static void Call(string[] words)
    {
        // For "CharacterControllerScript.Run 3": the type is matched by simple name in
        // GamePlayManager's assembly, the method by name with one parameter for one argument, the
        // first CharacterControllerScript found becomes the target, and "3" is converted to an
        // int.
        string[] names = words[0].Split('.');
        Type type = typeof(GamePlayManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == names[0]);
        // Overloads with the same parameter count resolve to whichever GetMethods lists first; a
        // name without exactly one dot matches nothing.
        MethodInfo method = type == null || names.Length != 2 ? null : type.GetMethods().FirstOrDefault(m => m.Name == names[1] && m.GetParameters().Length == words.Length - 1);
        if (method == null)
        {
            throw new ArgumentException("no method " + words[0] + " taking " + (words.Length - 1) + " arguments");
        }
        object target = method.IsStatic ? null : Object.FindObjectsOfType(type).FirstOrDefault();
        if (target == null && !method.IsStatic)
        {
            throw new ArgumentException("no active " + type.Name);
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = new object[parameters.Length];
        for (int i = 0; i < args.Length; i++)
        {
            Type p = parameters[i].ParameterType;
            // Enum parameters take a member name; all other parameters are converted with
            // invariant culture.
            args[i] = p.IsEnum ? Enum.Parse(p, words[i + 1]) : Convert.ChangeType(words[i + 1], p, CultureInfo.InvariantCulture);
        }
        method.Invoke(target, args);
    }

    static void Show(Transform t, int depth)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        // Indents by two spaces per depth, then appends any text, slider value, image fill and
        // animator parameters.
        string line = new string(' ', depth * 2) + t.name;
        Text text = t.GetComponent<Text>();
        Slider slider = t.GetComponent<Slider>();
        Image image = t.GetComponent<Image>();
        Animator animator = t.GetComponent<Animator>();
        line += text != null ? " \"" + text.text + "\"" : "";
        line += slider != null ? " slider " + slider.value : "";
        line += image != null ? " fill " + image.fillAmount : "";
        line += animator != null ? " " + string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value)) : "";
        Console.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1);
        }
    }
}
