/*
 * Runs the game from console commands. Main registers the two scenes, loads scene 0, then passes
 * each input line to Command until input ends or a script asks to quit. Command turns a line into
 * Input settings or a direct button or input-field call, runs one or more engine frames through
 * Frames, and returns PrintScreen's text. PrintScreen lists each shown text whose visible part
 * changed since it was last printed, then each player's position, heading and pitch, then the GL
 * drawings of the last frame. Shown decides what counts as on screen, both for printing and for
 * the type and button commands.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using TMPro;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. Reads one command a line, plays it through the engine's
/// stand-in and prints what the screen would show.
/// </summary>
public static class Host
{
    /// <summary>
    /// The text last printed for each text component, kept across commands so that each screen
    /// lists only what changed.
    /// </summary>
    static Dictionary<TMP_Text, string> s_printed = new Dictionary<TMP_Text, string>();

    public static void Main()
    {
        // Register must come first, since LoadScene runs the builder at index 0 of Engine.Scenes
        // (the menu).
        Scenes.Register();
        Engine.LoadScene(0);
        string line;
        // The loop stops when input ends (ReadLine gives null) or when a script has called
        // Application.Quit during the last command.
        while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null)
        {
            System.Console.Write(Command(line));
        }
    }

    // Plays one command and returns the screen after it
    public static string Command(string _line)
    {
        // Splits into at most two parts, so "rest" keeps its spaces for type and button. For
        // example, "button Start" gives the word "button" and the rest "Start".
        string[] words = _line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        // Empty entries are dropped, so "move 0  1 30" still gives three arguments. A missing
        // argument throws IndexOutOfRangeException, which the catch below turns into "could not
        // read".
        string[] args = rest.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "wait":
                    // A count of 0 or below runs no frame, but the screen is still printed.
                    Frames(int.Parse(args[0]), null);
                    break;
                case "press":
                    // Case is ignored, so "press tab" gives KeyCode.Tab. The key is parsed before
                    // any frame runs, so an unknown name fails without changing the game.
                    KeyCode key = System.Enum.Parse<KeyCode>(args[0], true);
                    // The key is set inside the frame callback because Input.EndFrame clears every
                    // key at the end of each frame, so the key counts as down for that one frame
                    // only.
                    Frames(1, () => Input.PressKey(key));
                    break;
                case "click":
                    Frames(1, () => Input.PressMouseButton(0));
                    break;
                case "rclick":
                    // X is the screen centre (960) and Y is a fraction of the height. For example,
                    // "rclick 0.25" puts the mouse at height 270. EndFrame does not clear
                    // mousePosition, so the mouse stays there for later frames.
                    Input.mousePosition = new Vector3(Screen.width / 2f, Number(args[0]) * Screen.height);
                    Frames(1, () => Input.PressMouseButton(1));
                    break;
                case "move":
                case "look":
                    // Move drives Horizontal and Vertical, and look drives Mouse X and Mouse Y.
                    // Both axes are set again before every frame because they are cleared after
                    // each one, so "look 2 0 10" holds Mouse X at 2 for ten frames.
                    string h = words[0] == "move" ? "Horizontal" : "Mouse X";
                    string v = words[0] == "move" ? "Vertical" : "Mouse Y";
                    float x = Number(args[0]);
                    float y = Number(args[1]);
                    Frames(int.Parse(args[2]), () => { Input.SetAxis(h, x); Input.SetAxis(v, y); });
                    break;
                case "type":
                    // Takes the first input field that Shown accepts; returns early if none is
                    // shown.
                    TMP_InputField field = System.Array.Find(Object.FindObjectsOfType<TMP_InputField>(), _f => Shown(_f.transform));
                    if (field == null) return "no input field is open\n";
                    field.text = rest;
                    // The value is set and onEndEdit is fired with the whole rest, as if typed and
                    // confirmed. One frame then runs so the reaction appears.
                    field.onEndEdit.Invoke(rest);
                    Frames(1, null);
                    break;
                case "button":
                    // Scenes.Buttons holds only the loaded scene's buttons, and a button is
                    // refused unless the object it belongs to is shown. For example, perk buttons
                    // are refused while the stats panel is inactive.
                    if (!Scenes.Buttons.TryGetValue(rest, out var button) || !Shown(button.shows.transform)) return "no button " + rest + " is shown\n";
                    button.click();
                    Frames(1, null);
                    break;
                default:
                    // Any other word, including an empty line, gives this help text and runs no
                    // frame.
                    return "commands: wait N, press KEY, click, rclick Y, move H V N, look X Y N, type TEXT, button NAME\n";
            }
        }
        catch (System.Exception _e) when (_e is System.FormatException || _e is System.IndexOutOfRangeException || _e is System.ArgumentException)
        {
            return "could not read: " + _line + "\n";
        }
        // The screen is printed only after a command that was read and played.
        return PrintScreen();
    }

    static float Number(string _s)
    {
        // The invariant culture makes "0.5" read the same under any system locale.
        return float.Parse(_s, CultureInfo.InvariantCulture);
    }

    static void Frames(int _count, System.Action _input)
    {
        // The loop stops as soon as a frame requests quit, so no frame runs after
        // Application.Quit.
        for (int i = 0; i < _count && !Engine.QuitRequested; i++)
        {
            // Input is applied before each frame because Engine.Frame clears it at the end of that
            // frame.
            _input?.Invoke();
            Engine.Frame();
        }
    }

    // Active, and under no CanvasGroup at alpha 0
    static bool Shown(Transform _t)
    {
        // activeInHierarchy already covers inactive parents. The loop then checks the object
        // itself and every ancestor for a CanvasGroup. Only an alpha of exactly 0 hides, so a
        // half-faded panel still counts as shown.
        if (!_t.gameObject.activeInHierarchy) return false;
        for (; _t != null; _t = _t.parent)
        {
            CanvasGroup group = _t.GetComponent<CanvasGroup>();
            if (group != null && group.alpha == 0) return false;
        }
        return true;
    }

    static string PrintScreen()
    {
        var screen = new StringBuilder();
        foreach (TMP_Text t in Object.FindObjectsOfType<TMP_Text>())
        {
            // Only the first maxVisibleCharacters characters count, so a text "Hello" with 3
            // visible prints "Hel". Min keeps Substring in range when the limit exceeds the
            // length.
            string text = t.text ?? "";
            text = text.Substring(0, System.Math.Min(text.Length, t.maxVisibleCharacters));
            // A text is printed when it is shown and differs from what was last printed for it; a
            // text never printed before needs only to be non-empty. Hidden texts are not recorded,
            // so a text that is hidden and then shown again unchanged is not printed again.
            if (Shown(t.transform) && (s_printed.TryGetValue(t, out string last) ? last != text : text != ""))
            {
                s_printed[t] = text;
                screen.AppendLine(t.gameObject.name + ": " + text);
            }
        }
        foreach (PlayerControl player in Object.FindObjectsOfType<PlayerControl>())
        {
            Vector3 f = player.transform.forward;
            // Heading is the compass angle of the player's forward direction in the x-z plane,
            // measured from +z toward +x. Adding 360 before the modulo maps it into 0 to 360:
            // forward (1,0,0) gives 90, and (-1,0,0) gives -90+360, which is 270. The clamp below
            // keeps rounding past 1 out of Asin.
            double heading = (System.Math.Atan2(f.x, f.z) * 180 / System.Math.PI + 360) % 360;
            // Pitch is the camera's, up positive
            double pitch = System.Math.Asin(Mathf.Clamp(Camera.main.transform.forward.y, -1, 1)) * 180 / System.Math.PI;
            screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "player at {0} heading {1:F0} pitch {2:F0}", player.transform.position, heading, pitch));
        }
        // Engine.Frame clears GL.Drawings at its start, so these are only the last frame's
        // drawings. Each is summarised by mode, vertex count, and its last vertex and colour.
        foreach (GL.Drawing drawing in GL.Drawings)
        {
            int last = drawing.vertices.Count - 1;
            string mode = drawing.mode == GL.LINES ? "LINES" : "LINE_STRIP";
            screen.AppendLine($"GL {mode}: {drawing.vertices.Count} vertices, last {drawing.vertices[last]} {drawing.colors[last]}");
        }
        return screen.ToString();
    }
}
