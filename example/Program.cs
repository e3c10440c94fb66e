// The start: does the engine's part. It builds the scenes (Scenes.cs), loads "Login" and reads one
// command a line from standard input; each command but wait, show and quit is followed by a frame.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Boot();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e);
            }
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string rest = words.Length > 2 ? line.Substring(line.IndexOf(words[1]) + words[1].Length + 1) : string.Empty;
        switch (words[0])
        {
            case "wait":
                Engine.Run(Number(words[1]));
                return;
            case "show":
                Show();
                return;
            case "quit":
                Engine.quit = true;
                return;
            case "click":
                Click(words[1], words.Skip(2).ToArray());
                break;
            case "type":
                Find(words[1]).GetComponent<Text>().text = rest;
                break;
            case "set":
                Set(words[1], words[2]);
                break;
            case "press":
                Find(words[1]).GetComponents<IPointerDownHandler>().ToList().ForEach(h => h.OnPointerDown(new PointerEventData()));
                break;
            case "drop":
                Find(words[1]).GetComponents<IDropHandler>().ToList().ForEach(h => h.OnDrop(new PointerEventData()));
                break;
            case "key":
                Engine.keys.Add(Enum.Parse<KeyCode>(words[1]));
                break;
            case "join":
                PhotonNetwork.AddPlayer(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
                break;
            case "open":
                PhotonNetwork.OpenRoom(words[1]);
                break;
            default:
                Console.WriteLine("unknown command " + words[0]);
                return;
        }
        Engine.Frame();
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    static Type TypeNamed(string name)
    {
        return typeof(Lobby).Assembly.GetTypes().First(t => t.Name == name);
    }

    // The active component of that type.
    static Component Active(Type type)
    {
        return Engine.ActiveComponents<Component>().First(type.IsInstanceOfType);
    }

    // What a button does: calls the public method on the active component of that type, unless the
    // buttons wired to it are all hidden, or the shown one is not interactable.
    static void Click(string target, string[] args)
    {
        Button[] wired = Engine.objects.SelectMany(g => g.GetComponents<Button>()).Where(b => b.onClick == target).ToArray();
        Button button = wired.FirstOrDefault(b => b.gameObject.activeInHierarchy);
        if (wired.Length > 0 && (button == null || !button.interactable))
        {
            Console.WriteLine("the button " + (button ?? wired[0]).gameObject.name + (button == null ? " is hidden" : " is off"));
            return;
        }
        string[] names = target.Split('.');
        Component component = Active(TypeNamed(names[0]));
        MethodInfo method = component.GetType().GetMethods().First(m => m.Name == names[1] && m.GetParameters().Length == args.Length);
        method.Invoke(component, method.GetParameters().Select((p, i) => Convert(args[i], p.ParameterType)).ToArray());
    }

    // A slider's value or a toggle's tick by object name, else a field as the inspector sets it;
    // the purchase check is no field to set.
    static void Set(string target, string value)
    {
        if (target == "InventoryController.paidVersion")
        {
            Console.WriteLine("paidVersion is a purchase check: it stays off");
            return;
        }
        GameObject go = GameObject.Find(target);
        if (go != null && go.GetComponent<Slider>() != null)
        {
            go.GetComponent<Slider>().value = Number(value);
            return;
        }
        if (go != null)
        {
            go.GetComponent<Toggle>().isOn = bool.Parse(value);
            return;
        }
        string[] names = target.Split('.');
        FieldInfo field = TypeNamed(names[0]).GetField(names[1]);
        field.SetValue(field.IsStatic ? null : Active(field.DeclaringType), Convert(value, field.FieldType));
    }

    // Text as the parameter's type: a number, a bool, "x,y,z" for a Vector3, or an object's name for a component.
    static object Convert(string text, Type type)
    {
        if (type == typeof(Vector3))
        {
            float[] xyz = text.Split(',').Select(Number).ToArray();
            return new Vector3(xyz[0], xyz[1], xyz[2]);
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return Find(text).GetComponents<Component>().First(type.IsInstanceOfType);
        }
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // Each active object of the scene with its text, sprite, fill, interactable or value, and its
    // position away from the origin.
    static void Show()
    {
        foreach (GameObject go in Engine.objects.Where(g => g.activeInHierarchy))
        {
            string shown = go.name;
            foreach (Component c in go.GetComponents<Component>())
            {
                switch (c)
                {
                    case Text text when text.enabled:
                        shown += " \"" + text.text + "\"";
                        break;
                    case Image image when image.enabled:
                        shown += image.sprite != null ? " sprite " + image.sprite.name : string.Empty;
                        shown += image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
                        break;
                    case Slider slider:
                        shown += " value " + slider.value.ToString(CultureInfo.InvariantCulture);
                        break;
                    case Toggle toggle:
                        shown += toggle.isOn ? " on" : " off";
                        break;
                    case Selectable selectable when !selectable.interactable:
                        shown += " (not interactable)";
                        break;
                    case Canvas canvas when !canvas.enabled:
                        shown += " (canvas off)";
                        break;
                }
            }
            if (!go.transform.position.Equals(new Vector3()))
            {
                shown += " at " + go.transform.position;
            }
            Console.WriteLine(shown);
        }
    }
}
