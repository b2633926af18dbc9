// The prefab table: what Resources.Load gives for a prefab path. Each scene file adds its own.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Prefabs
{
    static readonly Dictionary<string, GameObject> _hechos = new Dictionary<string, GameObject>();
    static readonly Dictionary<string, Func<GameObject>> _tabla = new Dictionary<string, Func<GameObject>>();

    /// Adds a path to the table; its template is built (dormant, through Prefab.Create) on first use.
    public static void Add(string ruta, Func<GameObject> build)
    {
        _tabla[ruta] = build;
    }

    /// The template for a path, built once; null when the table has none.
    public static GameObject Get(string ruta)
    {
        GameObject go;
        if (_hechos.TryGetValue(ruta, out go)) return go;
        Func<GameObject> build;
        if (!_tabla.TryGetValue(ruta, out build)) return null;
        return _hechos[ruta] = build();
    }
}
