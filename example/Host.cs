/*
 * Turns each text line into one engine action, printing the line first with "> ". Run splits the
 * line and calls Engine.StartPending for every command except show and prefs. It then dispatches
 * on the first word and calls Engine.Flush. Any exception from parsing, lookup or the action goes
 * to Engine.LogException instead, so a bad line doesn't end the input loop. Find and Tagged
 * resolve objects against Engine.roots, Send invokes a method by reflection, Packet builds RTData
 * from JSON, and Show with Format prints an object's state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using GameSparks.Core;
using GameSparks.RT;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity's part that the game's scripts can't do themselves: frames, button presses, touches,
/// collisions, scene loads and the backend's answers, as typed commands. Each is echoed first.
/// </summary>
public static class Host
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;

    public static void Run(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        Console.WriteLine("> " + line);
        // Splits into at most four words, so the fourth keeps all remaining text with its spaces:
        // "packet 1 2 {"1": 5, "2": 6}" gives words[3] = "{"1": 5, "2": 6}". rest is everything
        // after the second word, the payload for answer and message.
        string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).ElementAtOrDefault(2);
        try
        {
            // show and prefs only print, so they don't start pending work.
            if (words[0] != "show" && words[0] != "prefs") Engine.StartPending();
            switch (words[0])
            {
                // With no count, tick passes 1 to Engine.Tick; "tick 30" passes 30.
                case "tick": Engine.Tick(words.Length > 1 ? int.Parse(words[1]) : 1); break;
                case "send": Send(Find(words[1]), words[2], words.ElementAtOrDefault(3)); break;
                // Invariant culture makes "0.5" parse the same under any system locale.
                case "touch": Engine.Touch(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                case "release": Engine.Release(); break;
                // The other party is the first active object with the given tag, or a new empty
                // object made with that tag.
                case "hit": Engine.Message(Find(words[1]), "OnCollisionEnter2D", new Collision2D(Tagged(words[2]))); break;
                // trigger and stay pass a Collider2D, adding a BoxCollider2D when the tagged
                // object has none.
                case "trigger": Engine.Message(Find(words[1]), "OnTriggerEnter2D", Collider(Tagged(words[2]))); break;
                case "stay": Engine.Message(Find(words[1]), "OnTriggerStay2D", Collider(Tagged(words[2]))); break;
                case "visible": Engine.Message(Find(words[1]), "OnBecameVisible"); break;
                case "scene": SceneManager.LoadScene(words[1]); break;
                case "show": Show(Find(words[1])); break;
                case "prefs": foreach (KeyValuePair<string, object> p in PlayerPrefs.values) Console.WriteLine("  " + p.Key + " = " + p.Value); break;
                // Stores the text after the key under that key; a later answer for the same key
                // replaces the earlier one.
                case "answer": GS.Answers[words[1]] = rest; break;
                case "message": GS.Deliver(words[1], rest); break;
                // Two integers, then the JSON from the fourth word onward.
                case "packet": GameSparksRTUnity.Deliver(int.Parse(words[1]), int.Parse(words[2]), Packet(words[3])); break;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
            // Flush runs only when the command didn't throw; otherwise the catch below logs the
            // exception instead.
            Engine.Flush();
        }
        catch (Exception e)
        {
            Engine.LogException(e);
        }
    }

    /// <summary>An object by name, searched in every scene object, or by a slash path from a root object.</summary>
    public static GameObject Find(string path)
    {
        // Splits only at the first slash: "Menu/NamePanel/Confirm" names the root Menu and the
        // path NamePanel/Confirm under it, resolved by transform.Find. A name without a slash is
        // searched depth-first through every root in Engine.roots order, and the first match wins,
        // inactive objects included.
        string[] parts = path.Split('/', 2);
        foreach (GameObject root in Engine.roots.ToArray())
        {
            GameObject found = parts.Length == 1 ? Search(root, go => go.name == path)
                : root.name == parts[0] && root.transform.Find(parts[1]) is Transform t ? t.gameObject : null;
            if (found != null) return found;
        }
        // Reached when no root holds a match; Run catches and logs it.
        throw new ArgumentException("no object " + path);
    }

    /// <summary>
    /// Pre-order depth-first: a parent is tested before its children, and children are tested in
    /// transform order.
    /// </summary>
    static GameObject Search(GameObject go, Func<GameObject, bool> match)
    {
        if (match(go)) return go;
        foreach (Transform child in go.transform)
        {
            GameObject found = Search(child.gameObject, match);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The first active object with the tag, or a new empty one.</summary>
    static GameObject Tagged(string tag)
    {
        foreach (GameObject root in Engine.roots.ToArray())
        {
            // Unlike Find, only objects active in the hierarchy count.
            GameObject found = Search(root, go => go.tag == tag && go.activeInHierarchy);
            if (found != null) return found;
        }
        // With no match, makes an object whose name and tag are both the tag.
        return new GameObject(tag) { tag = tag };
    }

    static Collider2D Collider(GameObject go)
    {
        return go.GetComponent<Collider2D>() ?? go.AddComponent<BoxCollider2D>();
    }

    /// <summary>What a button, an animation event or SendMessage does: calls the method on the first component that has it, else on the object (SetActive).</summary>
    static void Send(GameObject go, string name, string arg)
    {
        // The GameObject is appended after its components, so a component's method wins and only
        // names that no component declares, such as SetActive, reach the object. Because the flags
        // are DeclaredOnly, each type is searched from the concrete class up through its bases.
        // The first method with the name and at most one parameter is taken.
        foreach (object c in go.components.Append<object>(go).ToArray())
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (method == null) continue;
                ParameterInfo[] parameters = method.GetParameters();
                // The argument text is converted to the parameter type with invariant culture,
                // e.g. "true" to a bool or "0.5" to a float. With no argument, a string parameter
                // gets "" and any other parameter type gets null.
                object[] args = parameters.Length == 0 ? null : new[] { Convert.ChangeType(arg ?? (parameters[0].ParameterType == typeof(string) ? "" : null), parameters[0].ParameterType, CultureInfo.InvariantCulture) };
                // An exception inside the called method is logged here and Send still returns
                // normally, so Run goes on to Flush.
                try { method.Invoke(method.IsStatic ? null : c, args); }
                catch (Exception e) { Engine.LogException(e); }
                return;
            }
        // Reached only when neither any component type nor the GameObject declares a matching
        // method.
        throw new ArgumentException("no method " + name + " on " + go.name);
    }

    /// <summary>A packet's JSON: each index holds a number, or an array of 2 to 4 for a vector.</summary>
    static RTData Packet(string json)
    {
        RTData data = new RTData();
        foreach (KeyValuePair<string, object> p in (IDictionary<string, object>)GSJson.From(json))
        {
            // Keys are uint indexes: {"1": 5, "2": [1.5, 2]} sets int 5 at index 1 and a two-part
            // vector (1.5, 2) at index 2.
            uint index = uint.Parse(p.Key);
            if (p.Value is List<object> v)
            {
                float[] f = v.Select(Convert.ToSingle).ToArray();
                // Two or three numbers make that many components; any other count reads the first
                // four.
                data.SetRTVector(index, f.Length == 2 ? new RTVector(f[0], f[1]) : f.Length == 3 ? new RTVector(f[0], f[1], f[2]) : new RTVector(f[0], f[1], f[2], f[3]));
            }
            else data.SetInt(index, Convert.ToInt32(p.Value));
        }
        return data;
    }

    /// <summary>The object's state, its children, and each component's fields and properties, static ones included.</summary>
    static void Show(GameObject go)
    {
        // The three states are: active in the hierarchy, switched on but under an inactive parent,
        // or switched off itself.
        Console.WriteLine(go.name + (go.activeInHierarchy ? " (active)" : go.activeSelf ? " (active, in an inactive parent)" : " (inactive)"));
        Console.WriteLine("  children: " + string.Join(", ", go.transform.children.Select(c => c.gameObject.name + (c.gameObject.activeSelf ? "" : " (inactive)"))));
        Console.WriteLine("  Transform at " + go.transform.position);
        // Skips the first component; the line above already printed the transform's position.
        foreach (Component c in go.components.Skip(1))
        {
            Console.WriteLine("  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
            // Stops before MonoBehaviour, Behaviour and Component, so members declared by those
            // base classes aren't listed.
            for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // Auto-property backing fields, whose names contain '<', are left to the property
                // loop below, and delegate-typed fields are skipped.
                foreach (FieldInfo f in t.GetFields(Members))
                    if (!f.Name.Contains('<') && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        Console.WriteLine("    " + f.Name + " = " + Format(f.GetValue(f.IsStatic ? null : c)));
                // Only readable properties without index parameters can be read with no arguments.
                foreach (PropertyInfo p in t.GetProperties(Members))
                    if (p.GetMethod != null && p.GetIndexParameters().Length == 0)
                        Console.WriteLine("    " + p.Name + " = " + Format(p.GetValue(p.GetMethod.IsStatic ? null : c)));
            }
        }
        if (GUILayout.labels.Count > 0) Console.WriteLine("  GUI labels: " + string.Join(", ", GUILayout.labels));
    }

    static string Format(object value)
    {
        // Unity objects print as their name only, or as "null".
        if (value is UnityEngine.Object o) return o == null ? "null" : o.name;
        // Strings are tested before IEnumerable because a string enumerates as characters; the
        // quotes tell "" apart from null.
        if (value is string s) return "\"" + s + "\"";
        // Dictionaries come before the general enumerable case so they print as key: value pairs,
        // with each value formatted recursively.
        if (value is IDictionary d) return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => k + ": " + Format(d[k]))) + "}";
        if (value is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
        // e.g. "P1 (peer 2, score 40, died)".
        if (value is PlayerInfo p) return p.NAME + " (peer " + p.PeerID + ", score " + p.Score + (p.died ? ", died" : "") + ")";
        return value == null ? "null" : value.ToString();
    }
}
