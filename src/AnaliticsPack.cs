/*
 * Gathers the values sent with analytics events. Public fields are written by the code that fires
 * each event. The read-only properties fetch their value at the moment they are read, from the
 * player profile held by DatosController, the running GameController, the UserManager hero, the
 * current scene name and the CheckPoint objects in the scene. Only commonTutorialActive is fixed
 * once, by the constructor, so two reads of any other property can differ if the game moves on
 * between them. Most properties fall back to 0, false or an empty string when their source object
 * does not exist.
 */
using System.Collections.Generic;
using UnityEngine;

// Datos que acompanan a los eventos de analiticas (AnaliticsController._analiticsPack).
// Los campos los rellena el codigo antes de mandar cada evento. Los valores que nadie rellena se
// leen en el momento de donde dice su nombre: el perfil del jugador (DatosDeUsuario), la partida
// en curso (GameController) y el heroe en juego (UserManager).
public class AnaliticsPack
{
    /// <summary>
    /// Enum members are sent as their names through ToString, as commonScreen and terminationReason
    /// do below. Renaming a member therefore changes the string that is sent.
    /// </summary>
    public enum SCREEN_TYPE { main, game, hero, map, store, summon }
    public enum VIRTUAL_CURRENCY_TYPE { GRIND, PREMIUM }
    public enum VIRTUAL_CURRENCY_NAME { GOLD, GEM }
    public enum TRANSACTION_TYPE { BUY, LOSS, OTHER, PURCHASE, REWARD }
    public enum ITEM_TYPE { ABSTRACT, CONSUMABLE, RUNE, TOKEN }
    public enum AD_NAME { checkpoint, duplicateReward }
    public enum SERVER_TYPE { GOOGLE }
    public enum TERMINATION_REASON { UNKNOWN, LASER }
    public enum TYPE_USEGUID
    {
        arrows, book_, craft, gems_, gemsShortcut, gold_, goldShortcut, inventory, missions, pause,
        prize, specialOffer_, world_
    }

    // Canal de marketing por el que llegan los jugadores.
    public const string CANAL_DE_ADQUISICION = "Facebook";

