// The host's commands: what NGUI, the touch screen, the OS and the plug-ins would hand the game.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Turns each typed line into one host action (a message to a component, a touch, a wait, a pause
/// broadcast or a text dump of the screen), and runs a frame after the actions the game must react
/// to.
/// </summary>
public static class Commands
{
    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        // Reading stops at the end of the input or as soon as Execute reports that the game has
        // quit.
        while ((line = input.ReadLine()) != null)
        {
            if (!Execute(line, output))
            {
                return;
            }
        }
        // Only reached when the input ends without a quit line, so the game still gets the same
        // OnApplicationPause(true) that an explicit quit sends, and gets it just once.
        Execute("quit", output);
    }

    // false once the game quits
    public static bool Execute(string line, TextWriter output)
    {
        // At most four words are kept, so the last one keeps its inner spaces: "send Shop#1
        // SetText Buy more" gives target "Shop#1", method "SetText" and argument "Buy more".
        string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped as comments.
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return true;
        }
        switch (words[0])
        {
            case "send":
                Send(words[1], words[2], words.Length > 3 ? words[3] : null, output);
                break;
            case "touch":
                // The finger is set and exactly one frame runs, so the game sees the given phase
                // once; after that frame a began or moved finger rests as Stationary.
                Input.SetTouch(Phase(words[1]), Number(words[2]), Number(words[3]));
                Engine.Frame();
                break;
            case "wait":
                // The finger is lifted before waiting, so a resting touch does not keep pressing
                // during the waited frames.
                Input.ClearTouch();
                Engine.Run(Number(words[1]));
                break;
            case "pause":
                // Pause only broadcasts, with no frame; resume also runs one frame so the game can
                // react to being back.
                Engine.Broadcast("OnApplicationPause", true);
                break;
            case "resume":
                Engine.Broadcast("OnApplicationPause", false);
                Engine.Frame();
                break;
            case "show":
                output.Write(Show(words.Length > 1 ? words[1] : null));
                break;
            case "quit":
                // Quitting pauses the game as a closing app would, and the false result ends Run.
                Engine.Broadcast("OnApplicationPause", true);
                return false;
            default:
                // An unknown command is reported and reading goes on.
                output.WriteLine("unknown command: " + words[0]);
                break;
        }
        return true;
    }

    // a button's click or a plug-in's message: the method (private too) on the n-th active object of that name
    public static void Send(string target, string method, string arg, TextWriter output)
    {
        // The text after # is the index among the active objects of that name, and it is 0 when
        // there is no #, so "Button" and "Button#0" reach the same object.
        string[] parts = target.Split('#');
        GameObject obj = Engine.Find(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 0);
        if (obj == null)
        {
            output.WriteLine("no active object: " + target);
            return;
        }
        // Only the first component, in component order, whose type has a method of that name
        // taking no parameter (no argument given) or one parameter (argument given) receives the
        // call.
        foreach (Component component in obj.GetComponents<Component>())
        {
            MethodInfo info = Engine.FindMethod(component.GetType(), method, arg == null ? 0 : 1);
            if (info != null)
            {
                // The text argument is converted to the type of the method's single parameter
                // before the call.
                Engine.Send(component, method, arg == null ? new object[0] : new object[] { Convert(arg, info.GetParameters()[0].ParameterType) });
                Engine.Frame();
                return;
            }
        }
        output.WriteLine("no method " + method + " on " + target);
    }

    /// <summary>
    /// Enums are parsed by member name (for example "Alien" for a VisitHumanType parameter); other
    /// types use ChangeType with the invariant culture, so "1.5" reads the same on every machine.
    /// </summary>
    private static object Convert(string arg, Type type)
    {
        if (type.IsEnum)
        {
            return Enum.Parse(type, arg);
        }
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Invariant culture: the decimal separator is always '.'.
    /// </summary>
    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    private static TouchPhase Phase(string word)
    {
        switch (word)
        {
            case "began": return TouchPhase.Began;
            case "moved": return TouchPhase.Moved;
            // Any word other than "began" or "moved", "ended" included, gives Ended.
            default: return TouchPhase.Ended;
        }
    }

    // the screen as text: active objects, each label's text and each sprite's name
    public static string Show(string name)
    {
        // Only root objects that are themselves active start a walk; with a name, only the
        // subtrees under objects of that name are written.
        StringBuilder sb = new StringBuilder();
        foreach (GameObject obj in Engine.objects)
        {
            if (obj.transform.parent == null && obj.activeSelf)
            {
                Write(obj, name == null || obj.name == name, name, 0, sb);
            }
        }
        return sb.ToString();
    }

    private static void Write(GameObject obj, bool isShown, string name, int depth, StringBuilder sb)
    {
        // Once an ancestor matched, everything below it is written.
        isShown = isShown || obj.name == name;
        if (isShown)
        {
            // Indentation is two spaces per written level, so a matched object starts at column 0
            // however deep it sits, and its children are indented by 2.
            sb.Append(' ', depth * 2).Append(obj.name);
            UILabel label = obj.GetComponent<UILabel>();
            if (label != null && label.text.Length > 0)
            {
                // Newlines are escaped so that each object stays on a single output line.
                sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            }
            UISprite sprite = obj.GetComponent<UISprite>();
            if (sprite != null && sprite.spriteName.Length > 0)
            {
                // A sprite's name and a texture's name both appear in brackets, for example `Icon
                // [coin]`; an empty sprite name or a missing texture adds nothing.
                sb.Append(" [").Append(sprite.spriteName).Append(']');
            }
            UITexture texture = obj.GetComponent<UITexture>();
            if (texture != null && texture.mainTexture != null)
            {
                sb.Append(" [").Append(texture.mainTexture.name).Append(']');
            }
            sb.AppendLine();
        }
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            GameObject child = obj.transform.GetChild(i).gameObject;
            // Inactive children are skipped together with their whole subtree, even when a
            // descendant has the wanted name.
            if (child.activeSelf)
            {
                Write(child, isShown, name, isShown ? depth + 1 : depth, sb);
            }
        }
    }
}
