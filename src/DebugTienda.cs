/*
 * Fetches four coin-pack sprites by name, pairs each with a label and asks GameController to open
 * a reward panel with that list and null as the second argument.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugTienda : MonoBehaviour{

    public void CrearPanelPremio()
    {
        Debug.Log("CrearPanelPremio");

        Sprite imagenGold = GraficosController._instanceRef.GetSprite("softCoinPack4");
        Sprite imagenGold2 = GraficosController._instanceRef.GetSprite("softCoinPack3");
        Sprite imagenGold3 = GraficosController._instanceRef.GetSprite("softCoinPack2");
        Sprite imagenGold4 = GraficosController._instanceRef.GetSprite("softCoinPack1");

        // Pairs are added in sprite order softCoinPack4 down to softCoinPack1; each label stays
        // with its sprite.
        List< PanelPremio.Par_Sprite_Texto> pares = new List<PanelPremio.Par_Sprite_Texto>(); ;

        pares.Add(new PanelPremio.Par_Sprite_Texto(imagenGold, "Cubo de oro"));
        pares.Add(new PanelPremio.Par_Sprite_Texto(imagenGold2, "vagon de oro"));
        pares.Add(new PanelPremio.Par_Sprite_Texto(imagenGold3, "laca de oro"));
        pares.Add(new PanelPremio.Par_Sprite_Texto(imagenGold4, "taca de oro"));

        GameController._instanceRef.CrearPanelPremio(pares, null);
    }

}