    // Pasos del FTUE en orden, uno por tipo de control (DatosDeUsuario._tipoDeControl 1 y 2).
    // El indice 0 es el estado inicial: PasoFTUE solo avanza a indices mayores que el actual.
    public static List<string> FTUEStepTipo_1 = new List<string>
    {
        "Inicio_ftue",
        //Nivel 1 (TutorialNivel1)
        "Termina_Carga_1", "Aparece_popUp_1", "Pulsa_popUp_1", "Pulsa_en_dedo_1", "Aparece_popUp_2", "Pulsa_popUp_2",
        "Mata_bicho_1", "Pulsa_en_dedo_2", "Coge_cofre_1", "Pulsa_en_dedo_3", "Pulsa_espada_para_bicho_2", "Pulsa_en_dedo_4",
        "Coge_cofre_2", "Pulsa_en_dedo_5",
        "Coge_llave_1", "Mete_llave_1", "Coge_llave_2", "Mete_llave_2", "Llega_a_boton_1",
        "Aparece_menu_estrellas_1", "Pulsa_ok_1", "Empieza_Carga_2",
        //Menu: equipar runas (TutorialAddRunas)
        "Termina_Carga_2", "Aparece_popUp_3", "Pulsa_popUp_3", "Pulsa_en_casco_1", "Pulsa_muñeco_1",
        "Aparece_menu_1", "Pulsa_en_mas_1", "Pulsa_runa_roja_1", "Pulsa_equipar_1", "Aparece_popUp_4",
        "Pulsa_popUp_4", "Pulsa_en_cerrar_1", "Pulsa_puerta_1", "Pulsa_play_1", "Empieza_carga_3",
        //Nivel 2 (TutorialNivel2)
        "Termina_carga_3", "Coge_llave_3", "Coge_corazon_1", "Mete_llave_3", "Coge_llave_4",
        "Coge_corazon_2", "Aparece_popUp_5", "Pulsa_popUp_5", "Pulsa_boton_correr", "Pulsa_mapa",
        "Mete_llave_4", "Pulsa_boton_azul_suelo", "Aparece_menu_estrellas_2", "Pulsa_ok_2", "Empieza_carga_4",
        //Menu: artesania de runas (TutorialCrafting)
        "Termina_carga_4", "Aparece_popUp_6", "Pulsa_popUp_6", "Pulsa_artesania", "Pulsa_runa_roja_2",
        "Pulsa_crea_1", "Aparece_popUp_7", "Pulsa_popUp_7", "Aparece_puñado_de_gemas", "Pulsa_ok_3",
        "Pulsa_terminar_ya", "Aparece_runa_de_daño", "Pulsa_ok_4", "Pulsa_en_cerrar_2", "Pulsa_en_casco_2",
        "Pulsa_en_muñeco_2", "Pulsa_en_mas_2", "Pulsa_en_runas_1", "Pulsa_equipar_2", "Aparece_popUp_8",
        "Pulsa_popUp_8", "Pulsa_cerrar_3", "Pulsa_puerta_2", "Pulsa_play_2", "Empieza_carga_5",
        //Nivel 3 (TutorialNivel3)
        "Termina_carga_5", "Aparece_popUp_9", "Pulsa_popUp_9", "Coge_llave_5", "Coge_corazon_3",
        "Alcanza_cofre_movil", "Aparece_popUp_10", "Pulsa_popUp_10", "Mete_llave_5", "Empieza_carga_6",
        //Menu: misiones (TutorialMision)
        "Termina_carga_6", "Aparece_popUp_11", "Pulsa_misiones_1", "Aparece_popUp_12", "Pulsa_popUp_12",
        "Pulsa_en_cerrar_4", "Pulsa_en_casco_3", "Pulsa_en_muñeco_3", "Pulsa_subir_1", "Pulsa_subir_2",
        "Pulsa_cerrar_4", "Pulsa_puerta_3", "Pulsa_misiones_2", "Pulsa_reclamar", "Pulsa_cerrar_5",
        "Pulsa_play_3", "Empieza_carga_7", "End_ftue"
    };

    /// <summary>
    /// Indices in this list do not line up with FTUEStepTipo_1, and some names differ only in case
    /// ("Termina_carga_1" here, "Termina_Carga_1" there). A step must be looked up in the list of
    /// the player's own control type.
    /// </summary>
    public static List<string> FTUEStepTipo_2 = new List<string>
    {
        "Inicio_ftue",
        //Nivel 1 (TutorialNivel1TipoControl2)
        "Termina_carga_1", "Aparece_popUp_1", "Pulsa_popUp_1", "Aparece_popUp_2", "Pulsa_popUp_2",
        "Pulsa_dedo_1", "Aparece_popUp_3", "Pulsa_popUp_3", "Pulsa_dedo_2", "Aparece_popUp_4",
        "Pulsa_popUp_4", "Mata_bicho_1", "Coge_cofre_1", "Aparece_popUp_5", "Pulsa_popUp_5",
        "Pulsa_dedo_3", "Coge_cofre_2", "Coge_llave_1", "Mete_llave_1", "Coge_llave_2",
        "Mete_llave_2", "Llega_a_boton_1", "Aparece_menu_estrellas_1", "Empieza_carga_2",
        //Menu y nivel 2 (TutorialFTUEManager, PanelPrenivelInfo, TutorialFTUEN2)
        "Termina_carga_2", "Pulsa_play_1", "Empieza_carga_3",
        "Termina_carga_3", "Coge_llave_3", "Mete_llave_3", "Coge_llave_4", "Mete_llave_4",
        "Llega_a_boton_2", "Aparece_menu_estrellas_2", "Empieza_carga_4",
        //Menu y nivel 3 (TutorialFTUEN3)
        "Termina_carga_4", "Pulsa_play_2", "Empieza_carga_5",
        "Termina_carga_5", "Coge_llave_5", "Mete_llave_5", "Coge_llave_6", "Mete_llave_6",
        "Llega_a_boton_3", "Aparece_menu_estrellas_3", "Empieza_carga_6",
        //Menu: invocacion, heroe nuevo y tomos (TutorialGatHerExp)
        "Termina_carga_6", "Pulsa_en_premio", "Pulsa_en_invocación_de_oro", "Aparece_fragmento_eteria",
        "Pulsa_en_obtener_fragmento", "Aparece_tomo_de_exp", "Pulsa_ok", "Aparece_popUp_6", "Pulsa_popUp_6",
        "Pulsa_en_casco", "Selecciona_segunda_opcion", "Empieza_cinemática", "Termina_cinemática",
        "Aparece_popUp_7", "Pulsa_popUp_7", "Pulsa_en_eteria", "Pulsa_en_darle_exp", "Pulsa_en_50exp",
        "Aparece_popUp_8", "Pulsa_popUp_8", "Cierra_ventana_tomo", "Cierra_info_del_heroe",
        "Pulsa_play_3", "Empieza_carga_7",
        //Nivel 4 (TutorialFTUEN4)
        "Termina_carga_7", "Coge_llave_7", "Mete_llave_7", "Coge_llave_8", "Mete_llave_8",
        "Llega_a_boton_4", "Llega_a_boton_5", "Llega_a_boton_6", "Aparece_menu_estrellas_4",
        "Empieza_carga_8", "Fin_ftue"
    };

