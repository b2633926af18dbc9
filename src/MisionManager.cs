/*
 * Builds and re-checks player missions for a Unity game. A shared instance, created on first use,
 * picks a random mission type that is not already in progress. It fills a Mision with a snapshot
 * of the matching player stat as its baseline, plus a target, a hardcoin reward and localized
 * texts. Progress is recomputed later by comparing fresh stats with that baseline and is stored in
 * _elementosConseguidos out of _elementosRequeridos, so the builder and checker of each type must
 * read the same stat the same way. A separate special mission counts claims through the user
 * data's completed counter, and ComprobarDatosParaAnaliticas reports each newly finished mission
 * once.
 */
using UnityEngine;
using System.Collections.Generic;

public class MisionManager
{
    /// <summary>
    /// Values 0 to 8 are the types GetMisionAleatoria draws from. MisionEspecial is -1 and the draw
    /// starts at 0, so a random draw never yields it.
    /// </summary>
    public enum TipoDeMision
    {
        MisionEspecial = -1,
        Completar_N_Niveles = 0,
        CompletaNivel_N = 1,
        Derrotar_N_Enemigos = 2,
        Abrir_N_Cofres = 3,
        Conseguir_N_Medallas = 4,
        AlcanzaNivel_N_ConAlgunHeroe = 5,
        AlcanzarNivelHabilidad_N_ConAlgunHeroe = 6,
        Fabricar_Runa = 7,
        Consigue_N_Softcoin = 8,
    }

    public enum TipoRecompensa
    {
        SoftCoin = 0,
        Hardcoin = 1,
    }

    /// <summary>
    /// Read from DatosController._instanceRef in the constructor. If that reference was still null
    /// then, the field stays null, which is why several public methods re-read it when it is null
    /// before using it.
    /// </summary>
    DatosController _datosController;

    #region SINGLETON_VARIABLES

    private static MisionManager _instance = null;

    #endregion

    #region SINGLETON

    public MisionManager()
    {
        _datosController = DatosController._instanceRef;
    }

    /// <summary>
    /// Creates the shared instance on the first call and returns that same object on every later
    /// call.
    /// </summary>
    public static MisionManager GetInstanceCustom()
    {
        if (_instance == null)
        {
            _instance = new MisionManager();
        }
        return _instance;
    }
    #endregion

    #region MISION_ESPECIAL

    /// <summary>
    /// Starts a new special mission cycle. The next special chest time is set before the remaining
    /// time is read, so the text reflects the new schedule. The completed-missions counter is reset
    /// to zero so that only claims made from now on count towards this mission.
    /// </summary>
    public Mision GetMisionEspecial()
    {
        //Pongo el momento en que se volvera a crear la mision
        DatosController._instanceRef._datosDeUsuario.SetTiempoSiguienteCofreMisionEspecial();
        // One minute is added to the displayed time, and TotalHours is cast to int so spans over a
        // day show as, for example, 30h. Example: 5h 59m 30s becomes 6h 0m 30s and is shown as "6h
        // 0m".
        System.TimeSpan tiempoHastaProximaMision = DatosController._instanceRef._datosDeUsuario.GetTiempoRestanteCofreMisionEspecial().Add(System.TimeSpan.FromMinutes(1));

        DatosController._instanceRef._datosDeUsuario._numeroDeMisionesCompletadas = 0;

        Mision mision = new Mision(Funciones.GeneradorUUID());

        //Pongo cantidad de misiones que hay que hacer
        int misionesRequeridas = Random.Range(2, 4);

        mision._tipoDeMision = TipoDeMision.MisionEspecial;
        mision._elementosUltimosDeMision = 0;
        mision._elementosRequeridos = misionesRequeridas;
        // Stays false until MisionSlot.ReclamarPremio claims the mission, which then switches
        // ComprobarMisionEspecial to its countdown branch.
        mision._misionEspecialReclamada = false;

        mision._tipoRecompensa = TipoRecompensa.Hardcoin;
        mision._cantidadRecompensa = 6;
        mision._textoTitulo = CSVReader._localizacion["POP_MISION_SLOT_PART_1"] + " " +
                               mision._elementosRequeridos + " " + CSVReader._localizacion["POP_MISION_SLOT_PART_2"];
        mision._textoDescripcion = CSVReader._localizacion["POP_MISION_SLOT_TIEMPO"] + " "
                                    + (int)tiempoHastaProximaMision.TotalHours + "h "
                                    + tiempoHastaProximaMision.Minutes + "m";

        return mision;
    }

