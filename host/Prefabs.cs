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

    /// A path whose template depends on the profile's control type (the heroes: a NavMeshAgent version
    /// for control type 1, a CharacterController one for type 2); each is built once.
    public static void AddPorTipoDeControl(string ruta, Func<int, GameObject> build)
    {
        for (int tipo = 1; tipo <= 2; tipo++) { int t = tipo; Add(ruta + "#" + t, () => build(t)); }
        _porTipo.Add(ruta);
    }
    static readonly HashSet<string> _porTipo = new HashSet<string>();

    /// The template for a path, built once; null when the table has none.
    public static GameObject Get(string ruta)
    {
        if (_porTipo.Contains(ruta)) ruta += "#" + DatosController._instanceRef._datosDeUsuario._tipoDeControl;
        GameObject go;
        if (_hechos.TryGetValue(ruta, out go)) return go;
        Func<GameObject> build;
        if (!_tabla.TryGetValue(ruta, out build)) return null;
        return _hechos[ruta] = build();
    }
}
