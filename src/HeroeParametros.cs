/*
 * Holds one hero's saved progress (level, experience, fusion count, skill levels, five rune slots
 * and the IDs of runes consumed in fusions) next to base values and multipliers that are not saved
 * with it and are refilled from a bundled JSON by CargarDatosBasicosDeMemoria. Every stat getter
 * recomputes on each read: the level formula applied to the base value and its multiplier, plus
 * the sum of runes now in slots, plus the sum of fused runes, which AddValoresDeRunasYaFusionadas
 * rebuilds into the RYF fields. The NonSerialized fields hold defaults after loading saved data,
 * so CargarDatosBasicosDeMemoria must run before the getters give meaningful stats. Slot helpers
 * decide which rune level a slot accepts, and RunasAceptablesParaFusionar checks the slots before
 * SumarEstadisticasRunasFusion moves all five runes into the fused list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Only the public and SerializeField members without NonSerialized are written with the saved
/// data: the progress ints, the slot array and the fused rune ID list.
/// </summary>
[System.Serializable]
public class HeroeParametros {

	/* Parametros siempre archivados al finalizar partida */
	public string _nombre;
	public bool _desbloqueado;
	public int _ascension;
	public int _fusion;
	public int _experienciaTotal;
	public int _nivelHeroe;
	public int _experiencia;
	public int _nivelMagia0;
    public int _nivelMagia1;

    /* Estos parametros no cambian durante toda la vida del juego.
     * Se carga un script de estatico con los datos relacionados por cada 
     * referencia de heroe en la build de Unity. 
     * Y cuando es necesario se desserializa para calcular la estadisticas finales de una heroe.
     */
    [System.NonSerialized]
	public Constantes.TIPO_HEROE _tipoHeroe;
	[System.NonSerialized]
	public Constantes.TIPO_ELEMENTO _elemento;
	[System.NonSerialized]
	private float _multVida;
	[System.NonSerialized]
	private float _multMana; 
	[System.NonSerialized]
	private float _multAD; 
	[System.NonSerialized]
	private float _multAP; 
	[System.NonSerialized]
	private float _multDamageCritico; 
	[System.NonSerialized]
	private float _multProbabilidadCritico; 
	[System.NonSerialized]
	private float _multRoboVida; 
	[System.NonSerialized]
	private float _multVelocidad; 
	[System.NonSerialized]
	private float _multDefensaFisica; 
	[System.NonSerialized]
	private float _multDefensaMagica; 
	[System.NonSerialized]
	private float _multBloqueo; 
	[System.NonSerialized]
	private float _multSkill0; 
	[System.NonSerialized]
	private float _multSkill1; 

	[System.NonSerialized]
	private float _maxVida;
	[System.NonSerialized]
	private float _maxMana;
	[System.NonSerialized]
	private float _damageBasicoAD;
	[System.NonSerialized]
	private float _damageBasicoAP;
	[System.NonSerialized]
	private float _damageCritico;
	[System.NonSerialized]
	private float _probabiCritico;
	[System.NonSerialized]
	private float _roboDeVidaPorcentaje;
	[System.NonSerialized]
	private float _esquivoPorcentaje;
	[System.NonSerialized]
	private float _velocidadCorrer;
	[System.NonSerialized]
	private float _defensaFisica;
	[System.NonSerialized]
	private float _defensaMagica;
	[System.NonSerialized]
	private float _damageSlot0;
	[System.NonSerialized]
	private float _damageSlot1;
	[System.NonSerialized]
	public float _costeManaMagia0;
	[System.NonSerialized]
	public float _costeManaMagia1;
	[System.NonSerialized]
	public float _tiempoSlot0;
	[System.NonSerialized]
	public float _tiempoSlot1;
	[System.NonSerialized]
	public float _distanciaDeAtque;
	
    // Variables para guardar durante ejecucion.
	[System.NonSerialized]
	private float _vidaMaxRYF;
	[System.NonSerialized]
	private float _manaMaxRYF;
	[System.NonSerialized]
	private float _damageBasicoADRYF;
	[System.NonSerialized]
	private float _damageBasicoAPRYF;
	[System.NonSerialized]
	private float _damageCriticoRYF;
	[System.NonSerialized]
	private float _probabiCriticoRYF;
	[System.NonSerialized]
	private float _roboDeVidaPorcentajeRYF;
	[System.NonSerialized]
	private float _esquivoPorcentajeRYF;
	[System.NonSerialized]
	private float _velocidadCorrerRYF;
	[System.NonSerialized]
	private float _defensaFisicaRYF;
	[System.NonSerialized]
	private float _defensaMagicaRYF;


	/* Los slot disponibles de runas */
	[SerializeField]
	private SlotRanuraRunaInventario[] _slotsRunas;

    // Referencias de las runas ya sumadas en fusiones
	[SerializeField]
	public List<int> _runasYaFusionadas;

    /// <summary>
    /// Builds only the empty five slots and fused list; every base stat and multiplier stays zero
    /// until CargarDatosBasicosDeMemoria or the long constructor fills them.
    /// </summary>
    public HeroeParametros() {
		Init ();
	}

	public HeroeParametros(string nombre, bool desbloqueado, Constantes.TIPO_HEROE tipoHeroe, int ascension, 
	                       Constantes.TIPO_ELEMENTO elemento,  float damageCritico, float probabiCritico,
	                       float damageBasicoAD, float damageBasicoAP, float roboDeVidaPorcentaje, float esquivoPorcentaje,
	                       float damageSlot0, float damageSlot1, float maxVida, float maxMana, float distanciaDeAtque,
	                       float costeManaMagia0, float costeManaMagia1, float velocidadCorrer, 
	                       float tiempoSlot0, float tiempoSlot1, float defensaFisica, float defensaMagica) {
		// Init runs first so the slot array and fused list exist before anything else touches this
		// object.
		Init();
		_nombre = nombre;
		_desbloqueado = desbloqueado;
		_tipoHeroe = tipoHeroe;
		_ascension = ascension;
		_elemento = elemento;
		_distanciaDeAtque = distanciaDeAtque;

		_costeManaMagia0 = costeManaMagia0;
		_costeManaMagia1 = costeManaMagia1;
		_tiempoSlot0 = tiempoSlot0;
		_tiempoSlot1 = tiempoSlot1;

		// These go through the property setters, which store the raw base value only; the getters
		// add level scaling and runes on top later, so the arguments are base values, not final
		// totals.
		DamageCritico = damageCritico;
		ProbabiCritico = probabiCritico;
		DamageBasicoAD = damageBasicoAD;
		DamageBasicoAP = damageBasicoAP;
		RoboDeVidaPorcentaje = roboDeVidaPorcentaje;
		EsquivoPorcentaje = esquivoPorcentaje;
		DamageSlot0 = damageSlot0;
		DamageSlot1 = damageSlot1;
		VidaMax = maxVida;
		ManaMax = maxMana;
		VelocidadCorrer = velocidadCorrer;
		DefensaFisica = defensaFisica;
		DefensaMagica = defensaMagica;
	}

	/// <summary>
	/// The setter adds the previous _experiencia to _experienciaTotal before replacing it. Example:
	/// _experiencia 40 and total 100, then setting 0 gives total 140 and _experiencia 0; setting 40
	/// again over 40 also adds 40 to the total.
	/// </summary>
	public int Experiencia {
		get { return _experiencia; }
		set { _experienciaTotal += _experiencia; _experiencia = value; }
	}
	/// <summary>
	/// Final life = level formula on _maxVida with _nivelHeroe and _multVida, plus the Vida of
	/// every slotted rune, plus fused runes. Example: formula gives 300, slotted runes give 20 and
	/// 30, fused runes give 10, result 360. Each read builds a new list and looks up every fused
	/// rune again. The setter stores only the base value.
	/// </summary>
	public float VidaMax {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float vidaTotal = Funciones.FormulaEstadisticasHeroes(_maxVida, _nivelHeroe, _multVida);
			vidaTotal += parse._maxVida;
			AddValoresDeRunasYaFusionadas();
			vidaTotal += _vidaMaxRYF;
			return vidaTotal;
		}
		set {
			_maxVida = value;
		}
	}
	/// <summary>
	/// Same three-part sum as VidaMax, using _maxMana, _multMana and the runes' _mana.
	/// </summary>
	public float ManaMax {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float manaTotal = Funciones.FormulaEstadisticasHeroes(_maxMana, _nivelHeroe, _multMana);
			manaTotal += parse._maxMana;
			AddValoresDeRunasYaFusionadas();
			manaTotal += _manaMaxRYF;
			return manaTotal;
		}
		set {
			_maxMana = value;
		}
	}
	/// <summary>
	/// Physical damage: level formula on _damageBasicoAD with _multAD, plus the runes'
	/// _damageFisico from slots and fusions.
	/// </summary>
	public float DamageBasicoAD {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float damageTotal = Funciones.FormulaEstadisticasHeroes(_damageBasicoAD, _nivelHeroe, _multAD);
			damageTotal += parse._damageBasicoAD;
			AddValoresDeRunasYaFusionadas();
			damageTotal += _damageBasicoADRYF;
			return damageTotal;
		}
		set {
			_damageBasicoAD = value;
		}
	}
	/// <summary>
	/// Magic damage: level formula on _damageBasicoAP with _multAP, plus the runes' _damageMagico
	/// from slots and fusions.
	/// </summary>
	public float DamageBasicoAP {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float damageTotal = Funciones.FormulaEstadisticasHeroes(_damageBasicoAP, _nivelHeroe, _multAP);
			damageTotal += parse._damageBasicoAP;
			AddValoresDeRunasYaFusionadas();
			damageTotal += _damageBasicoAPRYF;
			return damageTotal;
		}
		set {
			_damageBasicoAP = value;
		}
	}
	/// <summary>
	/// Critical damage adds the runes' _damageCritico from slots and fusions to the scaled base.
	/// </summary>
	public float DamageCritico {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float damageTotal = Funciones.FormulaEstadisticasHeroes(_damageCritico, _nivelHeroe, _multDamageCritico);
			damageTotal += parse._damageCritico;
			AddValoresDeRunasYaFusionadas();
			damageTotal += _damageCriticoRYF;
			return damageTotal;
		}
		set {
			_damageCritico = value;
		}
	}
	/// <summary>
	/// Critical chance adds the runes' _probabilidadCritico from slots and fusions to the scaled
	/// base.
	/// </summary>
	public float ProbabiCritico {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float probabiCriticoTotal = Funciones.FormulaEstadisticasHeroes(_probabiCritico, _nivelHeroe, _multProbabilidadCritico);
			probabiCriticoTotal += parse._probabiCritico;
			AddValoresDeRunasYaFusionadas();
			probabiCriticoTotal += _probabiCriticoRYF;
			return probabiCriticoTotal;
		}
		set {
			_probabiCritico = value;
		}
	}
	/// <summary>
	/// Life steal adds the runes' _roboDeVida from slots and fusions to the scaled base.
	/// </summary>
	public float RoboDeVidaPorcentaje {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float roboDeVidaTotal = Funciones.FormulaEstadisticasHeroes(_roboDeVidaPorcentaje, _nivelHeroe, _multRoboVida);
			roboDeVidaTotal += parse._roboDeVidaPorcentaje;
			AddValoresDeRunasYaFusionadas();
			roboDeVidaTotal += _roboDeVidaPorcentajeRYF;
			return roboDeVidaTotal;
		}
		set {
			_roboDeVidaPorcentaje = value;
		}
	}
	/// <summary>
	/// Scaled with _multBloqueo, and both rune sums feed this stat from the runes' _bloqueo field.
	/// </summary>
	public float EsquivoPorcentaje {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float esquivoTotal = Funciones.FormulaEstadisticasHeroes(_esquivoPorcentaje, _nivelHeroe, _multBloqueo);
			esquivoTotal += parse._esquivoPorcentaje;
			AddValoresDeRunasYaFusionadas();
			esquivoTotal += _esquivoPorcentajeRYF;
			return esquivoTotal;
		}
		set {
			_esquivoPorcentaje = value;
		}
	}
	/// <summary>
	/// Running speed adds the runes' _velocidad from slots and fusions to the scaled base.
	/// </summary>
	public float VelocidadCorrer {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float velocidadCorrerTotal = Funciones.FormulaEstadisticasHeroes(_velocidadCorrer, _nivelHeroe, _multVelocidad);
			velocidadCorrerTotal += parse._velocidadCorrer;
			AddValoresDeRunasYaFusionadas();
			velocidadCorrerTotal += _velocidadCorrerRYF;
			return velocidadCorrerTotal;
		}
		set {
			_velocidadCorrer = value;
		}
	}
	/// <summary>
	/// Physical defence adds the runes' _defensaFisica from slots and fusions to the scaled base.
	/// </summary>
	public float DefensaFisica {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float defensaFisica = Funciones.FormulaEstadisticasHeroes(_defensaFisica, _nivelHeroe, _multDefensaFisica);
			defensaFisica += parse._defensaFisica;
			AddValoresDeRunasYaFusionadas();
			defensaFisica += _defensaFisicaRYF;
			return defensaFisica;
		}
		set {
			_defensaFisica = value;
		}
	}
	/// <summary>
	/// Magic defence adds the runes' _defensaMagica from slots and fusions to the scaled base.
	/// </summary>
	public float DefensaMagica {
		get {
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			ParseEstadisticasHeroe parse = GetSumaDeEstadisticasDeRunasEnSlots(runasEnSlots);
			float defensaMagica = Funciones.FormulaEstadisticasHeroes(_defensaMagica, _nivelHeroe, _multDefensaMagica);
			defensaMagica += parse._defensaMagica;
			AddValoresDeRunasYaFusionadas();
			defensaMagica += _defensaMagicaRYF;
			return defensaMagica;
		}
		set {
			_defensaMagica = value;
		}
	}
	/// <summary>
	/// Skill damage scales with the skill's own level _nivelMagia0, not the hero level, and runes
	/// never add to it.
	/// </summary>
	public float DamageSlot0 {
		get {
			float damageSkill = Funciones.FormulaEstadisticasHeroes(_damageSlot0, _nivelMagia0, _multSkill0);
			return damageSkill;
		}
		set {
			_damageSlot0 = value;
		}
	}
	/// <summary>
	/// Same as DamageSlot0 but with _nivelMagia1 and _multSkill1.
	/// </summary>
	public float DamageSlot1 {
		get {
			float damageSkill = Funciones.FormulaEstadisticasHeroes(_damageSlot1, _nivelMagia1, _multSkill1);
			return damageSkill;
		}
		set {
			_damageSlot1 = value;
		}
	}

	/* Metodos */
	private void Init() {
		// The hero always has exactly five slots; every index-taking method below expects 0 to 4,
		// and any other index throws IndexOutOfRangeException.
		_runasYaFusionadas = new List<int>();
		_slotsRunas = new SlotRanuraRunaInventario[5];
		for (int i = 0; i < 5; i ++) {
			_slotsRunas[i] = new SlotRanuraRunaInventario();
		}
	}

	public bool GetSlotVacio(int indice) {
		return _slotsRunas[indice].SlotVacio;
	}

	public void SetSlotTipoRunaAceptable(int indice, Constantes.TIPO_ELEMENTO tipoRuna) {
		_slotsRunas[indice].TipoRunaAceptable = tipoRuna;
	}
	public Constantes.TIPO_ELEMENTO GetSlotTipoRunaAceptable(int indice) {
		return _slotsRunas[indice].TipoRunaAceptable;
	}

	/// <summary>
	/// Passing null empties the slot; any rune object is stored without checking its element or
	/// level.
	/// </summary>
	public void SetRunaSlot(int indice, Runa runa) {
		if (runa == null) {
			_slotsRunas[indice].RunaEquipada = null;
		}
		_slotsRunas[indice].RunaEquipada = runa;
	}
	/// <summary>
	/// Returns null when the slot is empty, otherwise the equipped rune.
	/// </summary>
	public Runa GetRunaSlot(int indice) {
		Runa runaSlot = null;
		if (_slotsRunas[indice].SlotVacio) {
		} else {
			runaSlot = _slotsRunas[indice].RunaEquipada;
		}
		return runaSlot;
	}

	/// <summary>
	/// The cap from hero level is 1 below 21, then 2 from 21, 3 from 41, 4 from 61 and 5 from 81.
	/// If the cap exceeds _fusion the result is _fusion + 1, otherwise the cap. Example: level 45
	/// gives cap 3; fusion 1 returns 2, fusion 3 returns 3. The index is not read, so all slots
	/// share the answer.
	/// </summary>
	public int GetSlotNivelRunaAceptable(int indice) {
		int nivelRuna = 1; // esto es el maximo estandar de nivel de runa que puede aceptar un slot 
		int nivelMaximoPorNivelheroe = 1;
		if (_nivelHeroe >= 21) {
			nivelMaximoPorNivelheroe = 2;
		}
		if (_nivelHeroe >= 41) {
			nivelMaximoPorNivelheroe = 3;
		}
		if (_nivelHeroe >= 61) {
			nivelMaximoPorNivelheroe = 4;
		}
		if (_nivelHeroe >= 81) {
			nivelMaximoPorNivelheroe = 5;
		}
		if (_nivelHeroe >= 99) {
			nivelMaximoPorNivelheroe = 5;
		}

		if (nivelMaximoPorNivelheroe > this._fusion) {
			nivelRuna = this._fusion + 1;
		} else {
			nivelRuna = nivelMaximoPorNivelheroe;
		}
		return nivelRuna;
	}

	/// <summary>
	/// Returns a new list in slot order, skipping empty slots; it is empty when no rune is
	/// equipped.
	/// </summary>
	public List<Runa> GetTodasLasRunasEquipadas() {
		List<Runa> runasEnSlots = new List<Runa>();
		foreach (var item in _slotsRunas) {
			if (item.RunaEquipada != null) {
				runasEnSlots.Add(item.RunaEquipada);
			}
		}
		return runasEnSlots;
	}
	/// <summary>
	/// Adds each rune's stats into a fresh ParseEstadisticasHeroe, mapping _bloqueo to
	/// _esquivoPorcentaje and _damageFisico/_damageMagico to AD/AP; an empty list yields all zeros.
	/// </summary>
	public ParseEstadisticasHeroe GetSumaDeEstadisticasDeRunasEnSlots(List<Runa> runasEnSlots) {
		ParseEstadisticasHeroe parse = new ParseEstadisticasHeroe();
		foreach (var item in runasEnSlots) {
			parse._maxVida += item.Vida;
			parse._maxMana += item._mana;
			parse._damageBasicoAD += item._damageFisico;
			parse._damageBasicoAP += item._damageMagico;
			parse._damageCritico += item._damageCritico;
			parse._probabiCritico += item._probabilidadCritico;
			parse._roboDeVidaPorcentaje += item._roboDeVida;
			parse._esquivoPorcentaje += item._bloqueo;
			parse._velocidadCorrer += item._velocidad;
			parse._defensaMagica += item._defensaMagica;
			parse._defensaFisica += item._defensaFisica;
		}
		return parse;
	}

	/// <summary>
	/// True only when all five slots hold a rune and every rune's _nivelDeRuna equals _fusion + 1.
	/// Example: with _fusion 2, five level-3 runes pass, while one level-2 rune fails. The level
	/// loop runs only once the slots are full.
	/// </summary>
	public bool RunasAceptablesParaFusionar() {
		bool resultado = true;
		bool slotsLlenos = true;
		for (int i = 0; i < 5; i++) {
			if (GetSlotVacio(i)) { // todos los slots deben estar llenos
				slotsLlenos = false;
				resultado = false;
				break;
			}
		}
		if (slotsLlenos) { // las runas dentro deben ser del nivel actual de como vale la fusion
			List<Runa> runasEnSlots = GetTodasLasRunasEquipadas();
			foreach (var item in runasEnSlots) {
				if ((item._nivelDeRuna - 1) != this._fusion) {
					resultado = false;
					break;				
				}
			}
		}
		return resultado;
	}


	/// <summary>
	/// Reads the text resource DatosDeHeroes/ plus nombre plus "_datosBasicos" and overwrites name,
	/// type, element, unlock flag, base stats and multipliers with its values. Saved progress such
	/// as level, fusion and equipped runes is left as it is.
	/// </summary>
	public void CargarDatosBasicosDeMemoria(string nombre, int ascension) {
		string jsonContent =  SaveLoad.LoadResourceTextfile("DatosDeHeroes/", (nombre + "_datosBasicos"));
		ParseEstadisticasHeroe parse = JsonUtility.FromJson<ParseEstadisticasHeroe>(jsonContent);
		_nombre = parse._nombre;
		_tipoHeroe = parse._tipoHeroe;
		_elemento = parse._elemento;

		_desbloqueado = parse._desbloqueado;
		_distanciaDeAtque = parse._distanciaDeAtque;
		_costeManaMagia0 = parse._costeManaMagia0;
		_costeManaMagia1 = parse._costeManaMagia1;
		_tiempoSlot0 = parse._tiempoSlot0;
		_tiempoSlot1 = parse._tiempoSlot1;

		// The setters store these as base values; the getters scale them later.
		VidaMax = parse._maxVida;
		ManaMax = parse._maxMana;
		DamageBasicoAD = parse._damageBasicoAD;
		DamageBasicoAP = parse._damageBasicoAP;
		DamageCritico = parse._damageCritico;
		ProbabiCritico = parse._probabiCritico;
		RoboDeVidaPorcentaje = parse._roboDeVidaPorcentaje;
		EsquivoPorcentaje = parse._esquivoPorcentaje;
		VelocidadCorrer = parse._velocidadCorrer;
		DefensaFisica = parse._defensaFisica;
		DefensaMagica = parse._defensaMagica;
		DamageSlot0 = parse._damageSlot0;
		DamageSlot1 = parse._damageSlot1;

		_multVida = parse._multVida;
		_multMana = parse._multMana;
		_multAD = parse._multAD;
		_multAP = parse._multAP;
		_multDamageCritico = parse._multDamageCritico;
		_multProbabilidadCritico = parse._multProbabilidadCritico;
		_multRoboVida = parse._multRoboVida;
		_multVelocidad = parse._multVelocidad;
		_multDefensaFisica = parse._multDefensaFisica;
		_multDefensaMagica = parse._multDefensaMagica;
		_multBloqueo = parse._multBloqueo;
		_multSkill0 = parse._multSkill0;
		_multSkill1 = parse._multSkill1;

		// Copies only each slot's accepted element, keeping equipped runes; the JSON must list at
		// least as many slots as this hero has, or the index throws.
		for (int i = 0; i < _slotsRunas.Length; i++) {
			_slotsRunas[i].TipoRunaAceptable = parse._slotsRunas[i].TipoRunaAceptable;
		}
	}

	/// <summary>
	/// Zeroes every RYF field and then sums again, so repeated getter calls never pile up; each
	/// fused ID is fetched through DatosController._instanceRef, and a duplicated ID is counted
	/// once per entry.
	/// </summary>
	private void AddValoresDeRunasYaFusionadas() {
		_vidaMaxRYF = 0f;
		_manaMaxRYF = 0f;
		_damageBasicoADRYF = 0f;
		_damageBasicoAPRYF = 0f;
		_damageCriticoRYF = 0f;
		_probabiCriticoRYF = 0f;
		_roboDeVidaPorcentajeRYF = 0f;
		_esquivoPorcentajeRYF = 0f;
		_velocidadCorrerRYF = 0f;
		_defensaFisicaRYF = 0f;
		_defensaMagicaRYF = 0f;
		// With no fused runes the RYF totals stay at zero.
		if (_runasYaFusionadas.Count > 0) {
			foreach (var item in _runasYaFusionadas) { // ID de runa
				Runa runaMemoria = DatosController._instanceRef.GetCopiaDeRuna(item);
				_vidaMaxRYF += runaMemoria.Vida;
				_manaMaxRYF += runaMemoria._mana;
				_damageBasicoADRYF += runaMemoria._damageFisico;
				_damageBasicoAPRYF += runaMemoria._damageMagico;
				_damageCriticoRYF += runaMemoria._damageCritico;
				_probabiCriticoRYF += runaMemoria._probabilidadCritico;
				_roboDeVidaPorcentajeRYF += runaMemoria._roboDeVida;
				_esquivoPorcentajeRYF += runaMemoria._bloqueo;
				_velocidadCorrerRYF += runaMemoria._velocidad;
				_defensaFisicaRYF += runaMemoria._defensaFisica;
				_defensaMagicaRYF += runaMemoria._defensaMagica;
			}
		}
	}

	/// <summary>
	/// Every slot must hold a rune, since reading _referencia on an empty slot throws
	/// NullReferenceException; calling RunasAceptablesParaFusionar first ensures that. Each rune's
	/// ID is kept and the slot emptied, and _fusion is left unchanged here.
	/// </summary>
	public void SumarEstadisticasRunasFusion() {
		foreach (var item in _slotsRunas) {
			Runa runa = item.RunaEquipada;
			_runasYaFusionadas.Add(runa._referencia); // aca guardamos como copia de runa ...
			item.RunaEquipada = null; // quitarlo del heroe
		}
		// Recomputes the RYF totals right away so they include the runes just added.
		AddValoresDeRunasYaFusionadas(); // esto es para que las estadisticas se auto contenga a si misma dentro de los parametros. luego, guardar en la partida y se recarga el parametro.
	}

	/// <summary>
	/// Orders heroes by _nombre with string.CompareTo; a null argument throws
	/// NullReferenceException, as does a null _nombre on this hero.
	/// </summary>
	public int CompareTo(HeroeParametros value) {
		int result = 0;
		if (value == null) {
			throw new System.NullReferenceException();
		}
		result = this._nombre.CompareTo(value._nombre);
		return result;
	}
}