    //Campos que rellena el codigo-------------------------------------------------------------
    public string userID;
    public string platform;
    public string sdkVersion;
    public string androidRegistrationID;
    public string userLocale;
    public string clientVersion;

    /// <summary>
    /// Fixed in the constructor and never refreshed here, so an instance created before the
    /// tutorials end keeps reporting true.
    /// </summary>
    public bool commonTutorialActive;
    /// <summary>
    /// Starts as "main", the name of SCREEN_TYPE.main.
    /// </summary>
    public string commonScreen = SCREEN_TYPE.main.ToString();
    public string screenChangeNextScreen;

    public string ftueStepName;
    public int ftueStepNumber;

    public string questID;
    public string questName;

    /// <summary>
    /// Of this group, only transactionServer is read in this class, by commonJustPaid.
    /// </summary>
    public string transactionID;
    public string transactionName;
    public string transactionType;
    public string transactionReceipt;
    public string transactionReceiptSignature;
    public string transactionServer;
    public string transactorID;

    public int heroUpgradeAscensionLevel;
    public int heroUpgradeLevel;
    public string heroUpgradeName;
    public int heroUpgradeStars;
    public int heroUpgradeSkillLevel;
    public int heroUpgradeSkillNumber;

    public string customADName;
    public string customADScreen;

    public string prItemName;
    public string prItemType;
    public int prItemAmount;
    public string prVirtualCurrencyName;
    public string prVirtualCurrencyType;
    public int prVirtualCurrencyAmount;

    /// <summary>
    /// These "unlocked" flags are set by callers. The matching "available" values further down are
    /// read live from GameController.
    /// </summary>
    public bool missionMedalUnlockedComplete;
    public bool missionMedalUnlockedChest;
    public bool missionMedalUnlockedEnemies;
    public bool missionGoldenKeyObtained;
    /// <summary>
    /// Starts as "UNKNOWN" until a caller sets a reason.
    /// </summary>
    public string terminationReason = TERMINATION_REASON.UNKNOWN.ToString();

    // El tutorial esta activo mientras el jugador no haya terminado los tutoriales principales.
    public AnaliticsPack()
    {
        // True when there is no profile, or when either _tutorialNivel1 or
        // _tutorialGatchaDesbloquearHeroeTomoExp is still false.
        commonTutorialActive = Perfil == null || !(Perfil._tutorialNivel1 && Perfil._tutorialGatchaDesbloquearHeroeTomoExp);
    }

    //Fuentes----------------------------------------------------------------------------------
    static DatosDeUsuario Perfil
    {
        // Re-evaluated on every access, so a property that checks Perfil and then reads it goes
        // through DatosController twice.
        get { return DatosController._instanceRef != null ? DatosController._instanceRef._datosDeUsuario : null; }
    }

    static HeroeParametros HeroeEnJuego
    {
        // Calls GetParametroDeHeroe on every access. Each hero property below therefore calls it
        // twice: once for the null check and once for the read.
        get { return DatosController._instanceRef != null ? DatosController._instanceRef.GetParametroDeHeroe() : null; }
    }

