// The start: plays the engine's part. It registers the scene builders and the prefab table, sets the
// save folder, loads the first scene, runs frames and turns typed lines into the player's touches.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds one piece of state across commands, the drag under way; every other command works only on
/// what it finds in the scene by name.
/// </summary>
public static class GameHost
{
    public const string FirstScene = "inicio_splash_screen";
    /// <summary>
    /// Null when no drag is under way. Drag creates it and sends pointer-down and begin-drag once,
    /// later drags only move it, and Release ends it; a drag continued on another object never
    /// presses that object.
    /// </summary>
    static PointerEventData _drag;

    /// Sets the save folder and the language, registers scenes and prefabs, loads the first scene.
    public static void Start(string saveFolder, SystemLanguage language)
    {
        Directory.CreateDirectory(saveFolder);
        Application.persistentDataPath = saveFolder;
        Application.systemLanguage = language;
        // Scenes and the prefab table are set before the first LoadScene, so its builder and any
        // prefab lookup it makes find them.
        Scenes.Register();
        Resources.PrefabTable = Prefabs.Get;
        SceneManager.LoadScene(FirstScene);
        // 3/60 is the length of three of the 1/60 steps that each touch command runs.
        Engine.Run(3f / 60f);
    }

    /// Runs one typed line; returns what it prints, or null for quit.
    public static string Execute(string line)
    {
        // Repeated spaces give no empty words: "  tap  Canvas  Abrir " splits into tap, Canvas,
        // Abrir; a blank line prints nothing.
        string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        switch (w[0])
        {
            // Sends OnApplicationPause(true) before quitting; the null return is how the caller
            // tells quit from an empty print.
            case "quit": Engine.SendToAll("OnApplicationPause", true); Application.Quit(); return null;
            // Invariant culture, so "0.5" reads as a half on any system locale.
            case "wait": Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); return "";
            case "screen": return Screen();
            // Words after the method name become one argument joined by single spaces: "tap Panel
            // Poner a b" passes "a b".
            case "tap": return Tap(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null, BindingFlags.Public);
            case "click": return Click(w[1]);
            case "event": return Tap(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null, BindingFlags.Public | BindingFlags.NonPublic);
            // The two numbers are the pointer's position measured from the press point.
            case "drag": return Drag(w[1], new Vector2(float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[3], System.Globalization.CultureInfo.InvariantCulture)));
            case "release": return Release(w[1]);
            default: return "unknown command: " + w[0] + "\n";
        }
    }

    static string Screen()
    {
        var sb = new StringBuilder();
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (t.enabled) sb.AppendLine(PathOf(t.transform) + ": " + t.text);
        return sb.ToString();
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// A public method, as a button calls it; with NonPublic too, an animation event of a clip.
    static string Tap(string objeto, string metodo, string argumento, BindingFlags visibles)
    {
        GameObject go = GameObject.Find(objeto);
        if (go == null) return "no active object " + objeto + "\n";
        // Components are tried in order; the first with a method of that name and parameter count
        // is called, and the others are not.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = mb.GetType().GetMethods(visibles | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == metodo && x.GetParameters().Length == (argumento == null ? 0 : 1));
            if (m == null) continue;
            object[] args = argumento == null ? new object[0] : new[] { Convertir(argumento, m.GetParameters()[0].ParameterType) };
            // An exception inside the method is logged, not rethrown, and the frame still runs, so
            // the command still prints nothing.
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            Engine.Frame(1f / 60f);
            return "";
        }
        return "no method " + metodo + " on " + objeto + "\n";
    }

    /// A touch on a button: its onClick runs when it is active and interactable.
    static string Click(string objeto)
    {
        GameObject go = GameObject.Find(objeto);
        if (go == null || go.GetComponent<Button>() == null) return "no active button " + objeto + "\n";
        // A fresh PointerEventData defaults to the left button, the only one for which
        // Button.OnPointerClick runs onClick.
        try { go.GetComponent<Button>().OnPointerClick(new PointerEventData(EventSystem.current)); }
        catch (Exception e) { Debug.LogException(e); }
        Engine.Frame(1f / 60f);
        return "";
    }

    static object Convertir(string valor, Type tipo)
    {
        // Enums by name, strings as they are, GameObjects or Components by the named object;
        // anything else goes through ChangeType, so "3" becomes 3.
        if (tipo.IsEnum) return Enum.Parse(tipo, valor);
        if (tipo == typeof(string)) return valor;
        if (tipo == typeof(GameObject)) return GameObject.Find(valor);
        if (typeof(Component).IsAssignableFrom(tipo)) return GameObject.Find(valor).GetComponent(tipo);
        return Convert.ChangeType(valor, tipo, System.Globalization.CultureInfo.InvariantCulture);
    }

    static string Drag(string objeto, Vector2 delta)
    {
        GameObject go = GameObject.Find(objeto);
        if (go == null) return "no active object " + objeto + "\n";
        if (_drag == null)
        {
            // Press and start both at zero, so later positions read as offsets from the press.
            _drag = new PointerEventData(EventSystem.current) { position = Vector2.zero, pressPosition = Vector2.zero };
            foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(_drag);
            foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(_drag);
        }
        // Set, not added: drag x 10 0 then drag x 20 0 leaves the pointer at (20, 0).
        _drag.position = delta;
        foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(_drag);
        Engine.Frame(1f / 60f);
        return "";
    }

    static string Release(string objeto)
    {
        GameObject go = GameObject.Find(objeto);
        if (go == null || _drag == null) return "nothing to release\n";
        foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(_drag);
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(_drag);
        _drag = null;
        Engine.Frame(1f / 60f);
        return "";
    }
}