    /// <summary>
    /// Updates special mission progress from _numeroDeMisionesCompletadas, which ReclamarPremio
    /// increments on every claim.
    /// </summary>
    public void ComprobarMisionEspecial(Mision mision)
    {
        if (_datosController == null)
        {
            _datosController = DatosController._instanceRef;
        }
        if (!mision._misionEspecialReclamada)
        {
            int cogidas = _datosController._datosDeUsuario._numeroDeMisionesCompletadas;
            int cantidadARecoger = mision._elementosRequeridos;
            // Progress is the counter capped at the requirement. Example: with 3 required and 1
            // claimed, 2 are left and progress is 1. With 5 claimed, -2 are left and progress is
            // 3.
            int cuantoTeQueda = cantidadARecoger - cogidas;
            if (cuantoTeQueda <= 0)
            {
                mision._elementosConseguidos = mision._elementosRequeridos;
            }
            else
            {
                mision._elementosConseguidos = mision._elementosRequeridos - cuantoTeQueda;
            }
        }
        else
        {
            // Once claimed, both counts are zeroed and the slot shows the time until the next
            // special mission. This branch uses the Hours component rather than TotalHours, so
            // whole days of the span are not part of the text.
            System.TimeSpan tiempoHastaProximaMision =
            DatosController._instanceRef._datosDeUsuario.GetTiempoRestanteCofreMisionEspecial();
            mision._elementosConseguidos = 0;
            mision._elementosRequeridos = 0;
            mision._textoTitulo = CSVReader._localizacion["POP_MISION_SLOT_TIEMPO_RESTANTE"];
            mision._textoDescripcion = tiempoHastaProximaMision.Hours + "h "
                                      + tiempoHastaProximaMision.Minutes + "m";
        }
    }
    #endregion

    #region NORMALES

    /// <summary>
    /// Returns a mission of a random type that has no mission in progress. Drawing repeats until
    /// such a type comes up, so at least one of the nine drawable types must be free. The result
    /// can be null when a level builder declines because the last unlocked level is above 28;
    /// MisionSlot.SetMision shows an empty slot for null.
    /// </summary>
    public Mision GetMisionAleatoria()
    {
        if (_datosController == null)
        {
            _datosController = DatosController._instanceRef;
        }
        Mision mision = new Mision(Funciones.GeneradorUUID());
        // The enum has ten values, so Length - 1 is 9, and the exclusive bound yields 0 to 8, each
        // of which maps to a normal type.
        int numerorandom = Random.Range(0, System.Enum.GetValues(typeof(TipoDeMision)).Length - 1);
        TipoDeMision tipo = (TipoDeMision)numerorandom;
        while (ComprobarSiYaHayMisionEnCursoDeEsteTipo(tipo))
        {
            numerorandom = Random.Range(0, System.Enum.GetValues(typeof(TipoDeMision)).Length - 1);
            tipo = (TipoDeMision)numerorandom;
        }
        switch (tipo)
        {
            case TipoDeMision.Completar_N_Niveles:
                mision = GetMisionDeTipoCompletar_n_Niveles();
                break;
            case TipoDeMision.CompletaNivel_N:
                mision = GetMisionDeTipoCompletarNivel_n();
                break;
            case TipoDeMision.Derrotar_N_Enemigos:
                mision = GetMisionDerrotaA_n_Enemigos();
                break;
            case TipoDeMision.Abrir_N_Cofres:
                mision = GetMisionAbrir_n_Cofres();
                break;
            case TipoDeMision.Conseguir_N_Medallas:
                mision = GetMisionConseguir_n_Medallas();
                break;
            case TipoDeMision.AlcanzaNivel_N_ConAlgunHeroe:
                mision = GetMisionConseguirNivel_n_ConAlgunHeroe();
                break;
            case TipoDeMision.AlcanzarNivelHabilidad_N_ConAlgunHeroe:
                mision = GetMisionAlcanzarNivelHabilidad_N_ConAlgunHeroe();
                break;
            case TipoDeMision.Fabricar_Runa:
                mision = GetMisionFabricarRuna();
                break;
            case TipoDeMision.Consigue_N_Softcoin:
                mision = GetMisionConsigue_nSoftcoin();
                break;
            default:
                mision = GetMisionDeTipoCompletar_n_Niveles();
                break;
        }
        return mision;
    }

