/*
 * The Unity player's part: builds the scene, steps the engine stand-in's loop at 30 frames a second and
 * carries out the session commands (open, tap, swipe, key, wait, answer, send, pause, resume, set, show,
 * cell).
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using AVAndroidInterface;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Commands act on scene objects found by name or type; the instance holds only the writer that
/// show prints to.
/// </summary>
public class Session
{
    /// <summary>
    /// wait converts seconds to frames with this value.
    /// </summary>
    private const float FrameTime = 1f / 30f;
    // A cell's cars cross it from -3 to 3, and its collision areas span as much.
    private const float CellLength = 6f;

    /// <summary>
    /// This is the cell made by the last cell command; it is static so Step can move its cars.
    /// </summary>
    private static GameObject m_Cell;
    private readonly TextWriter m_Output;

    public Session(TextWriter output)
    {
        m_Output = output;
        // The engine loop is reset before the scene is built, and one frame passes before any
        // command.
        PlayerLoop.Reset();
        Scene.Build();
        Step(1);
    }

    public static void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Step(FrameTime);
            if (m_Cell != null)
            {
                // The level code, which this code does not hold, moves the cell's cars every frame.
                m_Cell.GetComponent<CarSceneryObjectManager>().OnUpdate();
            }
        }
    }

    public void Run(string line)
    {
        // A '#' starts a comment only at the start of a line or after a space. The leading space
        // lets a '#' at the start match, and the match index in the padded line is where the space
        // before '#' sits in the real line. So "tap A #x" is cut to "tap A ", and "a#b" stays
        // whole.
        int comment = (" " + line).IndexOf(" #");
        if (comment >= 0)
        {
            line = line.Substring(0, comment);
        }
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // rest keeps the inner spaces after the command word, so tap and show can take paths whose
        // names hold spaces, such as Green Background.
        string rest = line.Trim().Substring(words[0].Length).Trim();

        switch (words[0])
        {
            case "open": Open(words[1]); break;
            case "tap": Tap(rest); break;
            case "swipe": Swipe(words[1], words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 40); break;
            case "key": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1])); break;
            // wait 1 gives round(30) - 1 = 29 frames here, plus the one after the switch, 30 in
            // all. wait 0.02 gives round(0.6) - 1 = 0, leaving just that one frame.
            case "wait": Step((int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / FrameTime) - 1); break;
            case "answer": Dialogs.Answer(words[1] == "yes"); break;
            case "send": Send(words); break;
            case "pause": PlayerLoop.SendApplicationPause(true); break;
            case "resume": PlayerLoop.SendApplicationPause(false); break;
            case "set": Set(words[1], words[2]); break;
            case "show": Show(rest); break;
            case "cell": Cell(words); break;
            default: throw new ArgumentException("unknown command: " + words[0]);
        }
        // Every command that does not throw takes at least this one frame; a command that throws
        // skips it.
        Step(1);
    }

    public void End()
    {
        // Prefs are saved once, when input runs out, so values written during the session persist.
        PlayerPrefs.Save();
    }

    private static Type GameType(string name)
    {
        // Names resolve only in the game assembly and must be full type names.
        return Scene.GameAssembly.GetType(name) ?? throw new ArgumentException("no class " + name);
    }

    private static void Open(string menuClass)
    {
        IMenu menu = (IMenu)Object.FindObjectOfType(GameType(menuClass));
        if (menu is MenuPlay)
        {
            // The main menu's play button, which this code does not hold, starts a run first.
            NMenuManager.Manager.RestartGame();
        }
        NMenuManager.Manager.DisplayMenu(menu);
    }

    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The first segment must name a root object. Later segments are searched below the
        // previous match at any depth, so A/C finds C even when it sits under A/B.
        GameObject found = PlayerLoop.RootObjects.FirstOrDefault(go => go.name == names[0]);
        for (int i = 1; found != null && i < names.Length; i++)
        {
            found = FindDescendant(found.transform, names[i]);
        }
        return found ?? throw new ArgumentException("nothing at " + path);
    }

    private static GameObject FindDescendant(Transform parent, string name)
    {
        // Direct children win over deeper matches. Otherwise each child's subtree is searched
        // depth-first in child order, and the first hit is returned.
        foreach (Transform child in parent)
        {
            if (child.name == name)
            {
                return child.gameObject;
            }
        }
        foreach (Transform child in parent)
        {
            GameObject found = FindDescendant(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static void Tap(string path)
    {
        GameObject target = Find(path);
        // A target under a hidden parent counts as hidden too, since activeInHierarchy checks
        // every ancestor.
        if (!target.activeInHierarchy)
        {
            throw new InvalidOperationException(path + " is not on screen");
        }
        target.SendMessage("OnClick");
    }

    private static void Swipe(string direction, float pixels)
    {
        // The touch begins at screen centre, moves four steps one frame apart, and ends on the
        // frame Run steps afterwards. swipe left 40 ends 160 pixels left of centre.
        Vector2 step = direction == "left" ? new Vector2(-pixels, 0) : direction == "right" ? new Vector2(pixels, 0)
            : direction == "up" ? new Vector2(0, pixels) : direction == "down" ? new Vector2(0, -pixels)
            : throw new ArgumentException("no swipe direction " + direction);
        Vector2 position = new Vector2(Screen.width / 2f, Screen.height / 2f);
        Input.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Began, tapCount = 1 });
        Step(1);
        for (int i = 0; i < 4; i++)
        {
            position += step;
            Input.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Moved, tapCount = 1 });
            Step(1);
        }
        Input.SetTouches(new Touch { fingerId = 0, position = position, phase = TouchPhase.Ended, tapCount = 1 });
    }

    private static void Send(string[] words)
    {
        if (words[1] == "AVInAppUnity" && words[2] == "PurchaseNotification")
        {
            // Billing answers unpaid here: the start grants no purchase.
            throw new InvalidOperationException("refused: billing answers unpaid");
        }
        string argument = words.Length > 3 ? string.Join(" ", words.Skip(3)) : string.Empty;
        // bool.TryParse accepts true or false in any case. Only such an argument goes straight to
        // the object at path words[1] as a bool; anything else travels as a string through
        // UnityPlayer.UnitySendMessage, empty when no argument is given.
        if (bool.TryParse(argument, out bool flag))
        {
            // What the gameplay would call, such as the player's death: GamePlayer KillPlayer false.
            Find(words[1]).SendMessage(words[2], flag);
            return;
        }
        UnityPlayer.UnitySendMessage(words[1], words[2], argument);
    }

    // The level code, which this code does not hold, puts the player in the next cell along the street.
    private static void Cell(string[] words)
    {
        enCellDir direction = (enCellDir)Enum.Parse(typeof(enCellDir), words[1]);
        // Each step is one cell length along an axis: North is +z, South -z, East +x, and anything
        // else -x. From a cell at (0,0,6), North gives (0,0,12).
        Vector3 step = direction == enCellDir.North ? new Vector3(0, 0, CellLength)
            : direction == enCellDir.South ? new Vector3(0, 0, -CellLength)
            : direction == enCellDir.East ? new Vector3(CellLength, 0, 0) : new Vector3(-CellLength, 0, 0);
        stCell cell = new stCell
        {
            CellDirection = direction,
            CellPosition = (GameData.PlayerCurrentCell != null ? GameData.PlayerCurrentCell.CellPosition : Vector3.zero) + step,
            CellType = words.Length > 2 ? (enCellType)Enum.Parse(typeof(enCellType), words[2]) : enCellType.Normal,
        };
        // Only one cell lives at a time: the previous clone is destroyed before the new one is
        // placed.
        Object.Destroy(m_Cell);
        m_Cell = (GameObject)Object.Instantiate(Resources.Load("Prefabs/Cell"));
        m_Cell.transform.position = cell.CellPosition;
        GameData.PlayerCurrentCell = cell;
        // The optional fourth word is passed to OnConstruct as an int, or 0 when it is absent.
        m_Cell.GetComponent<CarSceneryObjectManager>().OnConstruct(words.Length > 3 ? int.Parse(words[3]) : 0, cell);
    }

    // The object holding the member that target names (null for a static member): Class.member, path.member
    // (a widget's), or owner.member.index.member for an element of an array member.
    private static object Owner(string target, out MemberInfo info)
    {
        // The target is split at the last dot. For MenuCostume.tokenObjects.2.name, the owner ends
        // in an index, so element 2 of that array holds name. A path with '/' takes the first
        // component on the object that has the member. A bare class name uses its static member
        // when one exists, and otherwise the first live instance from FindObjectOfType.
        int dot = target.LastIndexOf('.');
        string owner = target.Substring(0, dot);
        string member = target.Substring(dot + 1);
        int ownerDot = owner.LastIndexOf('.');
        object instance = null;
        Type type;
        if (int.TryParse(owner.Substring(ownerDot + 1), out int index))
        {
            instance = ((Array)Value(owner.Substring(0, ownerDot))).GetValue(index);
            type = instance.GetType();
        }
        else if (owner.Contains('/'))
        {
            instance = Find(owner).GetComponents<Component>().First(c => c.GetType().GetMember(member).Length > 0);
            type = instance.GetType();
        }
        else
        {
            type = GameType(owner);
            if (type.GetMember(member, BindingFlags.Public | BindingFlags.Static).Length == 0)
            {
                instance = Object.FindObjectOfType(type);
            }
        }
        // The first member found under that name is used, whether field or property.
        info = type.GetMember(member)[0];
        return instance;
    }

    private static object Value(string target)
    {
        object instance = Owner(target, out MemberInfo info);
        // Anything that is not a field is read as a property.
        return info is FieldInfo field ? field.GetValue(instance) : ((PropertyInfo)info).GetValue(instance);
    }

    private static void Set(string target, string value)
    {
        object instance = Owner(target, out MemberInfo info);
        Type valueType = info is FieldInfo field ? field.FieldType : ((PropertyInfo)info).PropertyType;
        // Enums parse by name. Other values go through Convert.ChangeType with the invariant
        // culture, so an int member set to 500 stores the int 500, and decimals take a '.'.
        object converted = valueType.IsEnum ? Enum.Parse(valueType, value) : Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture);
        if (info is FieldInfo f)
        {
            f.SetValue(instance, converted);
        }
        else
        {
            ((PropertyInfo)info).SetValue(instance, converted);
        }
    }

    private void Show(string path)
    {
        // A dot means a member value, printed on one line after the path; otherwise an object tree
        // is printed.
        if (path.Contains('.'))
        {
            m_Output.WriteLine(path + " " + Convert.ToString(Value(path), CultureInfo.InvariantCulture));
            return;
        }
        StringBuilder text = new StringBuilder();
        if (!path.Contains('/'))
        {
            // With no slash, every root of that name is described, or all roots when the path is
            // empty.
            foreach (GameObject root in PlayerLoop.RootObjects.Where(go => path.Length == 0 || go.name == path))
            {
                Describe(root.transform, 0, text);
            }
        }
        else
        {
            Describe(Find(path).transform, 0, text);
        }
        // An open dialog is reported after the tree.
        if (Dialogs.IsShowingDialog())
        {
            text.AppendLine("dialog: " + Dialogs.CurrentTitle + " | " + Dialogs.CurrentMessage);
        }
        m_Output.Write(text.ToString());
    }

    private static void Describe(Transform transform, int depth, StringBuilder text)
    {
        // An inactive object and its whole subtree are left out.
        if (!transform.gameObject.activeInHierarchy)
        {
            return;
        }
        Vector3 p = transform.localPosition;
        // Each depth adds two spaces, and the local position shows at most two decimals, e.g.
        // Panel (0, 1.5, 0). Label newlines are written as a backslash and n, so each object stays
        // on one line.
        text.Append(new string(' ', depth * 2)).Append(transform.name)
            .Append(string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##}, {2:0.##})", p.x, p.y, p.z));
        UILabel label = transform.GetComponent<UILabel>();
        if (label != null)
        {
            text.Append(" \"").Append(label.text?.Replace("\n", "\\n")).Append('"');
        }
        UISprite sprite = transform.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            text.Append(" [").Append(sprite.spriteName).Append(']');
        }
        text.AppendLine();
        foreach (Transform child in transform)
        {
            Describe(child, depth + 1, text);
        }
    }
}
