// Test helpers: each test starts the game afresh through host/ with its own save folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Juego
{
    /// Starts the game from its first scene with a new save folder (or the one given). A new player is
    /// taken past the level-1 tutorial, which a new profile starts in, unless the test wants to play it.
    public static string Arrancar(SystemLanguage idioma = SystemLanguage.Spanish, string carpeta = null, bool conTutorialNivel1 = false)
    {
        bool nueva = carpeta == null;
        carpeta = carpeta ?? Path.Combine(Path.GetTempPath(), "juego_" + Guid.NewGuid().ToString("N"));
        NuevoProceso();
        UnityEngine.Random.InitState(1);
        GameHost.Start(carpeta, idioma);
        if (!nueva || conTutorialNivel1) return carpeta;
        Datos._datosDeUsuario._tutorialNivel1 = true;
        Datos.SaveDatosDeUsuario();
        return Arrancar(idioma, carpeta);
    }

    /// As a new run of the program: every static field of the engine stand-in, the game and the host
    /// goes back to the value it had before the first start (collections get their first items back).
    static readonly List<Tuple<FieldInfo, object, object[]>> _inicial = new List<Tuple<FieldInfo, object, object[]>>();

    static Juego()
    {
        // Every class constructor runs first, so that the hooks they set (the tweens' frame hook) are in the snapshot.
        Type[] tipos = new[] { typeof(Engine).Assembly, typeof(GameController).Assembly, typeof(GameHost).Assembly }
            .SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters).ToArray();
        foreach (Type t in tipos) RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        foreach (Type t in tipos)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsLiteral) continue;
                object v = f.GetValue(null);
                object[] items = null;
                if (v is IDictionary) { var l = new List<object>(); var e = ((IDictionary)v).GetEnumerator(); while (e.MoveNext()) l.Add(e.Entry); items = l.ToArray(); }
                else if (v is IList) items = ((IList)v).Cast<object>().ToArray();
                _inicial.Add(Tuple.Create(f, v, items));
            }
        }
    }

    static void NuevoProceso()
    {
        foreach (var i in _inicial)
        {
            if (i.Item3 != null && i.Item2 is IDictionary) { var d = (IDictionary)i.Item2; d.Clear(); foreach (DictionaryEntry e in i.Item3) d[e.Key] = e.Value; }
            else if (i.Item3 != null && !(i.Item2 is Array)) { var l = (IList)i.Item2; l.Clear(); foreach (object o in i.Item3) l.Add(o); }
            if (!i.Item1.IsInitOnly) i.Item1.SetValue(null, i.Item2);
        }
    }

    /// Runs typed lines as the player types them; returns what they print.
    public static string Run(params string[] lineas)
    {
        string salida = "";
        foreach (string l in lineas) salida += GameHost.Execute(l);
        return salida;
    }

    public static DatosController Datos { get { return DatosController._instanceRef; } }
}