    /// <summary>
    /// Uses _datosController without a null check, so the caller must have set it first, as
    /// GetMisionAleatoria does. Returns true at the first mission in progress that has the same
    /// type.
    /// </summary>
    private bool ComprobarSiYaHayMisionEnCursoDeEsteTipo(TipoDeMision tipoParametro)
    {
        bool yaHayOtraMision = false;
        if (_datosController._datosDeUsuario._misionesEnCurso.Count > 0)
        {
            foreach(Mision mision in _datosController._datosDeUsuario._misionesEnCurso)
            {
                if (tipoParametro == mision._tipoDeMision)
                {
                    yaHayOtraMision = true;
                    break;
                }
            }
        }
        return yaHayOtraMision;
    }

    /// <summary>
    /// Offered only while the last unlocked level is 28 or lower; otherwise returns null. The
    /// baseline is the last unlocked level and the target is two more levels.
    /// </summary>
    private Mision GetMisionDeTipoCompletar_n_Niveles()
    {
        Mision mision = new Mision(Funciones.GeneradorUUID());
        int ultimoDesbloqueado = _datosController.UltimoNivelDesbloqueado();
        if (ultimoDesbloqueado <= 28)
        {
            int nivelesCompletar = 2;
            mision._tipoDeMision = TipoDeMision.Completar_N_Niveles;
            mision._elementosUltimosDeMision = ultimoDesbloqueado;
            mision._elementosRequeridos = nivelesCompletar;
            mision._tipoRecompensa = TipoRecompensa.Hardcoin;
            mision._cantidadRecompensa = 5;
            mision._textoTitulo = CSVReader._localizacion["POP_MISION_N_NIVELES_TITULO"];
            mision._textoDescripcion = CSVReader._localizacion["POP_MISION_N_NIVELES_DESCRIP_1"] + " " + nivelesCompletar.ToString() + " " + CSVReader._localizacion["POP_MISION_N_NIVELES_DESCRIP_2"];
        }
        else
        {
            mision = null;
        }
        return mision;
    }
    /// <summary>
    /// The target is the level right after the last unlocked one, and the description shows
    /// baseline + 1. For example, a last unlocked level of 12 asks for level 13. Returns null past
    /// level 28.
    /// </summary>
    private Mision GetMisionDeTipoCompletarNivel_n()
    {
        Mision mision = new Mision(Funciones.GeneradorUUID());
        int ultimoDesbloqueado = _datosController.UltimoNivelDesbloqueado();
        if (ultimoDesbloqueado <= 28)
        {
            mision._tipoDeMision = TipoDeMision.CompletaNivel_N;
            mision._elementosUltimosDeMision = ultimoDesbloqueado;
            mision._elementosRequeridos = 1;
            mision._tipoRecompensa = TipoRecompensa.Hardcoin;
            mision._cantidadRecompensa = 5;
            mision._textoTitulo = CSVReader._localizacion["POP_MISION_NIVEL_TITULO"]; ;
            mision._textoDescripcion = CSVReader._localizacion["POP_MISION_NIVEL_DESCRIP_1"] + " " + (mision._elementosUltimosDeMision
                + mision._elementosRequeridos).ToString() + " " + CSVReader._localizacion["POP_MISION_NIVEL_DESCRIP_2"];
        }
        else
        {
            mision = null;
        }
        return mision;
    }
    /// <summary>
    /// Requires 2 to 9 more defeats (the upper bound is exclusive) on top of the current total,
    /// which becomes the baseline.
    /// </summary>
    private Mision GetMisionDerrotaA_n_Enemigos()
    {
        Mision mision = new Mision(Funciones.GeneradorUUID());
        int enemigosRequeridos = Random.Range(2, 10);
        int enemigosVencidosActuales = _datosController._datosDeUsuario.TotalDeEnemigosVencidos();
        mision._elementosUltimosDeMision = enemigosVencidosActuales;
        mision._tipoDeMision = TipoDeMision.Derrotar_N_Enemigos;
        mision._elementosRequeridos = enemigosRequeridos;
        mision._tipoRecompensa = TipoRecompensa.Hardcoin;
        mision._cantidadRecompensa = 2;
        mision._textoTitulo = CSVReader._localizacion["POP_MISION_ENEMIGOS_TITULO"];
        mision._textoDescripcion = CSVReader._localizacion["POP_MISION_ENEMIGOS_DESCRIP_1"]
            + " " + mision._elementosRequeridos + " " + CSVReader._localizacion["POP_MISION_ENEMIGOS_DESCRIP_2"];
        return mision;
    }
    private Mision GetMisionAbrir_n_Cofres()
    {
        Mision mision = new Mision(Funciones.GeneradorUUID());
        // Asks for 2 or 3 more chests on top of the chests already opened.
        int cofresRequeridos = Random.Range(2, 4);
        int cofresAbiertosActuales = _datosController._datosDeUsuario.TotalCofresAbiertos();
        mision._elementosUltimosDeMision = cofresAbiertosActuales;
        mision._tipoDeMision = TipoDeMision.Abrir_N_Cofres;
        mision._elementosRequeridos = cofresRequeridos;
        mision._tipoRecompensa = TipoRecompensa.Hardcoin;
        mision._cantidadRecompensa = 2;
        mision._textoTitulo = CSVReader._localizacion["POP_MISION_ABRIR_N_COFRES_TITULO"];
        mision._textoDescripcion = CSVReader._localizacion["POP_MISION_ABRIR_N_COFRES_DESCRIP_1"]
            + " " + mision._elementosRequeridos + " " + CSVReader._localizacion["POP_MISION_ABRIR_N_COFRES_DESCRIP_2"];
        return mision;
    }
    /// <summary>
    /// Asks for 5 to 7 more medals. Each level gives up to three: finished, unique chest opened,
    /// and all enemies killed. ComprobarMisionConseguir_n_Medallas counts the same way, so the two
    /// loops must change together.
    /// </summary>
    private Mision GetMisionConseguir_n_Medallas()
    {
        Mision mision = new Mision(Funciones.GeneradorUUID());
        int medallasRequeridos = Random.Range(5, 8);
        int medallasActuales = 0;
        List<Nivel> niveles = _datosController._datosDeUsuario.Niveles;
        foreach (Nivel n in niveles)
        {
            if (n.Terminado)
            {
                medallasActuales++;
            }
            if (n.CofreUnicoAbierto)
            {
                medallasActuales++;
            }
            if (n.TodosEnemigosEliminados)
            {
                medallasActuales++;
            }
        }
        mision._elementosUltimosDeMision = medallasActuales;
        mision._tipoDeMision = TipoDeMision.Conseguir_N_Medallas;
        mision._elementosRequeridos = medallasRequeridos;
        mision._tipoRecompensa = TipoRecompensa.Hardcoin;
        mision._cantidadRecompensa = 6;
        mision._textoTitulo = CSVReader._localizacion["POP_MISION_N_MEDALLAS_TITULO"];
        mision._textoDescripcion = CSVReader._localizacion["POP_MISION_N_MEDALLAS_DESCRIP_1"]
            + " " + mision._elementosRequeridos + " " + CSVReader._localizacion["POP_MISION_N_MEDALLAS_DESCRIP_2"];
        return mision;
    }
    /// <summary>
    /// The baseline is the highest level among unlocked heroes, or 0 if none is unlocked. The
    /// target is one level above it, and the description shows that number.
    /// </summary>
    private Mision GetMisionConseguirNivel_n_ConAlgunHeroe()
    {
        Mision mision = new Mision(Funciones.GeneradorUUID());
        int nivelMasAltoHeroes = 0;
        List<HeroeParametros> heroes = _datosController._datosDeUsuario.Heroes;
        foreach (HeroeParametros p in heroes)
        {
            if (p._desbloqueado)
            {
                if (p._nivelHeroe > nivelMasAltoHeroes)
                {
                    nivelMasAltoHeroes = p._nivelHeroe;
                }
            }
        }
        mision._elementosUltimosDeMision = nivelMasAltoHeroes;
        mision._tipoDeMision = TipoDeMision.AlcanzaNivel_N_ConAlgunHeroe;
        mision._elementosRequeridos = 1;
        mision._tipoRecompensa = TipoRecompensa.Hardcoin;
        mision._cantidadRecompensa = 7;
        mision._textoTitulo = CSVReader._localizacion["POP_MISION_N_NIVEL_HEROE_TITULO"];
        mision._textoDescripcion = CSVReader._localizacion["POP_MISION_N_NIVEL_HEROE_DESCRIP_1"]
            + " " + (mision._elementosRequeridos + mision._elementosUltimosDeMision).ToString()
            + " " + CSVReader._localizacion["POP_MISION_N_NIVEL_HEROE_DESCRIP_2"];
        return mision;
    }
    /// <summary>
    /// Every hero's first skill counts towards the baseline, but a second skill only counts once
    /// the running maximum is non-zero. Example: heroes (magia0 0, magia1 4) then (2, 0) give 2,
    /// because the 4 is read while the maximum is still 0. The target is two levels above the
    /// baseline, and the checker repeats this scan.
    /// </summary>
    public Mision GetMisionAlcanzarNivelHabilidad_N_ConAlgunHeroe()
    {
        if (_datosController == null)
        {
            _datosController = DatosController._instanceRef;
        }
        Mision mision = new Mision(Funciones.GeneradorUUID());
        int nivelSkillMasAlto = 0;
        List<HeroeParametros> heroes = _datosController._datosDeUsuario.Heroes;
        foreach (HeroeParametros p in heroes)
        {
            if (p._nivelMagia0 > nivelSkillMasAlto)
            {
                nivelSkillMasAlto = p._nivelMagia0;
            }
            if (nivelSkillMasAlto != 0 && p._nivelMagia1 != 0)
            {
                if (nivelSkillMasAlto < p._nivelMagia1)
                {
                    nivelSkillMasAlto = p._nivelMagia1;
                }
            }
        }
        mision._elementosUltimosDeMision = nivelSkillMasAlto;
        mision._tipoDeMision = TipoDeMision.AlcanzarNivelHabilidad_N_ConAlgunHeroe;
        mision._elementosRequeridos = 2;
        mision._tipoRecompensa = TipoRecompensa.Hardcoin;
        mision._cantidadRecompensa = 7;
        mision._textoTitulo = CSVReader._localizacion["POP_MISION_N_NIVEL_SKILL_TITULO"];
        mision._textoDescripcion = CSVReader._localizacion["POP_MISION_N_NIVEL_SKILL_DESCRIP_1"] +
            " " + (mision._elementosRequeridos + mision._elementosUltimosDeMision).ToString() + " " + CSVReader._localizacion["POP_MISION_N_NIVEL_SKILL_DESCRIP_2"];
        return mision;
    }
    private Mision GetMisionFabricarRuna()
    {
        Mision mision = new Mision(Funciones.GeneradorUUID());
        int nivelRuna = 0;
        Constantes.TIPO_ELEMENTO tipoRuna = Constantes.TIPO_ELEMENTO.Fuego;
        List<HeroeParametros> heroes = _datosController._datosDeUsuario.Heroes;
        foreach (HeroeParametros p in heroes)
        {
            // Each hero overwrites the pick with one of its slots 0 to 4, so the last hero in the
            // list decides the rune. With no heroes, the mission asks for a level 0 Fuego rune.
            int aleatorio = Random.Range(0, 5);
            nivelRuna = p.GetSlotNivelRunaAceptable(aleatorio);
            tipoRuna = p.GetSlotTipoRunaAceptable(aleatorio);
        }

        mision._tipoDeMision = TipoDeMision.Fabricar_Runa;
        mision._elementosRequeridos = 1;
        mision._nivelDeRuna = nivelRuna;
        mision._tipoDeRuna = tipoRuna;
        mision._tipoRecompensa = TipoRecompensa.Hardcoin;
        mision._cantidadRecompensa = 3;
        mision._textoTitulo = CSVReader._localizacion["POP_MISION_CREAR_RUNA_TITULO"];
        // The rune type appears as its enum name via ToString, not as a localized string.
        mision._textoDescripcion = CSVReader._localizacion["POP_MISION_CREAR_RUNA_DESCRIP_1"]
            + " " + mision._nivelDeRuna + " " + CSVReader._localizacion["POP_MISION_CREAR_RUNA_DESCRIP_2"]
            + " " + mision._tipoDeRuna.ToString() + ".";
        return mision;
    }

