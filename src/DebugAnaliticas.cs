/*
 * Builds sample analytics payloads and sends them through AnaliticsController. Some methods
 * assemble a DeltaDNA.Product by hand. Others fill fields of the static
 * AnaliticsController._analiticsPack and then fire a quest event. The pack is shared static state,
 * so values written by one method stay for the next call unless they are overwritten.
 */
using System.Collections.Generic;
using UnityEngine;


public class DebugAnaliticas : MonoBehaviour {


    #region PARA ANALIZAR

    public void SubirDeNivelJugador()
    {
        // Adds 2000 experience to the player through the user-data singleton.
        DatosDeUsuario.GetInstanceCustom().SumarExperienciaDeJugador(2000);
    }


    public void CustomADFail()
    {
        AnaliticsController._instanceRef.CustomADFail();
    }

    public void CustomAdSuccess()
    {
        // The product holds one rune entry, one potion entry and 107 gold; quantities are set on
        // the fetched objects before they are added.
        DeltaDNA.Product product = new DeltaDNA.Product();

        Runa runa = DatosController._instanceRef.GetCopiaDeRuna(21);
        runa._cantidadEnInventario = 3;
        // The item name joins level, type and class with dashes, giving
        // "runa-<level>-<type>-<class>".
        product.AddItem(
            "runa" + "-" + runa._nivelDeRuna.ToString() + "-" + runa._tipoDeRuna.ToString() + "-" + runa._clase.ToString(),
            AnaliticsPack.ITEM_TYPE.RUNE.ToString(),
            runa._cantidadEnInventario);

        Pocion pocion = DatosController._instanceRef.GetCopiaDePocion(602);
        pocion._cantidad = 3;
        product.AddItem(
            "potion" + "-" + pocion._tipoPocion,
            AnaliticsPack.ITEM_TYPE.CONSUMABLE.ToString(),
            pocion._cantidad);

        product.AddVirtualCurrency(
            AnaliticsPack.VIRTUAL_CURRENCY_NAME.GOLD.ToString(),
            AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND.ToString(),
            107);

        AnaliticsController._instanceRef.CustomADSuccess(product);
    }

    public void CustomAdSuccessConListaNull()
    {
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.game.ToString();
        AnaliticsController._analiticsPack.questID = Funciones.GeneradorUUID();
        // Null item list with amount 0 and GRIND type; compare QuestClaimed, which passes an empty
        // list.
        DeltaDNA.Product product = AnaliticsController.GetProduct(null, 0, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.GRIND);
        AnaliticsController._instanceRef.CustomADSuccess(product);
    }

    public void QuestClaimed()
    {
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        // Each quest method writes a fresh UUID as quest ID, so repeated presses report distinct
        // quests.
        AnaliticsController._analiticsPack.questID = Funciones.GeneradorUUID();
        AnaliticsController._analiticsPack.questName = MisionManager.TipoDeMision.Abrir_N_Cofres.ToString();
        AnaliticsController._analiticsPack.transactionName = MisionManager.TipoDeMision.Abrir_N_Cofres.ToString();
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.REWARD.ToString();
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();

        List<Item> lista = new List<Item>();

        // An empty list rather than null, paired with 7 of PREMIUM currency.
        DeltaDNA.Product product = AnaliticsController.GetProduct(lista, 7, AnaliticsPack.VIRTUAL_CURRENCY_TYPE.PREMIUM);

        AnaliticsController._instanceRef.QuestClaimed(product);
    }

    public void questCompleted()
    {
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        AnaliticsController._analiticsPack.questID = Funciones.GeneradorUUID();
        AnaliticsController._analiticsPack.questName = MisionManager.TipoDeMision.Abrir_N_Cofres.ToString();
        AnaliticsController._analiticsPack.transactionName = MisionManager.TipoDeMision.Abrir_N_Cofres.ToString();
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.REWARD.ToString();

        // The event call comes after the pack fields are written, so they are already set when the
        // controller method runs.
        AnaliticsController._instanceRef.questCompleted();
    }

    public void QuestStarted()
    {
        AnaliticsController._analiticsPack.commonScreen = AnaliticsPack.SCREEN_TYPE.main.ToString();
        AnaliticsController._analiticsPack.questID = Funciones.GeneradorUUID();
        AnaliticsController._analiticsPack.questName = MisionManager.TipoDeMision.Abrir_N_Cofres.ToString();
        AnaliticsController._analiticsPack.transactionName = MisionManager.TipoDeMision.Abrir_N_Cofres.ToString();
        AnaliticsController._analiticsPack.transactionType = AnaliticsPack.TRANSACTION_TYPE.REWARD.ToString();

        // Same field setup as questCompleted, differing only in the event method called.
        AnaliticsController._instanceRef.QuestStarted();
    }

    #endregion
}