    static GameController Partida
    {
        // Null whenever no GameController instance is registered.
        get { return GameController._instanceRef; }
    }

    static UserManager Jugador
    {
        // Null whenever no UserManager instance is registered.
        get { return UserManager._instance; }
    }

    static string Escena
    {
        // The scene name drives isTutorial, missionName and missionCategory.
        get { return SceneManagerCustom.GetNombreEscenaActualSTATIC(); }
    }

    //Usuario----------------------------------------------------------------------------------
    public int userLevel { get { return Perfil != null ? Perfil.Jugador_Nivel : 0; } }
    /// <summary>
    /// Level and experience are 0 without a profile.
    /// </summary>
    public int userXP { get { return Perfil != null ? Perfil.Jugador_Exp : 0; } }

    // Total de medallas conseguidas en todos los niveles.
    public int userScore
    {
        get
        {
            // Sums Estrellas over every Nivel in the profile. For example, levels with 3, 2 and 0
            // medals give 5. The result is 0 with no profile or no levels.
            int total = 0;
            if (Perfil != null)
            {
                foreach (Nivel n in Perfil.Niveles)
                {
                    total += n.Estrellas;
                }
            }
            return total;
        }
    }

    // La variante del test A/B es el tipo de control del jugador.
    public int commonABTesting { get { return Perfil != null ? Perfil._tipoDeControl : 0; } }
    /// <summary>
    /// True with no profile, or when NumeroDeSesiones is 0 or 1.
    /// </summary>
    public bool commonFirstSession { get { return Perfil == null || Perfil.NumeroDeSesiones <= 1; } }
    // Hubo una compra con dinero real en esta sesion.
    public bool commonJustPaid { get { return !string.IsNullOrEmpty(transactionServer); } }
    /// <summary>
    /// Counts videos watched to the end. ADsController raises this counter only when the video
    /// closes with CLOSE_FINISHED.
    /// </summary>
    public int commonTotalVideos { get { return Perfil != null ? Perfil.TotalVideosVistosConExito : 0; } }

    public string acquisitionChannel { get { return CANAL_DE_ADQUISICION; } }
    /// <summary>
    /// Built from the live level, so level 7 gives "nivelJugador_7". In the same way, control type
    /// 2 gives "firstRun_2" below, and no profile gives "firstRun_0".
    /// </summary>
    public string levelUpName { get { return "nivelJugador_" + userLevel; } }
    public string engagementID { get { return "firstRun_" + commonABTesting; } }

    // Pais de pago a partir del locale del usuario ("es_ES" -> "ES").
    public string paymentCountry
    {
        get
        {
            // An unset locale gives an empty country instead of failing on Split.
            if (string.IsNullOrEmpty(userLocale))
            {
                return string.Empty;
            }
            // Splits on either separator and keeps the last part. For example, "en-US" gives "US",
            // and a bare "es" gives "ES". A trailing separator, as in "es_", leaves an empty last
            // part and so an empty country.
            string[] partes = userLocale.Split('_', '-');
            return partes[partes.Length - 1].ToUpper();
        }
    }

    //Progreso y recursos----------------------------------------------------------------------
    public int progressHeroesUnlocked { get { return Perfil != null ? Perfil.TodosLosHeroesDesbloqueados().Count : 0; } }
    /// <summary>
    /// These counts come from profile methods and are 0 without a profile.
    /// </summary>
    public int progressLevelsCompleted { get { return Perfil != null ? Perfil.GetNumeroDeNivelesCompletados() : 0; } }
    public int progressWorldsCompleted { get { return Perfil != null ? Perfil.GetNumeroDeMundosCompletados() : 0; } }
    public int resourceBalanceGems { get { return Perfil != null ? Perfil.Gemas : 0; } }
    public int resourceBalanceGold { get { return Perfil != null ? Perfil.Coins : 0; } }
    /// <summary>
    /// Both potion balances go through CantidadDePocion with a fixed inventory reference.
    /// </summary>
    public int resourceBalancePotionHealth { get { return CantidadDePocion(600); } }
    public int resourceBalancePotionMana { get { return CantidadDePocion(601); } }

