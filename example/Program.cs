/*
 * Drives the game's scripts from typed commands, one per line. The constructor registers the
 * scenes, loads AllScenes and prints the starting state. Main then feeds each line to Run, which
 * splits it into words and dispatches it in Do: wait, trigger or collide, mouse, set, or else a
 * Type.method call through reflection in Click. Run logs any exception, lets Engine settle, and
 * Report compares a fresh Snapshot against the one kept in last, so only the differences are
 * printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: builds AllScenes as the engine would load it, then takes typed commands, one a line,
/// until the input ends or the game quits, and prints what each one changed.
/// </summary>
public class Commands
{
    /// <summary>
    /// One frame at 60 frames a second; wait turns its seconds into a count of these steps.
    /// </summary>
    const float Frame = 1 / 60f;

    /// <summary>
    /// Seeded with the world key " " so that the first Report lists every object as created while
    /// the world values print as changes from nothing, for example "scene:  -&gt; AllScenes".
    /// </summary>
    Dictionary<string, Dictionary<string, string>> last = new Dictionary<string, Dictionary<string, string>> { [" "] = new Dictionary<string, string>() };

    public static void Main()
    {
        var commands = new Commands();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            commands.Run(line);
        }
    }

    public Commands()
    {
        Scenes.Register();
        Engine.LoadScene("AllScenes");
        Report();
    }

    /// <summary>
    /// Gives the first object of that name in Engine.Objects order, so when several objects share a
    /// name only the earliest can be reached.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    public void Run(string line)
    {
        // Empty entries are dropped, so extra spaces do not make empty words; a blank line gives
        // no words at all, and Click then rejects the command "" as unknown.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            Do(words);
        }
        catch (Exception e)
        {
            // MethodInfo.Invoke in Click wraps a script's exception in TargetInvocationException,
            // so it is unwrapped to print the script's own type and message.
            e = e is TargetInvocationException ? e.InnerException : e;
            Engine.log(e.GetType().Name + ": " + e.Message);
        }
        // Runs Awake and Start for whatever the command created or showed, and any pending scene
        // load, before the report reads the state.
        Engine.Settle();
        Report();
    }

    void Do(string[] words)
    {
        var command = words.FirstOrDefault() ?? "";
        if (command == "wait")
        {
            // Seconds are rounded to frames: "wait 0.5" gives 30 steps and "wait 0.01" gives 1.
            // The loop stops early once the game quits.
            for (int i = (int)Math.Round(float.Parse(words[1]) * 60); i > 0 && !Engine.quit; i--)
            {
                Engine.Step(Frame);
            }
        }
        else if (command == "trigger" || command == "collide")
        {
            // "trigger A B" means B touches A: A's behaviours get OnTriggerEnter with B's
            // Collider, or OnCollisionEnter for collide.
            Engine.Contact(Named(words[1]), Named(words[2]), command == "trigger");
        }
        else if (command == "mouse")
        {
            // "down" presses and holds, "up" releases, and any other word holds without a new
            // press. One frame is stepped so that Update sees it, and Engine.Step clears the press
            // at its end, so a press lasts one frame.
            Engine.Mouse(float.Parse(words[1]), float.Parse(words[2]), words[3] == "down", words[3] != "up");
            Engine.Step(Frame);
        }
        else if (command == "set" && words.Length == 5)
        {
            // "set Player 1 2 3" sets the local position, which is relative to the parent.
            Named(words[1]).transform.localPosition = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
        }
        else if (command == "set")
        {
            var target = Named(words[1]);
            // The remaining words are joined back with single spaces, so runs of spaces in the
            // typed text become one.
            var value = string.Join(" ", words.Skip(2));
            // A Slider takes priority. An object with neither a Slider nor an InputField ends in
            // an exception, which Run logs.
            if (target.GetComponent<Slider>() is Slider slider)
            {
                slider.value = float.Parse(value);
            }
            else
            {
                target.GetComponent<InputField>().text = value;
            }
        }
        else
        {
            Click(command, words.Skip(1).FirstOrDefault());
        }
    }

    /// <summary>
    /// Type.method [arg]: calls that public method on the active component of that type.
    /// </summary>
    static void Click(string command, string arg)
    {
        var parts = command.Split('.');
        // Needs exactly one dot. Assembly.GetType wants the full type name, and the game's types
        // shown have no namespace, so "TimeManager.setPlayerCash" resolves.
        var type = parts.Length == 2 ? typeof(GameManager).Assembly.GetType(parts[0]) : null;
        if (type == null)
        {
            throw new ArgumentException("unknown command " + command);
        }
        // Takes the first component of that type on an object active in the hierarchy, in creation
        // order.
        var target = Object.FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType)
            ?? throw new ArgumentException("no active " + type.Name);
        var method = type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance)
            ?? throw new ArgumentException(type.Name + " has no method " + parts[1]);
        var parameters = method.GetParameters();
        // Only a method's first parameter is filled, converted from the word after the command by
        // Convert.ChangeType; for example, "3" becomes 3 for an int parameter.
        method.Invoke(target, parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg, parameters[0].ParameterType) });
    }

    static GameObject Named(string name) => Find(name) ?? throw new ArgumentException("no object named " + name);

    /// <summary>
    /// Prints what changed since the last report: objects created, destroyed, shown or hidden,
    /// positions, the public fields of components, time scale and the loaded scene.
    /// </summary>
    void Report()
    {
        var now = Snapshot();
        // now[k][""] holds shown or hidden, so an object created inactive is listed as "Name
        // (hidden)".
        var created = now.Keys.Where(k => !last.ContainsKey(k)).Select(k => now[k][""] == "hidden" ? k + " (hidden)" : k).ToList();
        var destroyed = last.Keys.Where(k => !now.ContainsKey(k)).ToList();
        if (created.Count > 0)
        {
            Engine.log("created: " + string.Join(", ", created));
        }
        if (destroyed.Count > 0)
        {
            Engine.log("destroyed: " + string.Join(", ", destroyed));
        }
        foreach (var (key, props) in now)
        {
            // A created object shows its text and where it stands, if anywhere but the origin; a
            // known one, what changed.
            var before = last.GetValueOrDefault(key);
            // A new object prints only non-empty Text.text and a position other than the origin. A
            // known object prints every property whose string differs, including properties
            // missing before, for which before gives null.
            foreach (var (prop, value) in props.Where(p => before == null ? p.Key == "Text.text" && p.Value != "" || p.Key == "position" && p.Value != "(0, 0, 0)" : before.GetValueOrDefault(p.Key) != p.Value))
            {
                // Trim lets the "" key print as "Player: shown -> hidden" and the world key " "
                // print the field alone, as in "Time.timeScale: 1 -> 0".
                Engine.log((key + " " + prop).Trim() + ": " + (before == null ? "" : before.GetValueOrDefault(prop) + " -> ") + value);
            }
        }
        // Only this snapshot is kept, so each report compares against the previous report and not
        // against the start.
        last = now;
    }

    static Dictionary<string, Dictionary<string, string>> Snapshot()
    {
        // The world entry gathers the loaded scene, the time scale and every public static field
        // of every type in the game's assembly, keyed as Type.field.
        var world = new Dictionary<string, string>
        {
            ["scene"] = Engine.loadedScene,
            ["Time.timeScale"] = Time.timeScale.ToString(),
        };
        foreach (var field in typeof(GameManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)))
        {
            world[field.DeclaringType.Name + "." + field.Name] = Format(field.GetValue(null));
        }
        var all = new Dictionary<string, Dictionary<string, string>> { [" "] = world };
        foreach (var o in Engine.Objects)
        {
            var key = o.name;
            // Repeated names get primes, so the second object named X is reported as X' and the
            // third as X''. Keys follow list order, so if an earlier X goes away, the later ones
            // shift down a key.
            while (all.ContainsKey(key))
            {
                key += "'";
            }
            // "" records the object's own active flag, not whether a parent hides it; position is
            // the world position.
            var props = all[key] = new Dictionary<string, string> { [""] = o.activeSelf ? "shown" : "hidden", ["position"] = o.transform.position.ToString() };
            // Transform is skipped because its position is already recorded. Fields are keyed by
            // class name, so two components of the same class on one object overwrite each other's
            // entries.
            foreach (var c in Engine.Components(o).Where(c => !(c is Transform)))
            {
                foreach (var field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    props[c.GetType().Name + "." + field.Name] = Format(field.GetValue(c));
                }
            }
        }
        return all;
    }

    static string Format(object value)
    {
        if (value is Object o)
        {
            // A destroyed object reads as false and prints "none"; a component prints its object's
            // name.
            return !o ? "none" : o is Component c ? c.gameObject.name : o.name;
        }
        // Strings are enumerable too, so they are excluded here; arrays and lists print as "[a,
        // b]", each element formatted the same way.
        if (value is IEnumerable items && !(value is string))
        {
            return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
        }
        // A null field also prints "none", which looks the same as a destroyed reference.
        return value?.ToString() ?? "none";
    }
}
