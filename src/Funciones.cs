using System.Collections.Generic;
using UnityEngine;

// Funciones de utilidad sin estado.
public static class Funciones
{
    // Identificador unico para partidas, misiones y analiticas.
    public static string GeneradorUUID()
    {
        return System.Guid.NewGuid().ToString();
    }

    // Estadistica de heroe segun nivel: cada nivel suma al valor base la parte (multiplicador - 1) del base.
    // Ejemplo: base 300, mult 1.1, nivel 10 -> 300 * (1 + 0.1 * 10) = 600. Un valor base 0 se queda en 0.
    public static float FormulaEstadisticasHeroes(float valorBase, int nivel, float multiplicador)
    {
        return valorBase * (1f + (multiplicador - 1f) * nivel);
    }

    public static GameObject InstanciarPrefab(GameObject prefab, Vector3 posicion)
    {
        return Object.Instantiate(prefab, posicion, Quaternion.identity);
    }

    // Busqueda en profundidad de un hijo por nombre (cualquier nivel).
    public static Transform FindDeepChild(Transform padre, string nombre)
    {
        foreach (Transform hijo in padre)
        {
            if (hijo.name == nombre)
            {
                return hijo;
            }
            Transform encontrado = FindDeepChild(hijo, nombre);
            if (encontrado != null)
            {
                return encontrado;
            }
        }
        return null;
    }

    // Busqueda en anchura de un hijo por nombre: devuelve el mas cercano al padre.
    public static Transform FindBreadthChild(Transform padre, string nombre)
    {
        Queue<Transform> cola = new Queue<Transform>();
        cola.Enqueue(padre);
        while (cola.Count > 0)
        {
            Transform actual = cola.Dequeue();
            foreach (Transform hijo in actual)
            {
                if (hijo.name == nombre)
                {
                    return hijo;
                }
                cola.Enqueue(hijo);
            }
        }
        return null;
    }

    // Convierte una posicion del mundo en la anchoredPosition equivalente dentro del canvas
    // (origen en el centro del canvas).
    public static Vector2 WorldToCanvas(Canvas canvas, Vector3 posicionMundo, Camera camara)
    {
        if (camara == null)
        {
            camara = Camera.main;
        }
        Vector3 viewport = camara.WorldToViewportPoint(posicionMundo);
        RectTransform rectCanvas = canvas.GetComponent<RectTransform>();
        Vector2 tam = rectCanvas.sizeDelta;
        return new Vector2(viewport.x * tam.x - tam.x * 0.5f, viewport.y * tam.y - tam.y * 0.5f);
    }
}