    /// <summary>
    /// Returns 0 both when there is no profile and when the inventory holds no potion with that
    /// reference.
    /// </summary>
    static int CantidadDePocion(int referencia)
    {
        if (Perfil == null)
        {
            return 0;
        }
        Pocion pocion = Perfil.Inventario.GetPocionConReferencia(referencia);
        return pocion != null ? pocion._cantidad : 0;
    }

    //Anuncios e invocaciones------------------------------------------------------------------
    // Todos los anuncios del juego son videos con recompensa.
    public string customADType { get { return "rewardedVideo"; } }

    // La invocacion disponible ahora: la gratuita, la de video o la de pago.
    public string summonName
    {
        // The checks run in order, so when both free and video summons are due, "summonFree" wins.
        // With no profile, or when neither is due, the result is "summonGems".
        get
        {
            if (Perfil != null && Perfil.EsHoraDeGatchaGratis())
            {
                return "summonFree";
            }
            if (Perfil != null && Perfil.EsHoraDeGatchaVideo())
            {
                return "summonVideo";
            }
            return "summonGems";
        }
    }

    //Mision (nivel en juego)------------------------------------------------------------------
    public bool isTutorial { get { return Escena == "1_tutorial"; } }
    /// <summary>
    /// Empty outside a running GameController.
    /// </summary>
    public string missionID { get { return Partida != null ? Partida._identificadorUUID : string.Empty; } }
    /// <summary>
    /// The tutorial scene is reported as level "1". Every other scene reports its own name.
    /// </summary>
    public string missionName { get { return isTutorial ? "1" : Escena; } }
    /// <summary>
    /// A scene named "12" gives "nivel_12" here and "recompensa_nivel_12" in rewardName.
    /// </summary>
    public string missionLabel { get { return "nivel_" + missionName; } }
    public string rewardName { get { return "recompensa_" + missionLabel; } }

    // Los niveles van por mundos de 10: 1-10, 11-20 y 21-30.
    public string missionCategory
    {
        get
        {
            // The tutorial is checked first, so its scene name is never parsed as a number.
            if (isTutorial)
            {
                return "tutorial";
            }
            // The world is the level minus one, divided by ten, plus one. Level 10 gives (9/10)+1
            // = 1 and level 11 gives 2. Values below 1 are clamped to 1 and give "mundo_1". The
            // formula has no upper bound, so 31 gives "mundo_4".
            int nivel = Constantes.StringAInt(Escena);
            return "mundo_" + ((Mathf.Max(nivel, 1) - 1) / 10 + 1);
        }
    }

    // Los niveles son mas dificiles cuanto mas avanzados: la dificultad es el numero de nivel.
    public int missionDifficulty { get { return Constantes.StringAInt(missionName); } }

    public bool missionClear
    {
        get
        {
            // Looks the level up by missionName, so the tutorial checks level "1". The result is
            // false with no profile or when the level is not found.
            Nivel nivel = Perfil != null ? Perfil.GetNivel(missionName) : null;
            return nivel != null && nivel.Terminado;
        }
    }

