// The start program's command reader: one command a line (see README), each driving the engine
// stand-in's frame loop as the host would.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PlayerLoop;
using UnityEngine.UI;

/// <summary>
/// Runs the command reader's per-line work: each method turns one typed command into pointer, key,
/// axis or contact input and then advances the frame loop so the game's scripts react. Hovered is
/// the only state kept between commands.
/// </summary>
public static class Commands
{
    /// <summary>
    /// The object the pointer was last moved onto by hover, kept between commands so the next hover
    /// can send it the leave messages first; null means the pointer is over nothing.
    /// </summary>
    static GameObject Hovered;

    /// <summary>
    /// Each frame is one FrameLoop.RunFrame call; a count of zero or less runs none.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            FrameLoop.RunFrame();
        }
    }

    public static void Run(string line)
    {
        // Splitting drops repeated spaces, so words holds only non-empty words; blank lines and
        // lines whose first word starts with # do nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // rest is everything after the command word with its inner spaces kept, so a quoted name
        // containing spaces survives.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        string last = words[words.Length - 1];
        // quote is the index of the closing quote when rest opens with one; with no closing quote
        // IndexOf gives -1 and the line is parsed as unquoted.
        int quote = rest.StartsWith("\"") ? rest.IndexOf('"', 1) : -1;
        // Example: ui "Start Button" 1 gives name Start Button and value 1; ui Volume 0.5 gives
        // name Volume and value 0.5; ui Play gives name Play and an empty value. An unquoted name
        // of several words with no value loses its last word to the value, so such names need
        // quotes.
        string name = quote > 0 ? rest.Substring(1, quote - 1) : words.Length > 2 ? rest.Substring(0, rest.Length - last.Length).Trim() : rest;
        string value = quote > 0 ? rest.Substring(quote + 1).Trim() : words.Length > 2 ? last : "";
        switch (words[0])
        {
            case "key":
                // An unknown key name makes Enum.Parse throw ArgumentException, which Program
                // reports; the one frame after the press lets scripts read it through GetKeyDown.
                Input.PressKey(Enum.Parse<KeyCode>(last));
                Frames(1);
                break;
            case "axis":
                // The axis value is only stored and no frame runs, so it takes effect on the next
                // frame some later command runs.
                Input.SetAxis(name, Number(last));
                break;
            case "mouse":
                // Takes x then y in screen pixels; no frame runs.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "click":
                // Press and release get a frame each, so GetMouseButtonDown and GetMouseButtonUp
                // are seen in separate frames.
                Input.PressButton(int.Parse(last));
                Frames(1);
                Input.ReleaseButton(int.Parse(last));
                Frames(1);
                break;
            case "ui":
                // An empty value is passed as null, which Click turns into an unchecked Toggle and
                // an empty InputField.
                Click(name, value.Length > 0 ? value : null);
                break;
            case "hover":
                // hover with no name moves the pointer off whatever it was over.
                Hover(rest.Length > 0 ? Object(rest) : null);
                Frames(1);
                break;
            case "touch":
            case "enter":
            case "stay":
            case "exit":
                // Each object name here is a single word; a line with fewer than three words
                // throws IndexOutOfRangeException, which Program reports.
                Contact(words[0], Object(words[1]), Object(words[2]));
                Frames(1);
                break;
            case "run":
                Frames(int.Parse(last));
                break;
            case "show":
                // With a name it prints that object's state; without one, the non-empty Text of
                // every active object.
                Console.Write(rest.Length > 0 ? Show(Object(rest)) : ShowTexts());
                break;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
    }

    static float Number(string word)
    {
        // The invariant culture makes 0.5 parse the same whatever the machine's locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Object(string name)
    {
        // Quotes at either end are stripped, so names may be given quoted or not; an unknown name
        // throws ArgumentException, which Program prints before reading the next line.
        GameObject found = Scene.Find(name.Trim('"'));
        if (found == null)
        {
            throw new ArgumentException("no object named " + name);
        }
        return found;
    }

    // A pointer click on a UI object; on an inventory slot, on the item in it.
    static void Click(string name, string value)
    {
        GameObject target = Object(name);
        Vector3 at = target.transform.position;
        // Positions are taken as screen pixels on a 1920 by 1080 screen: an object at (2000, 500),
        // or one inactive in the hierarchy, is reported and no frame runs.
        if (!target.activeInHierarchy || at.x < 0 || at.x > 1920 || at.y < 0 || at.y > 1080)
        {
            Console.WriteLine(name + " is not on screen");
            return;
        }
        // What has just come on screen is shown for a frame before a person can click it.
        foreach (Component c in target.components)
        {
            // At most one frame runs here, however many of the object's scripts have not started.
            if (c is MonoBehaviour b && !b.started)
            {
                Frames(1);
                break;
            }
        }
        // A slot takes the click itself only when empty; a filled slot passes it to its item's
        // InventoryItemScript.
        InventorySlotScript slot = target.GetComponent<InventorySlotScript>();
        if (slot != null)
        {
            if (slot.Item != null)
            {
                Call(name, slot.Item.GetComponent<InventoryItemScript>().OnPointerClick);
            }
            else
            {
                Call(name, slot.OnPointerClick);
            }
        }
        else if (target.GetComponent<Button>() != null && !target.GetComponent<Button>().interactable)
        {
            Console.WriteLine(name + " is not interactable");
            return;
        }
        else
        {
            // Control values are set before the wired action runs, so the handler reads the new
            // value; a Toggle turns on only for 1 or true, and any other value turns it off.
            if (target.GetComponent<Toggle>() != null)
            {
                target.GetComponent<Toggle>().isOn = value == "1" || value == "true";
            }
            if (target.GetComponent<Slider>() != null)
            {
                target.GetComponent<Slider>().value = Number(value);
            }
            if (target.GetComponent<InputField>() != null)
            {
                target.GetComponent<InputField>().text = value ?? "";
            }
            // Scene.Wired gives the action tied to this object, if any; an object with none only
            // gets its control value set.
            if (Scene.Wired.TryGetValue(target, out Action call))
            {
                Call(name, call);
            }
        }
        // Every click that gets past the checks above is followed by one frame, even when its
        // handler threw, so its effects can play out.
        Frames(1);
    }

    // An exception from a UI event is printed and the game goes on, as in the engine.
    static void Call(string name, Action call)
    {
        try
        {
            call();
        }
        catch (Exception e)
        {
            Console.WriteLine("Exception in " + name + " click: " + e);
        }
    }

    static void Hover(GameObject target)
    {
        // The old object is left before the new one is entered, so hovering B after A gives A its
        // exit messages first; hovering the same object again sends it exit and then enter.
        if (Hovered != null)
        {
            FrameLoop.Tell(Hovered, "OnMouseExit");
            ItemUnder(Hovered)?.OnPointerExit();
        }
        Hovered = target;
        EventSystem.PointerOver = target;
        if (target != null)
        {
            FrameLoop.Tell(target, "OnMouseEnter");
            ItemUnder(target)?.OnPointerEnter();
        }
    }

    static InventoryItemScript ItemUnder(GameObject target)
    {
        // A slot stands for the item in it: a filled slot gives its item's script and an empty one
        // gives null; any other object gives its own InventoryItemScript, or null.
        InventorySlotScript slot = target.GetComponent<InventorySlotScript>();
        if (slot != null)
        {
            return slot.Item != null ? slot.Item.GetComponent<InventoryItemScript>() : null;
        }
        return target.GetComponent<InventoryItemScript>();
    }

    static void Contact(string kind, GameObject a, GameObject b)
    {
        // Both objects must be active; when neither is, the message names the first.
        if (!a.activeInHierarchy || !b.activeInHierarchy)
        {
            Console.WriteLine("no contact: " + (a.activeInHierarchy ? b.name : a.name) + " is not on screen");
            return;
        }
        // Each side gets the message about the other, so the scripts on both objects react to the
        // one contact.
        foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) })
        {
            if (kind == "touch")
            {
                FrameLoop.Tell(self, "OnCollisionEnter2D", FrameLoop.Contact(self, other));
            }
            else
            {
                // Any kind other than enter or stay is taken as exit; Run passes only enter, stay
                // or exit here.
                string message = kind == "enter" ? "OnTriggerEnter2D" : kind == "stay" ? "OnTriggerStay2D" : "OnTriggerExit2D";
                // Trigger messages carry the other object's Collider2D; an object without one gets
                // a BoxCollider2D added, which stays on it afterwards.
                FrameLoop.Tell(self, message, other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>());
            }
        }
    }

    static string ShowTexts()
    {
        StringBuilder shown = new StringBuilder();
        // Objects come in hierarchy order; line breaks print as | so each text stays on one output
        // line.
        foreach (GameObject go in GameObject.AllActive())
        {
            if (go.GetComponent<Text>() != null && go.GetComponent<Text>().text.Length > 0)
            {
                shown.AppendLine(go.name + ": " + go.GetComponent<Text>().text.Replace("\n", " | "));
            }
        }
        return shown.ToString();
    }

    // The object as the inspector shows it: its state and its scripts' public and serialized fields.
    public static string Show(GameObject go)
    {
        StringBuilder shown = new StringBuilder();
        // Only the rotation's z angle, in degrees, is printed.
        shown.AppendLine(go.name + ": active " + go.activeInHierarchy + ", position " + go.transform.position
            + ", rotation " + go.transform.eulerAngles.z.ToString("0.##") + ", scale " + go.transform.localScale);
        if (go.GetComponent<SpriteRenderer>() != null)
        {
            shown.AppendLine("  colour " + go.GetComponent<SpriteRenderer>().color);
        }
        if (go.GetComponent<RawImage>() != null)
        {
            shown.AppendLine("  colour " + go.GetComponent<RawImage>().color);
        }
        if (go.GetComponent<Rigidbody2D>() != null)
        {
            shown.AppendLine("  velocity " + go.GetComponent<Rigidbody2D>().velocity);
        }
        if (go.GetComponent<AudioSource>() != null)
        {
            shown.AppendLine("  playing " + go.GetComponent<AudioSource>().isPlaying + ", volume " + Value(go.GetComponent<AudioSource>().volume));
        }
        if (go.GetComponent<Camera>() != null)
        {
            shown.AppendLine("  orthographicSize " + Value(go.GetComponent<Camera>().orthographicSize));
        }
        foreach (Component c in go.components)
        {
            if (c is MonoBehaviour)
            {
                shown.AppendLine("  " + c.GetType().Name);
                // DeclaredOnly limits the list to fields the script's own class declares; fields
                // inherited from a base class are not shown.
                foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Private fields appear only when marked with SerializeField.
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                    {
                        shown.AppendLine("    " + field.Name + " = " + Value(field.GetValue(c)));
                    }
                }
            }
        }
        return shown.ToString();
    }

    static string Value(object value)
    {
        // An engine object prints its name, or null once destroyed, because its bool conversion is
        // false then.
        if (value is UnityEngine.Object o)
        {
            return o ? o.name : "null";
        }
        // A string is an IEnumerable of chars, so it is excluded here to print as text rather than
        // as a list of letters.
        if (value is IEnumerable list && !(value is string))
        {
            StringBuilder items = new StringBuilder();
            foreach (object item in list)
            {
                items.Append(items.Length > 0 ? ", " : "").Append(Value(item));
            }
            return "[" + items + "]";
        }
        // Example: an AllResourceStorage prints as {EnergyStorage = {Value = 1.5}, MetalStorage =
        // {Value = 0}, IceStorage = {Value = 0}}; only public fields are listed.
        if (value != null && value.GetType().IsDefined(typeof(SerializableAttribute), false) && !value.GetType().IsPrimitive && !(value is string) && !value.GetType().IsEnum)
        {
            StringBuilder fields = new StringBuilder();
            foreach (FieldInfo field in value.GetType().GetFields())
            {
                fields.Append(fields.Length > 0 ? ", " : "").Append(field.Name + " = " + Value(field.GetValue(value)));
            }
            return "{" + fields + "}";
        }
        if (value is float f)
        {
            // Floats keep up to two decimals, so 0.333 prints as 0.33 and 2 prints as 2.
            return f.ToString("0.##", CultureInfo.InvariantCulture);
        }
        return value == null ? "null" : value.ToString();
    }
}