    private Mision GetMisionConsigue_nSoftcoin()
    {
        Mision mision = new Mision(Funciones.GeneradorUUID());
        // The target is the highest coin amount ever reached plus 30%, truncated, and a zero
        // record is replaced by 150. Example: 150 gives 150 + 45 = 195, and 155 gives 155 +
        // (int)46.5 = 201.
        int coins = _datosController._datosDeUsuario._numeMaximoDeCoinsConseguidos;
        if (coins == 0)
        {
            coins = 150;
        }
        mision._tipoDeMision = TipoDeMision.Consigue_N_Softcoin;
        mision._coinsAObtener = coins + (int)(coins * 0.3f);
        mision._elementosRequeridos = 1;
        mision._tipoRecompensa = TipoRecompensa.Hardcoin;
        mision._cantidadRecompensa = 2;
        mision._textoTitulo = CSVReader._localizacion["POP_MISION_ORO_TITULO"];
        mision._textoDescripcion = CSVReader._localizacion["POP_MISION_ORO_DESCRIP_1"]
            + " " + mision._coinsAObtener + " " + CSVReader._localizacion["POP_MISION_ORO_DESCRIP_2"];
        return mision;
    }

    /// <summary>
    /// Recomputes _elementosConseguidos for a normal mission. MisionEspecial falls to default and
    /// is left unchanged, since ComprobarMisionEspecial handles it.
    /// </summary>
    public void ComprobarMision(Mision mision)
    {
        switch (mision._tipoDeMision)
        {
            case TipoDeMision.Completar_N_Niveles:
                ComprobarMisionCompletar_n_Niveles(mision);
                break;
            case TipoDeMision.CompletaNivel_N:
                ComprobarMisionCompletarNivel_n(mision);
                break;
            case TipoDeMision.Derrotar_N_Enemigos:
                ComprobarMisionDerrotaA_n_Enemigos(mision);
                break;
            case TipoDeMision.Abrir_N_Cofres:
                ComprobarMisionAbrir_n_Cofres(mision);
                break;
            case TipoDeMision.Conseguir_N_Medallas:
                ComprobarMisionConseguir_n_Medallas(mision);
                break;
            case TipoDeMision.AlcanzaNivel_N_ConAlgunHeroe:
                ComprobarMisionConseguirNivel_n_ConAlgunHeroe(mision);
                break;
            case TipoDeMision.AlcanzarNivelHabilidad_N_ConAlgunHeroe:
                ComprobarMisionAlcanzarNivelHabilidad_N_ConAlgunHeroe(mision);
                break;
            case TipoDeMision.Fabricar_Runa:
                ComprobarMisionFabricarRuna(mision);
                break;
            case TipoDeMision.Consigue_N_Softcoin:
                ComprobarMisionConsigue_nSoftcoin(mision);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Progress is the number of levels unlocked since the baseline, capped at the requirement.
    /// </summary>
    private void ComprobarMisionCompletar_n_Niveles(Mision mision)
    {
        //Hago la comprobacion para cada mision
        int ultimoDesbloqueado = _datosController.UltimoNivelDesbloqueado();
        int nivelesACompletar = mision._elementosRequeridos + mision._elementosUltimosDeMision;
        if (ultimoDesbloqueado >= nivelesACompletar)
        {
            mision._elementosConseguidos = mision._elementosRequeridos;
        }
        else
        {
            // Example: baseline 10, 2 required and last unlocked 11 give a target of 12, 1 level
            // left and progress 1.
            int cuantoTeQueda = nivelesACompletar - ultimoDesbloqueado;
            cuantoTeQueda = mision._elementosRequeridos - cuantoTeQueda;
            mision._elementosConseguidos = cuantoTeQueda;
        }
    }
    /// <summary>
    /// The level is looked up by its number as a string. Progress is only ever raised to 1, once
    /// that level is finished, and is never lowered here.
    /// </summary>
    private void ComprobarMisionCompletarNivel_n(Mision mision)
    {
        if (_datosController == null)
        {
            _datosController = DatosController._instanceRef;
        }
        int nivelACoger = mision._elementosUltimosDeMision + mision._elementosRequeridos;
        Nivel nivel = _datosController.GetNivel(nivelACoger.ToString());
        if (nivel.Terminado)
        {
            mision._elementosConseguidos = 1;
        }
    }
    /// <summary>
    /// Progress is the current total minus the baseline, capped at the requirement. Example:
    /// baseline 40, 5 required and 43 now give 2 left and progress 3.
    /// </summary>
    private void ComprobarMisionDerrotaA_n_Enemigos(Mision mision)
    {
        int enemigosActuales = _datosController._datosDeUsuario.TotalDeEnemigosVencidos();
        int enemigosANecesitar = mision._elementosUltimosDeMision + mision._elementosRequeridos;
        int cuantoTeQueda = enemigosANecesitar - enemigosActuales;
        if (cuantoTeQueda <= 0)
        {
            mision._elementosConseguidos = mision._elementosRequeridos;
        }
        else
        {
            mision._elementosConseguidos = mision._elementosRequeridos - cuantoTeQueda;
        }
    }
    /// <summary>
    /// Uses the same capped difference, applied to the total of opened chests.
    /// </summary>
    private void ComprobarMisionAbrir_n_Cofres(Mision mision)
    {
        int cofresAbiertos = _datosController._datosDeUsuario.TotalCofresAbiertos();
        int cofresANecesitar = mision._elementosUltimosDeMision + mision._elementosRequeridos;
        int cuantoTeQueda = cofresANecesitar - cofresAbiertos;
        if (cuantoTeQueda <= 0)
        {
            mision._elementosConseguidos = mision._elementosRequeridos;
        }
        else
        {
            mision._elementosConseguidos = mision._elementosRequeridos - cuantoTeQueda;
        }
    }
    /// <summary>
    /// Recounts medals exactly as GetMisionConseguir_n_Medallas does, then applies the capped
    /// difference against the baseline.
    /// </summary>
    private void ComprobarMisionConseguir_n_Medallas(Mision mision)
    {
        int medallasActuales = 0;
        List<Nivel> niveles = _datosController._datosDeUsuario.Niveles;
        foreach (Nivel n in niveles)
        {
            if (n.Terminado)
            {
                medallasActuales++;
            }
            if (n.CofreUnicoAbierto)
            {
                medallasActuales++;
            }
            if (n.TodosEnemigosEliminados)
            {
                medallasActuales++;
            }
        }
        int medallasANecesitar = mision._elementosUltimosDeMision + mision._elementosRequeridos;
        int cuantoTeQueda = medallasANecesitar - medallasActuales;
        if (cuantoTeQueda <= 0)
        {
            mision._elementosConseguidos = mision._elementosRequeridos;
        }
        else
        {
            mision._elementosConseguidos = mision._elementosRequeridos - cuantoTeQueda;
        }
    }
    /// <summary>
    /// Sets progress to 1 once the highest unlocked hero level reaches baseline + 1; otherwise
    /// progress is left unchanged.
    /// </summary>
    private void ComprobarMisionConseguirNivel_n_ConAlgunHeroe(Mision mision)
    {
        int nivelMasAltoHeroes = 0;
        List<HeroeParametros> heroes = _datosController._datosDeUsuario.Heroes;
        foreach (HeroeParametros p in heroes)
        {
            if (p._desbloqueado)
            {
                if (p._nivelHeroe > nivelMasAltoHeroes)
                {
                    nivelMasAltoHeroes = p._nivelHeroe;
                }
            }
        }
        int nivelANecesitar = mision._elementosUltimosDeMision + mision._elementosRequeridos;
        if (nivelMasAltoHeroes >= nivelANecesitar)
        {
            mision._elementosConseguidos = 1;
        }
    }
    /// <summary>
    /// Repeats the builder's skill scan and gives partial progress. Example: baseline 3, 2 required
    /// and a current best of 4 give a target of 5, 1 left and progress 1.
    /// </summary>
    private void ComprobarMisionAlcanzarNivelHabilidad_N_ConAlgunHeroe(Mision mision)
    {
        int nivelSkillMasAlto = 0;
        List<HeroeParametros> heroes = _datosController._datosDeUsuario.Heroes;
        foreach (HeroeParametros p in heroes)
        {
            if (p._nivelMagia0 > nivelSkillMasAlto)
            {
                nivelSkillMasAlto = p._nivelMagia0;
            }
            if (nivelSkillMasAlto != 0 && p._nivelMagia1 != 0)
            {
                if (nivelSkillMasAlto < p._nivelMagia1)
                {
                    nivelSkillMasAlto = p._nivelMagia1;
                }
            }
        }
        int nivelSkillANecesitar = mision._elementosUltimosDeMision + mision._elementosRequeridos;
        int cuantoTeQueda = nivelSkillANecesitar - nivelSkillMasAlto;
        if (cuantoTeQueda <= 0)
        {
            mision._elementosConseguidos = mision._elementosRequeridos;
        }
        else
        {
            mision._elementosConseguidos = mision._elementosRequeridos - cuantoTeQueda;
        }
    }
    private void ComprobarMisionFabricarRuna(Mision mision)
    {
        Constantes.TIPO_ELEMENTO tipoRuna = mision._tipoDeRuna;
        int nivelRuna = mision._nivelDeRuna;
        // The inventory is checked first, and hero slots are scanned only when the inventory has
        // no match.
        List<Runa> runas = _datosController.GetRunasCoincidentesConInventario(tipoRuna, nivelRuna);
        bool runaEncontrada = false;
        if (runas.Count > 0)
        {
            runaEncontrada = true;
        }
        if (!runaEncontrada)
        {
            List<HeroeParametros> heroes = _datosController._datosDeUsuario.Heroes;
            foreach (HeroeParametros p in heroes)
            {
                for (int i = 0; i < 5; i++)
                {
                    // Null slots are skipped. A rune in any slot 0 to 4 of any hero with the
                    // stored type and level counts as found.
                    if(p.GetRunaSlot(i) != null)
                    {
                        Runa r = p.GetRunaSlot(i);
                        if (r._tipoDeRuna == tipoRuna && r._nivelDeRuna == nivelRuna)
                        {
                            runaEncontrada = true;
                        }
                    }
                }
            }
        }
        if (runaEncontrada)
        {
            mision._elementosConseguidos = 1;
        }
    }
    /// <summary>
    /// Compares the record of coins ever reached, not the current balance, with the target fixed
    /// when the mission was built.
    /// </summary>
    private void ComprobarMisionConsigue_nSoftcoin(Mision mision)
    {
        int coins = _datosController._datosDeUsuario._numeMaximoDeCoinsConseguidos;
        if (coins >= mision._coinsAObtener)
        {
            mision._elementosConseguidos = 1;
        }
    }
    #endregion

    #region  ANALITICAS

    /// <summary>
    /// Re-checks every mission in progress and reports each finished one. _comprobadoParaAnaliticas
    /// is set before reporting so later calls skip it. Uses _datosController without re-reading it,
    /// so it must already be set.
    /// </summary>
    public void ComprobarDatosParaAnaliticas(AnaliticsPack.SCREEN_TYPE lugar)
    {
        if (_datosController._datosDeUsuario._misionesEnCurso.Count > 0)
        {
            foreach (Mision mision in _datosController._datosDeUsuario._misionesEnCurso)
            {
                ComprobarMision(mision);
                if (mision.Terminado && !mision._comprobadoParaAnaliticas)
                {
                    mision._comprobadoParaAnaliticas = true;
                    AnaliticsController._analiticsPack.commonScreen = lugar.ToString();
                    AnaliticsController._analiticsPack.questID = mision.UUID;
                    AnaliticsController._analiticsPack.questName = mision._tipoDeMision.ToString();
                    AnaliticsController._instanceRef.questCompleted();
                }
            }
        }
    }
    #endregion
}