    /// <summary>
    /// Set on the GameController during the run. These are false outside a level.
    /// </summary>
    public bool missionRetry { get { return Partida != null && Partida._seHaUsadoUnContinue; } }
    public bool missionDeathTrap { get { return Partida != null && Partida._muertePorTrampa; } }
    public int missionEnemiesAvailable { get { return Partida != null ? Partida._numeroDeEnemigosEnNivelInicial : 0; } }
    /// <summary>
    /// Defeated enemies are the initial count minus the remaining count. For example, 12 at the
    /// start with 4 left gives 8. If the remaining count were larger than the initial one, the
    /// result is clamped to 0.
    /// </summary>
    public int missionEnemiesDefeated
    {
        get { return Partida != null ? Mathf.Max(0, Partida._numeroDeEnemigosEnNivelInicial - Partida._numeroDeEnemigosEnNivel) : 0; }
    }
    public int missionChestsAvailable { get { return Partida != null ? Partida._numeroDeCofresEnNivel : 0; } }
    /// <summary>
    /// Only ever 0 or 1. Cofre sets _cofreUnicoCogido only when the big chest opens, so small
    /// chests are never counted here.
    /// </summary>
    public int missionChestsOpened { get { return Partida != null && Partida._cofreUnicoCogido ? 1 : 0; } }
    /// <summary>
    /// Medal availability is read live from the current run.
    /// </summary>
    public bool missionMedalAvailableChest { get { return Partida != null && Partida._disponibleMedallaCofre; } }
    public bool missionMedalAvailableComplete { get { return Partida != null && Partida._disponibleMedallaTerminado; } }
    public bool missionMedalAvailableEnemies { get { return Partida != null && Partida._disponibleMedallaEnemigo; } }
    /// <summary>
    /// Silver key counts come straight from the GameController and are 0 outside a level.
    /// </summary>
    public int missionSilverKeysAvailable { get { return Partida != null ? Partida._numLlavesPlateadasDisponibles : 0; } }
    public int missionSilverKeysObtained { get { return Partida != null ? Partida._numLlavesPlateadasConseguidas : 0; } }
    public int missionSilverKeysUsed { get { return Partida != null ? Partida._numLlavesPlateadasUsadas : 0; } }

    /// <summary>
    /// Scans the scene for CheckPoint components on every read. FindObjectsOfType skips inactive
    /// objects.
    /// </summary>
    public int missionCheckpointsAvailable { get { return Object.FindObjectsOfType<CheckPoint>().Length; } }
    public int missionFurthestCheckpointsActived
    {
        get
        {
            // Counts each CheckPoint whose _activada is set. CheckPoint sets it on the player's
            // first entry and never clears it.
            int activados = 0;
            foreach (CheckPoint c in Object.FindObjectsOfType<CheckPoint>())
            {
                if (c._activada)
                {
                    activados++;
                }
            }
            return activados;
        }
    }

    //Heroe en juego---------------------------------------------------------------------------
    public string missionHeroName { get { return DatosController._instanceRef != null ? DatosController._instanceRef.HeroeAJugar : string.Empty; } }
    /// <summary>
    /// The hero's level, ascension, stars and skill levels come from the parameters of the hero
    /// chosen to play. Stars are read from _fusion.
    /// </summary>
    public int missionHeroLevel { get { return HeroeEnJuego != null ? HeroeEnJuego._nivelHeroe : 0; } }
    public int missionHeroAscensionLevel { get { return HeroeEnJuego != null ? HeroeEnJuego._ascension : 0; } }
    public int missionHeroStars { get { return HeroeEnJuego != null ? HeroeEnJuego._fusion : 0; } }
    public int missionHeroSkill1Level { get { return HeroeEnJuego != null ? HeroeEnJuego._nivelMagia0 : 0; } }
    public int missionHeroSkill2Level { get { return HeroeEnJuego != null ? HeroeEnJuego._nivelMagia1 : 0; } }
    /// <summary>
    /// Health and mana figures come from the live UserManager and are 0 when there is none.
    /// </summary>
    public float missionHeroHealth { get { return Jugador != null ? Jugador.VidaMaxima : 0f; } }
    public float missionHeroMana { get { return Jugador != null ? Jugador.ManaMaxima : 0f; } }
    public float missionHeroHealthRemaining { get { return Jugador != null ? Jugador.VidaActual : 0f; } }
    public float missionHeroManaRemaining { get { return Jugador != null ? Jugador.ManaActual : 0f; } }
    /// <summary>
    /// Hit, skill and potion counters come from UserManager as kept during the run.
    /// </summary>
    public int missionHitsReceived { get { return Jugador != null ? Jugador._numeroDeGolpes : 0; } }
    public int missionSkillUsed { get { return Jugador != null ? Jugador._numeroDeVecesDeSkillusadas : 0; } }
    public int missionPotionUsedHealth { get { return Jugador != null ? Jugador._numeroDePocionVidaUsadas : 0; } }
    public int missionPotionUsedMana { get { return Jugador != null ? Jugador._numeroDePocionManaUsadas : 0; } }
}
