// The host's commands: what the engine and the device would send the game (frames, input,
// clicks, application events), and two views of the game's state.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Turns one text line into one action on the running game, with any reply, including every error
/// message, written to the writer that the caller passes in.
/// </summary>
public static class Commands
{
    public static void Run(string line, TextWriter output)
    {
        // Everything after the first '#' is dropped, and the rest is split on spaces or tabs with
        // empty entries removed. So "frames  3 # warm up" gives ["frames", "3"], and a blank or
        // comment-only line gives no words and returns at once.
        string[] words = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // A missing argument reads as "", so parsing it as a number throws a FormatException and
        // the line is reported as unreadable.
        string arg(int i) => i < words.Length ? words[i] : "";
        // The invariant culture makes "1.5" read as one and a half on any machine locale.
        float num(int i) => float.Parse(arg(i), CultureInfo.InvariantCulture);
        try
        {
            switch (words[0])
            {
                case "frames":
                    // "frames 3" runs three frames; a count of zero or below runs none.
                    for (int i = int.Parse(arg(1)); i > 0; i--) Engine.RunFrame();
                    return;
                case "key":
                    // The key must be a KeyCode member name, and an unknown name throws
                    // ArgumentException. Any third word other than "down" releases the key.
                    Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), arg(1)), arg(2) == "down");
                    return;
                case "mouse":
                    Input.SetMouse(new Vector3(num(1), num(2), 0), arg(3) == "down");
                    return;
                case "touch":
                    // "touch off" clears the touch with null; any other form needs two numbers for
                    // the position.
                    Input.SetTouch(arg(1) == "off" ? (Vector2?)null : new Vector2(num(1), num(2)));
                    return;
                case "click":
                    Click(arg(1), output);
                    return;
                case "spawn":
                    Spawn(arg(1), num(2), num(3), output);
                    return;
                case "app":
                    // Each pair maps to one message: "pause" sends true and "resume" false, and
                    // "focus" sends true and "blur" false.
                    if (arg(1) == "pause" || arg(1) == "resume") Engine.Broadcast("OnApplicationPause", arg(1) == "pause");
                    else if (arg(1) == "focus" || arg(1) == "blur") Engine.Broadcast("OnApplicationFocus", arg(1) == "focus");
                    else output.WriteLine("unknown app event: " + arg(1));
                    return;
                case "state":
                    State(output);
                    return;
                case "texts":
                    foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) output.WriteLine(t.name + ": " + t.text);
                    return;
            }
            // Reached only when no case matched, since every case returns.
            output.WriteLine("unknown command: " + line.Trim());
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
        {
            // Only format, argument and overflow errors end up here; any other exception from a
            // command reaches the caller.
            output.WriteLine("cannot read: " + line.Trim());
        }
    }

    /// <summary>The active object of that name (or a path under it): its Button, or its pointer-down handler.</summary>
    public static void Click(string name, TextWriter output)
    {
        // The name is split at the first '/' only. So "Menu/Buttons/Play" looks up "Menu" with
        // GameObject.Find and then "Buttons/Play" as a path beneath it.
        string[] path = name.Split(new[] { '/' }, 2);
        GameObject go = GameObject.Find(path[0]);
        if (go != null && path.Length > 1) go = go.transform.Find(path[1])?.gameObject;
        // transform.Find can return an inactive child, so activity is checked again after the
        // lookup.
        if (go == null || !go.activeInHierarchy)
        {
            output.WriteLine("no active object named " + name);
            return;
        }
        Button button = go.GetComponent<Button>();
        IPointerDownHandler handler = go.GetComponent<IPointerDownHandler>();
        // A Button that is not interactable is reported as not taking a click. The pointer-down
        // handler is tried only when the object has no Button at all.
        if (button != null && button.interactable) button.onClick.Invoke();
        else if (button == null && handler != null) handler.OnPointerDown(new PointerEventData());
        else output.WriteLine(name + " does not take a click");
    }

    static void Spawn(string prefab, float dx, float dy, TextWriter output)
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // The prefab name is checked before the player. The offset is added to the player's
        // position with z kept at zero, so "spawn Coin 2 -1" places a Coin two units right of the
        // player and one below.
        if (!Scenes.prefabs.TryGetValue(prefab, out GameObject original)) output.WriteLine("no prefab named " + prefab);
        else if (player == null) output.WriteLine("no player to spawn by");
        else UnityEngine.Object.Instantiate(original, player.transform.position + new Vector3(dx, dy, 0), Quaternion.identity);
    }

    static void State(TextWriter output)
    {
        GameController gm = GameController.instance;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        // The tag "Slider" is the one Scenes gives the HUD's fuel bar.
        GameObject fuel = GameObject.FindGameObjectWithTag("Slider");
        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
        // Game values are printed only while a GameController instance exists; a missing fuel bar
        // or player shows as "-".
        if (gm != null)
            output.WriteLine("period: " + gm.currentGamePeriod + ", score: " + gm.score + ", coins: " + gm.coins
                + ", fuel: " + (fuel != null ? fuel.GetComponent<Slider>().value.ToString("F1", CultureInfo.InvariantCulture) : "-")
                + ", height: " + (player != null ? player.transform.position.y.ToString("F2", CultureInfo.InvariantCulture) : "-"));
        output.WriteLine("time scale: " + Time.timeScale + ", time: " + Time.time.ToString("F2", CultureInfo.InvariantCulture));
        if (SaveLoadData.instance != null) output.WriteLine("save: " + JsonUtility.ToJson(SaveLoadData.instance.data));
    }

    /// <summary>Waits for the save file that SaveLoadData writes on its thread.</summary>
    public static void WaitForSave()
    {
        // Reads the private "thread" field by reflection and joins it, so the caller blocks until
        // the save finishes. When no thread is stored, the null check skips the join.
        FieldInfo field = typeof(SaveLoadData).GetField("thread", BindingFlags.Instance | BindingFlags.NonPublic);
        if (SaveLoadData.instance != null) (field.GetValue(SaveLoadData.instance) as Thread)?.Join();
    }
}
