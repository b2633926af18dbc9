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

        List< PanelPremio.Par_Sprite_Texto> pares = new List<PanelPremio.Par_Sprite_Texto>(); ;

        PanelPremio.Par_Sprite_Texto p1 = new PanelPremio.Par_Sprite_Texto(imagenGold, "Cubo de oro");
        pares.Add(p1);
        PanelPremio.Par_Sprite_Texto p2 = new PanelPremio.Par_Sprite_Texto(imagenGold2, "vagon de oro");
        pares.Add(p2);
        PanelPremio.Par_Sprite_Texto p3 = new PanelPremio.Par_Sprite_Texto(imagenGold3, "laca de oro");
        pares.Add(p3);
        PanelPremio.Par_Sprite_Texto p4 = new PanelPremio.Par_Sprite_Texto(imagenGold4, "taca de oro");
        pares.Add(p4);

        GameController._instanceRef.CrearPanelPremio(pares, null);
    }

}
