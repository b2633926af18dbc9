/*
 * Spawns guided-particle panels that travel from the object named botonPlay to the one named
 * ImagenGemasUI, and opens the informational elements panel.
 */
using System;
using UnityEngine;

public class DebugUI : MonoBehaviour {

    public GameObject _parPrefab;
    public GameObject _parCoinsPrefab;

    public void InstanciarParticula(GameObject prefab)
    {
        // Both objects must exist and be active, since GameObject.Find skips inactive ones; the
        // int Random.Range gives a count from 2 to 9.
        ParticulasGuiadas.FactoryCrearPanel(_parPrefab, 
            GameObject.Find("botonPlay").transform, 
            GameObject.Find("ImagenGemasUI").transform, 
            UnityEngine.Random.Range(2, 10));
    }

    public void InstanciarParticulaCoins(GameObject prefab)
    {
        ParticulasGuiadas.FactoryCrearPanel(_parCoinsPrefab,
            GameObject.Find("botonPlay").transform,
            GameObject.Find("ImagenGemasUI").transform,
            UnityEngine.Random.Range(2, 10));
    }

    public void IniciarPanelElementos()
    {
        GameController._instanceRef.CrearPanelElementosInformativos();
    }

}
