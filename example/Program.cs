/*
 * Reads user actions from standard input, one per line, echoes each one, and dispatches it by its
 * form. "key X" holds a key down for the next frame, "show a.b" prints what is at a path, "a.b =
 * v" changes a toggle or input field, and any other line calls a method through reflection. Every
 * path is resolved by Resolve, starting from a field of the shared Scene or from a type in the
 * scripts' assembly. After each non-blank line, including one that failed, RunFrame advances the
 * running coroutines once.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the scene, then takes the user's actions from standard input, one
/// a line, and runs one frame after each. The end of input ends the program.
/// </summary>
public class Program
{
    static readonly Scene scene = new Scene();

    public static void Main()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped before the echo, so they do not run a frame.
            if (line.Trim().Length == 0)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            KeyCode? key = null;
            try
            {
                if (line.StartsWith("key "))
                {
                    // An unknown key name throws here, leaves key null, and is reported by the
                    // general catch.
                    key = Enum.Parse<KeyCode>(line.Substring(4));
                }
                else if (line.StartsWith("show "))
                {
                    string[] path = line.Substring(5).Trim().Split('.');
                    Console.WriteLine(Show(Resolve(path, path.Length, out _)));
                }
                else if (line.Contains(" = "))
                {
                    // Only " = " with spaces on both sides marks an assignment, and it is checked
                    // after the "key " and "show " prefixes. For example,
                    // "SettingsManager.IF_Password = abc" gives the path [SettingsManager,
                    // IF_Password] and the value "abc".
                    int equals = line.IndexOf(" = ");
                    Assign(line.Substring(0, equals).Trim().Split('.'), line.Substring(equals + 3));
                }
                else
                {
                    Call(line.Trim());
                }
            }
            catch (TargetInvocationException e)
            {
                // Method.Invoke wraps an exception thrown inside the called method, so only those
                // failures are reported with the inner type and message.
                Console.WriteLine("Error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            catch (Exception)
            {
                // An unknown member, a wrong argument count, a failed cast or a failed parse all
                // end up here.
                Console.WriteLine("Nothing known by: " + line);
            }
            MonoBehaviour.RunFrame(key);
        }
    }

    // Root.path.Method args: a method with one string parameter gets the whole rest of the line.
    static void Call(string line)
    {
        // Split with a count of 2 keeps everything after the first space together.
        // "SettingsManager.SaveUsername Max Muster" gives the path [SettingsManager, SaveUsername]
        // and the rest "Max Muster".
        string[] words = line.Split(' ', 2);
        string[] path = words[0].Split('.');
        // The last path part is the method name, so only the parts before it are resolved to the
        // target object and its type.
        object target = Resolve(path, path.Length - 1, out Type type);
        MethodInfo method = type.GetMethod(path[^1]);
        ParameterInfo[] parameters = method.GetParameters();
        string rest = words.Length > 1 ? words[1] : string.Empty;
        // A single string parameter receives the whole rest, spaces included, and an empty string
        // when there is no rest. Any other method has the rest split on spaces.
        string[] args = parameters.Length == 1 && parameters[0].ParameterType == typeof(string) ? new[] { rest } : rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (args.Length != parameters.Length)
        {
            throw new ArgumentException();
        }
        // The target is passed on so that a Component argument can be looked up as a field of that
        // target.
        object result = method.Invoke(target, parameters.Select((p, i) => Convert(args[i], p.ParameterType, target)).ToArray());
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine(Show(result));
        }
    }

    // A click or typing reaches only an element that is shown and can be changed.
    static void Assign(string[] path, string value)
    {
        // Anything that is not a Selectable fails this cast, and a Button fails the TMP_InputField
        // cast below; both are caught in Main.
        Selectable element = (Selectable)Resolve(path, path.Length, out _);
        // Only the element's own activeSelf is checked, not the flags of its parents.
        if (!element.interactable || !element.gameObject.activeSelf)
        {
            Console.WriteLine(element.name + " can't be changed now");
        }
        else if (element is Toggle toggle)
        {
            toggle.isOn = OnOff(value);
        }
        else
        {
            ((TMP_InputField)element).text = value;
        }
    }

    // Root is a manager of the scene, or a class of the scripts for its static members.
    static object Resolve(string[] path, int count, out Type type)
    {
        // GetField gives null when Scene has no public field of that name, so the name is then
        // looked up as a type, which throws if it is unknown.
        object value = typeof(Scene).GetField(path[0])?.GetValue(scene);
        type = value?.GetType() ?? typeof(OberstufenManager).Assembly.GetType(path[0], true);
        for (int i = 1; i < count; i++)
        {
            // The first matching member is used; when nothing matches, indexing throws and the
            // error is caught in Main.
            MemberInfo member = type.GetMember(path[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)[0];
            if (member is Type nested)
            {
                type = nested;
                // After a nested type, the following members are read with a null target, so only
                // static members work there.
                value = null;
            }
            else if (member is FieldInfo field)
            {
                type = field.FieldType;
                value = field.GetValue(value);
            }
            else
            {
                type = ((PropertyInfo)member).PropertyType;
                value = ((PropertyInfo)member).GetValue(value);
            }
        }
        return value;
    }

    static object Convert(string arg, Type type, object target)
    {
        if (type == typeof(bool))
        {
            return OnOff(arg);
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, arg);
        }
        if (type == typeof(Color))
        {
            // The colour is looked up by the name of a static property, so "white" gives (1, 1, 1,
            // 1); an unknown name leaves GetProperty null and throws.
            return typeof(Color).GetProperty(arg).GetValue(null);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            // A component argument is named by a public field of the target, so "tg_mathe" passes
            // om.tg_mathe.
            return target.GetType().GetField(arg).GetValue(target);
        }
        // The invariant culture makes "0.5" parse the same whatever the machine's locale is.
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static bool OnOff(string value)
    {
        // && binds tighter than ||. So "on" is true, "off" is false, and any other text goes to
        // bool.Parse, which throws unless it is true or false.
        return value == "on" || value != "off" && bool.Parse(value);
    }

    // What a user sees there.
    static string Show(object value)
    {
        // Toggle, Button and TMP_InputField each have their own case before the broader ones. A
        // string is matched before IEnumerable, so text is not split into characters.
        switch (value)
        {
            case null:
                return "null";
            case GameObject screen:
                return screen.name + (screen.activeSelf ? " active" : " inactive");
            case Toggle toggle:
                return toggle.name + (toggle.isOn ? " on" : " off") + (toggle.interactable ? ", can be changed" : ", locked")
                    + (toggle.GetComponentsInChildren<Image>().First(image => image.name == "img").enabled ? ", img shown" : ", img hidden");
            case TextMeshProUGUI text:
                return "\"" + text.text + "\" " + text.color + (text.enabled ? string.Empty : " hidden");
            case Button button:
                return button.name + (button.enabled ? " enabled" : " disabled") + ", text " + Show(button.GetComponentInChildren<TextMeshProUGUI>());
            case TMP_InputField field:
                return "\"" + field.text + "\"" + (field.gameObject.activeSelf ? string.Empty : " hidden");
            case Image image:
                return image.color.ToString();
            case string text:
                return text;
            case IEnumerable items:
                // Each item goes back through Show, so an array of enum values prints as their
                // names separated by commas.
                return string.Join(", ", items.Cast<object>().Select(Show));
            default:
                return value.ToString();
        }
    }
}
