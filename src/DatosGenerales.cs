/*
 * Builds and serves one in-memory catalogue of runes, hero tokens and potions. The first call to
 * GetInstanceCustom creates the only instance. Its constructor runs Init, which fills the three
 * lists from hard-coded values and from strings read through CSVReader._localizacion. After that,
 * lookups go one of two ways. By reference number, they use two dictionaries that are built lazily
 * from the lists on first use and return the result of Copia(). By hero type or rune level, they
 * use List.Find and FindAll, which hand back the list's own elements. The localization table must
 * be loaded before the first GetInstanceCustom call, and every item reference must be unique
 * across all three lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The private constructor makes GetInstanceCustom the only way to get an instance, and all
/// catalogue state lives in that one object.
/// </summary>
public class DatosGenerales  {
	/// <summary>
	/// Holds the instance once GetInstanceCustom has built it. Nothing in this class sets it back
	/// to null, so Init runs at most once through that path.
	/// </summary>
	private static DatosGenerales _instanceRef;

	/// <summary>
	/// Master lists, filled by Init in insertion order. Every lookup below reads from these, either
	/// directly or through a dictionary snapshot taken on the first keyed lookup.
	/// </summary>
	[SerializeField]private List<Runa> _runasTotales = new List<Runa>();
	[SerializeField]private List<TokenHeroe> _tokensHeroeTotales = new List<TokenHeroe>();
	[SerializeField]private List<Pocion> _pocionesTotales = new List<Pocion>();

	/// <summary>
	/// Reference-to-rune index used only by GetCopiaDeRunaDeDiccionario. It is filled from
	/// _runasTotales the first time that method runs while the index is empty.
	/// </summary>
	private Dictionary<int, Runa> _runasTotalesDiccionario = new Dictionary<int, Runa>();
	/// <summary>
	/// Combined index over runes, tokens and potions, keyed by reference. All three share one key
	/// space, so a reference used in two lists makes the fill throw on the second Add.
	/// </summary>
	private Dictionary<int, Item> _itemsTotalesDiccionario = new Dictionary<int, Item> ();

	//---------------------------------
	private DatosGenerales()
	{Init();}
	/// <summary>
	/// Returns the shared instance and creates it on the first call. That first call builds the
	/// whole catalogue, so the build cost and the need for loaded localization strings fall on
	/// whichever caller gets there first.
	/// </summary>
	public static DatosGenerales GetInstanceCustom()
	{
		if( _instanceRef == null)
		{_instanceRef = new DatosGenerales();}
		return _instanceRef;
	}  
	#region properties
	/// <summary>
	/// Each setter swaps in a whole new list without rebuilding the dictionaries. A list replaced
	/// after the first keyed lookup is seen by the list-scanning getters, but not by
	/// GetCopiaDeRunaDeDiccionario or GetCopiaDeItemDeDiccionario.
	/// </summary>
	public List<Runa> RunasTotales
	{
		get{return _runasTotales;}
		set{_runasTotales = value;}
	}
	public List<TokenHeroe> TokensHeroeTotales
	{
		get{return _tokensHeroeTotales;}
		set{_tokensHeroeTotales = value;}
	}
	public List<Pocion> PocionesTotales
	{
		get{return _pocionesTotales;}
		set{_pocionesTotales = value;}
	}
	#endregion
	//--------------------------------------
	private void Init()
	{
		// This is the only setup step. The lists come entirely from the hard-coded definitions, so
		// adding an item means adding it there with a fresh reference.
		CrearTodoTipoDeItemsTotalesDebugueo();
	}
	/// <summary>
	/// Obtener una copia de una runa de la lista total
	/// </summary>
	/// <returns>The copia de runa.</returns>
	/// <param name="referencia">Referencia.</param>
	public Runa GetCopiaDeRunaDeDiccionario(int referencia)
	{
		// Count is never negative, so this is the empty check. The index is built once, on the
		// first rune lookup, and later edits to _runasTotales are not picked up.
		if(_runasTotalesDiccionario.Count <= 0)
		{
			foreach( Runa runaIterada in _runasTotales)
			{
				// Dictionary.Add throws on a repeated reference. If that happens part-way, the
				// entries already added stay, Count is above zero, and later calls skip the fill
				// and look up in that partial index.
				_runasTotalesDiccionario.Add(runaIterada._referencia,runaIterada);
			}
		}
		// The indexer throws KeyNotFoundException for an unknown reference. For example, 10 falls
		// between the fragments 1–5 and the first tier-one rune 21. Callers get an exception here,
		// whereas GetCopiaDePocion returns null for a miss.
		Runa runa = _runasTotalesDiccionario[referencia];
		// The stored rune stays in the index, and the caller receives what Copia() returns instead
		// of the entry itself.
		return runa.Copia();
	}
	/// <summary>
	/// Obtener una copia de una pocion del array total de pociones
	/// </summary>
	/// <returns>The copia de pocion.</returns>
	/// <param name="referencia">Referencia.</param>
	public Pocion GetCopiaDePocion(int referencia)
	{
		// Stays null when no potion has the reference, so callers must check. With the current
		// list only 600–604 match.
		Pocion pocion = null;
		// A linear scan in list order. The break keeps the first potion with a matching reference
		// if several share one.
		foreach(Pocion pocionTotal in _pocionesTotales)
		{
			if(pocionTotal._referencia == referencia)
			{pocion = pocionTotal.Copia();break;}
		}
		return pocion;
	}

	/// <summary>
	/// Adds every rune, then every token, then every potion without clearing the dictionary first.
	/// It must therefore run only while the dictionary is empty: a second call re-adds reference 1
	/// and Dictionary.Add throws. GetCopiaDeItemDeDiccionario keeps to this by calling it only when
	/// Count is zero.
	/// </summary>
	public void ActualizarDiccionarioDeItems()
	{
		foreach( Runa runaIterada in _runasTotales)
		{
			// Runes use references 1–5 and 21–120, tokens 500–504 and 506, and potions 600–604.
			// The three loops therefore add disjoint keys, and any new item must keep clear of
			// these ranges.
			_itemsTotalesDiccionario.Add(runaIterada._referencia,runaIterada);
		}
		foreach(TokenHeroe th in _tokensHeroeTotales)
		{
			_itemsTotalesDiccionario.Add(th._referencia,th);
		}
		foreach(Pocion p in _pocionesTotales)
		{
			_itemsTotalesDiccionario.Add(p._referencia,p);
		}
	}
	/// <summary>
	/// Mediante un parámetro que pasaremos por un diccionario nos devolverá la copia del objeto que queramos
	/// </summary>
	/// <returns>The copia de item de diccionario.</returns>
	/// <param name="referencia">Referencia.</param>
	public Item GetCopiaDeItemDeDiccionario(int referencia)
	{
		// Builds the combined index on first use only. As with the rune index, list changes made
		// after this point are not seen.
		if(_itemsTotalesDiccionario.Count <= 0)
		{
			ActualizarDiccionarioDeItems();
		}
		// Throws KeyNotFoundException for an unknown reference. For example, 602 finds pocionExp1,
		// built with Experiencia_1, and its Copia() result is returned as an Item; 505 throws
		// because no token was given that number.
		Item item = _itemsTotalesDiccionario[referencia];
		return item.Copia();
	}
	/// <summary>
	/// Nos devuelve el token que corresponde con el héroe que queramos
	/// </summary>
	/// <returns>The tokens coincidentes con tipo de heroe.</returns>
	/// <param name="heroe">Heroe.</param>
	public TokenHeroe GetTokensCoincidentesConTipoDeHeroe(Constantes.TIPO_HEROE heroe)
	{
		// List.Find returns the first token whose hero type matches, or the type's default when
		// none does. The result is the element held in _tokensHeroeTotales, not a Copia() result.
		TokenHeroe tokenCoincidente = _tokensHeroeTotales.Find(x => x._tipoTokenDeHEROE == heroe);
		return tokenCoincidente;
	}
	/// <summary>
	/// Nos devolverá una lista de runas obteniendo las correspondientes al nivel de runa que queramos.
	/// </summary>
	/// <returns>The runas de nivel.</returns>
	/// <param name="nivelDeRuna">Nivel de runa.</param>
	public List<Runa> GetRunasDeNivel(int nivelDeRuna)
	{
		// FindAll builds a new list on each call, empty when no rune has that level, so the caller
		// may add to it or remove from it freely. Its elements are the entries of _runasTotales,
		// not Copia() results.
		List<Runa> runasCoincidentes = _runasTotales.FindAll(x => x._nivelDeRuna == nivelDeRuna);
		return runasCoincidentes;
	}




	//METODOS DE DEBUGUEO!!--------------------------------------------------------------------
	private void CrearTodoTipoDeItemsTotalesDebugueo()
	{
		// Tier-0 fragments, references 1–5, one per element in the order Fuego, Tierra, Aire,
		// Agua, Oscuro. Each has 0 as its second, third and ninth argument and costs 250 coins.
		// Every localization key read from here on must already be in CSVReader._localizacion when
		// the instance is first built.
		Runa runa = new Runa(1,0,0,Constantes.CLASE_RUNA.Fragmento,Constantes.TIPO_ELEMENTO.Fuego,"fuego0",CSVReader._localizacion["RUNA_FUEGO_0_titulo"],0,false,100,null);
		runa._precioCoins = 250;
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_0_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(2,0,0,Constantes.CLASE_RUNA.Fragmento,Constantes.TIPO_ELEMENTO.Tierra,"tierra0",CSVReader._localizacion["RUNA_TIERRA_0_titulo"],0,false,100,null);
		runa._precioCoins = 250;
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_0_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(3,0,0,Constantes.CLASE_RUNA.Fragmento,Constantes.TIPO_ELEMENTO.Aire,"aire0",CSVReader._localizacion["RUNA_AIRE_0_titulo"],0,false,100,null);
		runa._precioCoins = 250;
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_0_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(4,0,0,Constantes.CLASE_RUNA.Fragmento,Constantes.TIPO_ELEMENTO.Agua,"agua0",CSVReader._localizacion["RUNA_AGUA_0_titulo"],0,false,100,null);
		runa._precioCoins = 250;
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_0_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(5,0,0,Constantes.CLASE_RUNA.Fragmento,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro0",CSVReader._localizacion["RUNA_OSCURO_0_titulo"],0,false,100,null);
		runa._precioCoins = 250;
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_0_descripcion"];
		_runasTotales.Add(runa);

		//RUNAS VIDA 1
		runa = new Runa(21,1,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Fuego,"fuego1",CSVReader._localizacion["RUNA_FUEGO_1_VIDA_titulo"],1,false,100,null);
		runa._precioCoins = 128;
		// Only this stat is set after construction; the other bonuses keep whatever the Runa
		// constructor gave them. Vida is written through a property, while the other stats below
		// are written straight to fields.
		runa.Vida = 20;
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_1_VIDA_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(22,2,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Tierra,"tierra1",CSVReader._localizacion["RUNA_TIERRA_1_VIDA_titulo"],1,false,100,null);
		runa._precioCoins = 128;
		runa.Vida = 20;
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_1_VIDA_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(23,3,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Aire,"aire1",CSVReader._localizacion["RUNA_AIRE_1_MANA_titulo"],1,false,100,null);
		runa._precioCoins = 128;
		runa._mana = 30;
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_1_MANA_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(24,4,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Agua,"agua1",CSVReader._localizacion["RUNA_AGUA_1_MANA_titulo"],1,false,100,null);
		// Each rune's price is set on its own, so prices within a tier differ. This one is 120
		// coins, against 128 for the other tier-one Vida and Mana runes.
		runa._precioCoins = 120;
		runa._mana = 30;
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_1_MANA_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(25,1,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Fuego,"fuego1",CSVReader._localizacion["RUNA_FUEGO_1_AD_titulo"],1,false,100,null);
		runa._precioCoins = 120;
		// At this tier _damageFisico takes fractional values: 8.7, 7.4, 6.9, 6.7 and 5.6 for
		// Fuego, Tierra, Aire, Oscuro and Agua. From tier two on it takes whole numbers.
		runa._damageFisico = 8.7f;
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_1_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(26,2,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Tierra,"tierra1",CSVReader._localizacion["RUNA_TIERRA_1_AD_titulo"],1,false,100,null);
		runa._precioCoins = 120;
		runa._damageFisico = 7.4f;
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_1_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(27,3,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Aire,"aire1",CSVReader._localizacion["RUNA_AIRE_1_AD_titulo"],1,false,100,null);
		runa._precioCoins = 120;
		runa._damageFisico = 6.9f;
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_1_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(28,5,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro1",CSVReader._localizacion["RUNA_OSCURO_1_AD_titulo"],1,false,100,null);
		runa._precioCoins = 130;
		runa._damageFisico = 6.7f;
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_1_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(29,4,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Agua,"agua1",CSVReader._localizacion["RUNA_AGUA_1_AD_titulo"],1,false,100,null);
		runa._precioCoins = 140;
		runa._damageFisico = 5.6f;
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_1_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(30,3,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Aire,"aire1",CSVReader._localizacion["RUNA_AIRE_1_AP_titulo"],1,false,100,null);
		runa._precioCoins = 120;
		runa._damageMagico = 10;
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_1_AP_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(31,4,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Agua,"agua1",CSVReader._localizacion["RUNA_AGUA_1_AP_titulo"],1,false,100,null);
		runa._precioCoins = 190;
		runa._damageMagico = 20;
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_1_AP_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(32,1,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Fuego,"fuego1",CSVReader._localizacion["RUNA_FUEGO_1_CRI_titulo"],1,false,100,null);
		runa._precioCoins = 120;
		// _damageCritico, _probabilidadCritico, _roboDeVida, _bloqueo and _velocidad get fractions
		// below 1 in every tier. Life, mana, magic damage and the two defences get whole numbers.
		runa._damageCritico = 0.08f;
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_1_CRI_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(33,5,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro1",CSVReader._localizacion["RUNA_OSCURO_1_CRI_titulo"],1,false,100,null);
		runa._precioCoins = 130;
		runa._damageCritico = 0.3f;
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_1_CRI_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(34,5,5,Constantes.CLASE_RUNA.ProbabilidadCritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro1",CSVReader._localizacion["RUNA_OSCURO_1_CRIPRO_titulo"],1,false,100,null);
		runa._precioCoins = 250;
		runa._probabilidadCritico = 0.1f;
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_1_CRIPRO_descripcion"];
		_runasTotales.Add(runa);

		// Only Oscuro has the RoboDeVida and ProbabilidadCritico classes, one of each per tier:
		// 35/34, 55/54, 75/74, 95/94 and 115/114.
		runa = new Runa(35,5,5,Constantes.CLASE_RUNA.RoboDeVida,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro1",CSVReader._localizacion["RUNA_OSCURO_1_LS_titulo"],1,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_1_LS_descripcion"];
		runa._precioCoins = 300;
		runa._roboDeVida = 0.75f;
		_runasTotales.Add(runa);

		// Only Tierra has Bloqueo, and only Aire has Velocidad. Across the tiers _bloqueo rises
		// 0.23, 0.36, 0.47, 0.62, 0.78.
		runa = new Runa(36,2,5,Constantes.CLASE_RUNA.Bloqueo,Constantes.TIPO_ELEMENTO.Tierra,"tierra1",CSVReader._localizacion["RUNA_TIERRA_1_BL_titulo"],1,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_1_BL_descripcion"];
		runa._precioCoins = 120;
		runa._bloqueo = 0.23f;
		_runasTotales.Add(runa);

		runa = new Runa(37,3,5,Constantes.CLASE_RUNA.Velocidad,Constantes.TIPO_ELEMENTO.Aire,"aire1",CSVReader._localizacion["RUNA_AIRE_1_SD_titulo"],1,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_1_SD_descripcion"];
		runa._precioCoins = 160;
		runa._velocidad = 0.1f;
		_runasTotales.Add(runa);

		runa = new Runa(38,4,5,Constantes.CLASE_RUNA.DefensaMagica,Constantes.TIPO_ELEMENTO.Agua,"agua1",CSVReader._localizacion["RUNA_AGUA_1_DM_titulo"],1,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_1_DM_descripcion"];
		runa._precioCoins = 170;
		runa._defensaMagica = 40;
		_runasTotales.Add(runa);

		runa = new Runa(39,1,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Fuego,"fuego1",CSVReader._localizacion["RUNA_FUEGO_1_DP_titulo"],1,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_1_DP_descripcion"];
		runa._precioCoins = 120;
		runa._defensaFisica = 20;
		_runasTotales.Add(runa);

		// Tier one ends at 40, giving 20 runes per tier. Every later tier repeats the same 20
		// class and element slots in the same order.
		runa = new Runa(40,2,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Tierra,"tierra1",CSVReader._localizacion["RUNA_TIERRA_1_DP_titulo"],1,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_1_DP_descripcion"];
		runa._precioCoins = 120;
		runa._defensaFisica = 20;
		_runasTotales.Add(runa);
		//RUNAS VIDA 2
		runa = new Runa(41,21,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Fuego,"fuego2",CSVReader._localizacion["RUNA_FUEGO_2_VIDA_titulo"],2,false,100,null);
		// The Fuego Vida chain 21 → 41 → 61 → 81 → 101 gives 20, 60, 100, 140 and 200 life for
		// 128, 400, 800, 1600 and 5000 coins.
		runa.Vida = 60;
		runa._precioCoins = 400;
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_2_VIDA_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(42,22,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Tierra,"tierra2",CSVReader._localizacion["RUNA_TIERRA_2_VIDA_titulo"],2,false,100,null);
		runa.Vida = 65;
		runa._precioCoins = 400;
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_2_VIDA_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(43,23,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Aire,"aire2",CSVReader._localizacion["RUNA_AIRE_2_MANA_titulo"],2,false,100,null);
		runa._mana = 70;
		runa._precioCoins = 500;
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_2_MANA_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(44,24,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Agua,"agua2",CSVReader._localizacion["RUNA_AGUA_2_MANA_titulo"],2,false,100,null);
		runa._precioCoins = 500;
		runa._mana = 60;
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_2_MANA_descripcion"];
		_runasTotales.Add(runa);

		// The Fuego physical-damage chain 25 → 45 → 65 → 85 → 105 reads 8.7, 60, 130, 250, 400,
		// priced 120, 500, 2000, 4000, 7000.
		runa = new Runa(45,25,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Fuego,"fuego2",CSVReader._localizacion["RUNA_FUEGO_2_AD_titulo"],2,false,100,null);
		runa._precioCoins = 500;
		runa._damageFisico = 60;
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_2_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(46,26,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Tierra,"tierra2",CSVReader._localizacion["RUNA_TIERRA_2_AD_titulo"],2,false,100,null);
		runa._precioCoins = 600;
		runa._damageFisico = 70;
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_2_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(47,27,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Aire,"aire2",CSVReader._localizacion["RUNA_AIRE_2_AD_titulo"],2,false,100,null);
		runa._precioCoins = 600;
		runa._damageFisico = 50;
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_2_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(48,28,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro2",CSVReader._localizacion["RUNA_OSCURO_2_AD_titulo"],2,false,100,null);
		runa._precioCoins = 450;
		runa._damageFisico = 40;
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_2_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(49,29,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Agua,"agua2",CSVReader._localizacion["RUNA_AGUA_2_AD_titulo"],2,false,100,null);
		runa._precioCoins = 500;
		runa._damageFisico = 35;
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_2_AD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(50,30,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Aire,"aire2",CSVReader._localizacion["RUNA_AIRE_2_AP_titulo"],2,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_2_AP_descripcion"];
		runa._precioCoins = 600;
		runa._damageMagico = 30;
		_runasTotales.Add(runa);

		runa = new Runa(51,31,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Agua,"agua2",CSVReader._localizacion["RUNA_AGUA_2_AP_titulo"],2,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_2_AP_descripcion"];
		runa._precioCoins = 600;
		runa._damageMagico = 40;
		_runasTotales.Add(runa);

		runa = new Runa(52,32,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Fuego,"fuego2",CSVReader._localizacion["RUNA_FUEGO_2_CRI_titulo"],2,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_2_CRI_descripcion"];
		runa._precioCoins = 600;
		runa._damageCritico = 0.9f;
		_runasTotales.Add(runa);

		runa = new Runa(53,33,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro2",CSVReader._localizacion["RUNA_OSCURO_2_CRI_titulo"],2,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_2_CRI_descripcion"];
		runa._precioCoins = 600;
		runa._damageCritico = 0.95f;
		_runasTotales.Add(runa);

		runa = new Runa(54,34,5,Constantes.CLASE_RUNA.ProbabilidadCritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro2",CSVReader._localizacion["RUNA_OSCURO_2_CRIPRO_titulo"],2,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_2_CRIPRO_descripcion"];
		runa._precioCoins = 600;
		runa._probabilidadCritico = 0.18f;
		_runasTotales.Add(runa);

		runa = new Runa(55,35,5,Constantes.CLASE_RUNA.RoboDeVida,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro2",CSVReader._localizacion["RUNA_OSCURO_2_LS_titulo"],2,false,100,null);
		runa._precioCoins = 600;
		runa._roboDeVida = 0.1f;
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_2_LS_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(56,36,5,Constantes.CLASE_RUNA.Bloqueo,Constantes.TIPO_ELEMENTO.Tierra,"tierra2",CSVReader._localizacion["RUNA_TIERRA_2_BL_titulo"],2,false,100,null);
		runa._precioCoins = 500;
		runa._bloqueo = 0.36f;
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_2_BL_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(57,37,5,Constantes.CLASE_RUNA.Velocidad,Constantes.TIPO_ELEMENTO.Aire,"aire2",CSVReader._localizacion["RUNA_AIRE_2_SD_titulo"],2,false,100,null);
		runa._precioCoins = 800;
		runa._velocidad = 0.18f;
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_2_SD_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(58,38,5,Constantes.CLASE_RUNA.DefensaMagica,Constantes.TIPO_ELEMENTO.Agua,"agua2",CSVReader._localizacion["RUNA_AGUA_2_DM_titulo"],2,false,100,null);
		runa._precioCoins = 600;
		runa._defensaMagica = 80;
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_2_DM_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(59,39,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Fuego,"fuego2",CSVReader._localizacion["RUNA_FUEGO_2_DP_titulo"],2,false,100,null);
		runa._precioCoins = 1100;
		runa._defensaFisica = 60;
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_2_DP_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(60,40,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Tierra,"tierra2",CSVReader._localizacion["RUNA_TIERRA_2_DP_titulo"],2,false,100,null);
		runa._precioCoins = 600;
		runa._defensaFisica = 55;
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_2_DP_descripcion"];
		_runasTotales.Add(runa);
		//RUNAS VIDA 3
		runa = new Runa(61,41,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Fuego,"fuego3",CSVReader._localizacion["RUNA_FUEGO_3_VIDA_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_3_VIDA_descripcion"];
		runa.Vida = 100;
		runa._precioCoins = 800;
		_runasTotales.Add(runa);

		runa = new Runa(62,42,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Tierra,"tierra3",CSVReader._localizacion["RUNA_TIERRA_3_VIDA_titulo"],3,false,100,null);
		runa.Vida = 105;
		runa._precioCoins = 900;
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_3_VIDA_descripcion"];
		_runasTotales.Add(runa);

		runa = new Runa(63,43,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Aire,"aire3",CSVReader._localizacion["RUNA_AIRE_3_MANA_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_3_MANA_descripcion"];
		runa._mana = 120;
		runa._precioCoins = 1000;
		_runasTotales.Add(runa);

		runa = new Runa(64,44,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Agua,"agua3",CSVReader._localizacion["RUNA_AGUA_3_MANA_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_3_MANA_descripcion"];
		runa._mana = 160;
		runa._precioCoins = 2500;
		_runasTotales.Add(runa);

		runa = new Runa(65,45,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Fuego,"fuego3",CSVReader._localizacion["RUNA_FUEGO_3_AD_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_3_AD_descripcion"];
		runa._precioCoins = 2000;
		runa._damageFisico = 130;
		_runasTotales.Add(runa);

		runa = new Runa(66,46,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Tierra,"tierra3",CSVReader._localizacion["RUNA_TIERRA_3_AD_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_3_AD_descripcion"];
		runa._damageFisico = 120;
		runa._precioCoins = 1800;
		_runasTotales.Add(runa);

		runa = new Runa(67,47,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Aire,"aire3",CSVReader._localizacion["RUNA_AIRE_3_AD_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_3_AD_descripcion"];
		runa._damageFisico = 70;
		runa._precioCoins = 2000;
		_runasTotales.Add(runa);

		runa = new Runa(68,48,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro3",CSVReader._localizacion["RUNA_OSCURO_3_AD_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_3_AD_descripcion"];
		runa._damageFisico = 90;
		runa._precioCoins = 1800;
		_runasTotales.Add(runa);

		runa = new Runa(69,49,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Agua,"agua3",CSVReader._localizacion["RUNA_AGUA_3_AD_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_3_AD_descripcion"];
		runa._damageFisico = 50;
		runa._precioCoins = 2400;
		_runasTotales.Add(runa);

		runa = new Runa(70,50,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Aire,"aire3",CSVReader._localizacion["RUNA_AIRE_3_AP_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_3_AP_descripcion"];
		runa._damageMagico = 70;
		runa._precioCoins = 1700;
		_runasTotales.Add(runa);

		runa = new Runa(71,51,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Agua,"agua3",CSVReader._localizacion["RUNA_AGUA_3_AP_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_3_AP_descripcion"];
		runa._precioCoins = 2200;
		runa._damageMagico = 80;
		_runasTotales.Add(runa);

		runa = new Runa(72,52,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Fuego,"fuego3",CSVReader._localizacion["RUNA_FUEGO_3_CRI_titulo"],3,false,100,null);
		// Fuego and Oscuro Damagecritico stay equal from here to tier five: 0.16 at 3000 coins,
		// then 0.2 at 6000, then 0.25 at 10000.
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_3_CRI_descripcion"];
		runa._damageCritico = 0.16f;
		runa._precioCoins = 3000;
		_runasTotales.Add(runa);

		runa = new Runa(73,53,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro3",CSVReader._localizacion["RUNA_OSCURO_3_CRI_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_3_CRI_descripcion"];
		runa._precioCoins = 3000;
		runa._damageCritico = 0.16f;
		_runasTotales.Add(runa);

		runa = new Runa(74,54,5,Constantes.CLASE_RUNA.ProbabilidadCritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro3",CSVReader._localizacion["RUNA_OSCURO_3_CRIPRO_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_3_CRIPRO_descripcion"];
		runa._precioCoins = 6000;
		runa._probabilidadCritico = 0.12f;
		_runasTotales.Add(runa);

		runa = new Runa(75,55,5,Constantes.CLASE_RUNA.RoboDeVida,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro3",CSVReader._localizacion["RUNA_OSCURO_3_LS_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_3_LS_descripcion"];
		runa._precioCoins = 1100;
		runa._roboDeVida = 0.1f;
		_runasTotales.Add(runa);

		runa = new Runa(76,56,5,Constantes.CLASE_RUNA.Bloqueo,Constantes.TIPO_ELEMENTO.Tierra,"tierra3",CSVReader._localizacion["RUNA_TIERRA_3_BL_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_3_BL_descripcion"];
		runa._precioCoins = 1500;
		runa._bloqueo = 0.47f;
		_runasTotales.Add(runa);

		runa = new Runa(77,57,5,Constantes.CLASE_RUNA.Velocidad,Constantes.TIPO_ELEMENTO.Aire,"aire3",CSVReader._localizacion["RUNA_AIRE_3_SD_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_3_SD_descripcion"];
		runa._precioCoins = 2500;
		runa._velocidad = 0.11f;
		_runasTotales.Add(runa);

		runa = new Runa(78,58,5,Constantes.CLASE_RUNA.DefensaMagica,Constantes.TIPO_ELEMENTO.Agua,"agua3",CSVReader._localizacion["RUNA_AGUA_3_DM_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_3_DM_descripcion"];
		runa._precioCoins = 3000;
		runa._defensaMagica = 150;
		_runasTotales.Add(runa);

		runa = new Runa(79,59,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Fuego,"fuego3",CSVReader._localizacion["RUNA_FUEGO_3_DP_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_3_DP_descripcion"];
		runa._precioCoins = 2500;
		runa._defensaFisica = 150;
		_runasTotales.Add(runa);

		runa = new Runa(80,60,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Tierra,"tierra3",CSVReader._localizacion["RUNA_TIERRA_3_DP_titulo"],3,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_3_DP_descripcion"];
		runa._precioCoins = 3100;
		runa._defensaFisica = 170;
		_runasTotales.Add(runa);
		//RUNAS VIDA 4
		runa = new Runa(81,61,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Fuego,"fuego4",CSVReader._localizacion["RUNA_FUEGO_4_VIDA_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_4_VIDA_descripcion"];
		runa._precioCoins = 1600;
		runa.Vida = 140;
		_runasTotales.Add(runa);

		runa = new Runa(82,62,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Tierra,"tierra4",CSVReader._localizacion["RUNA_TIERRA_4_VIDA_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_4_VIDA_descripcion"];
		runa._precioCoins = 2000;
		runa.Vida = 155;
		_runasTotales.Add(runa);

		runa = new Runa(83,63,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Aire,"aire4",CSVReader._localizacion["RUNA_AIRE_4_MANA_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_4_MANA_descripcion"];
		runa._precioCoins = 2500;
		runa._mana = 160;
		_runasTotales.Add(runa);

		runa = new Runa(84,64,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Agua,"agua4",CSVReader._localizacion["RUNA_AGUA_4_MANA_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_4_MANA_descripcion"];
		runa._precioCoins = 4000;
		runa._mana = 220;
		_runasTotales.Add(runa);

		runa = new Runa(85,65,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Fuego,"fuego4",CSVReader._localizacion["RUNA_FUEGO_4_AD_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_4_AD_descripcion"];
		runa._precioCoins = 4000;
		runa._damageFisico = 250;
		_runasTotales.Add(runa);

		runa = new Runa(86,66,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Tierra,"tierra4",CSVReader._localizacion["RUNA_TIERRA_4_AD_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_4_AD_descripcion"];
		runa._precioCoins = 4000;
		runa._damageFisico = 210;
		_runasTotales.Add(runa);

		runa = new Runa(87,67,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Aire,"aire4",CSVReader._localizacion["RUNA_AIRE_4_AD_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_4_AD_descripcion"];
		runa._precioCoins = 3500;
		runa._damageFisico = 110;
		_runasTotales.Add(runa);

		runa = new Runa(88,68,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro4",CSVReader._localizacion["RUNA_OSCURO_4_AD_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_4_AD_descripcion"];
		runa._precioCoins = 3200;
		runa._damageFisico = 150;
		_runasTotales.Add(runa);

		runa = new Runa(89,69,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Agua,"agua4",CSVReader._localizacion["RUNA_AGUA_4_AD_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_4_AD_descripcion"];
		runa._precioCoins = 4000;
		runa._damageFisico = 90;
		_runasTotales.Add(runa);

		runa = new Runa(90,70,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Aire,"aire4",CSVReader._localizacion["RUNA_AIRE_4_AP_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_4_AP_descripcion"];
		runa._precioCoins = 2500;
		runa._damageMagico = 140;
		_runasTotales.Add(runa);

		runa = new Runa(91,71,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Agua,"agua4",CSVReader._localizacion["RUNA_AGUA_4_AP_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_4_AP_descripcion"];
		runa._precioCoins = 4500;
		runa._damageMagico = 190;
		_runasTotales.Add(runa);

		runa = new Runa(92,72,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Fuego,"fuego4",CSVReader._localizacion["RUNA_FUEGO_4_CRI_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_4_CRI_descripcion"];
		runa._precioCoins = 6000;
		runa._damageCritico = 0.2f;
		_runasTotales.Add(runa);

		runa = new Runa(93,73,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro4",CSVReader._localizacion["RUNA_OSCURO_4_CRI_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_4_CRI_descripcion"];
		runa._precioCoins = 6000;
		runa._damageCritico = 0.2f;
		_runasTotales.Add(runa);

		// At 12000 coins this is the priciest rune up to tier four. Only tier five's 114, at
		// 20000, costs more.
		runa = new Runa(94,74,5,Constantes.CLASE_RUNA.ProbabilidadCritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro4",CSVReader._localizacion["RUNA_OSCURO_4_CRIPRO_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_4_CRIPRO_descripcion"];
		runa._precioCoins = 12000;
		runa._probabilidadCritico = 0.19f;
		_runasTotales.Add(runa);

		runa = new Runa(95,75,5,Constantes.CLASE_RUNA.RoboDeVida,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro4",CSVReader._localizacion["RUNA_OSCURO_4_LS_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_4_LS_descripcion"];
		runa._precioCoins = 3000;
		runa._roboDeVida = 0.2f;
		_runasTotales.Add(runa);

		runa = new Runa(96,76,5,Constantes.CLASE_RUNA.Bloqueo,Constantes.TIPO_ELEMENTO.Tierra,"tierra4",CSVReader._localizacion["RUNA_TIERRA_4_BL_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_4_BL_descripcion"];
		runa._precioCoins = 3000;
		runa._bloqueo = 0.62f;
		_runasTotales.Add(runa);

		runa = new Runa(97,77,5,Constantes.CLASE_RUNA.Velocidad,Constantes.TIPO_ELEMENTO.Aire,"aire4",CSVReader._localizacion["RUNA_AIRE_4_SD_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_4_SD_descripcion"];
		runa._precioCoins = 5000;
		runa._velocidad = 0.15f;
		_runasTotales.Add(runa);

		runa = new Runa(98,78,5,Constantes.CLASE_RUNA.DefensaMagica,Constantes.TIPO_ELEMENTO.Agua,"agua4",CSVReader._localizacion["RUNA_AGUA_4_DM_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_4_DM_descripcion"];
		runa._precioCoins = 6000;
		runa._defensaMagica = 200;
		_runasTotales.Add(runa);

		runa = new Runa(99,79,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Fuego,"fuego4",CSVReader._localizacion["RUNA_FUEGO_4_DP_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_4_DP_descripcion"];
		runa._precioCoins = 4000;
		runa._defensaFisica = 300;
		_runasTotales.Add(runa);

		runa = new Runa(100,80,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Tierra,"tierra4",CSVReader._localizacion["RUNA_TIERRA_4_DP_titulo"],4,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_4_DP_descripcion"];
		runa._precioCoins = 5000;
		runa._defensaFisica = 350;
		_runasTotales.Add(runa);
		//RUNAS VIDA 5
		runa = new Runa(101,81,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Fuego,"fuego5",CSVReader._localizacion["RUNA_FUEGO_5_VIDA_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_5_VIDA_descripcion"];
		runa._precioCoins = 5000;
		runa.Vida = 200;
		_runasTotales.Add(runa);

		runa = new Runa(102,82,5,Constantes.CLASE_RUNA.Vida,Constantes.TIPO_ELEMENTO.Tierra,"tierra5",CSVReader._localizacion["RUNA_TIERRA_5_VIDA_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_5_VIDA_descripcion"];
		runa._precioCoins = 5000;
		runa.Vida = 210;
		_runasTotales.Add(runa);

		runa = new Runa(103,83,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Aire,"aire5",CSVReader._localizacion["RUNA_AIRE_5_MANA_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_5_MANA_descripcion"];
		runa._precioCoins = 5000;
		runa._mana = 220;
		_runasTotales.Add(runa);

		runa = new Runa(104,84,5,Constantes.CLASE_RUNA.Mana,Constantes.TIPO_ELEMENTO.Agua,"agua5",CSVReader._localizacion["RUNA_AGUA_5_MANA_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_5_MANA_descripcion"];
		runa._precioCoins = 7000;
		runa._mana = 300;
		_runasTotales.Add(runa);

		runa = new Runa(105,85,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Fuego,"fuego5",CSVReader._localizacion["RUNA_FUEGO_5_AD_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_5_AD_descripcion"];
		runa._precioCoins = 7000;
		runa._damageFisico = 400;
		_runasTotales.Add(runa);

		runa = new Runa(106,86,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Tierra,"tierra5",CSVReader._localizacion["RUNA_TIERRA_5_AD_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_5_AD_descripcion"];
		runa._precioCoins = 8000;
		runa._damageFisico = 320;
		_runasTotales.Add(runa);

		runa = new Runa(107,87,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Aire,"aire5",CSVReader._localizacion["RUNA_AIRE_5_AD_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_5_AD_descripcion"];
		runa._precioCoins = 5000;
		runa._damageFisico = 190;
		_runasTotales.Add(runa);

		runa = new Runa(108,88,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro5",CSVReader._localizacion["RUNA_OSCURO_5_AD_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_5_AD_descripcion"];
		runa._precioCoins = 2500;
		runa._damageFisico = 210;
		_runasTotales.Add(runa);

		runa = new Runa(109,89,5,Constantes.CLASE_RUNA.DamageFisico,Constantes.TIPO_ELEMENTO.Agua,"agua5",CSVReader._localizacion["RUNA_AGUA_5_AD_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_5_AD_descripcion"];
		runa._precioCoins = 5000;
		runa._damageFisico = 180;
		_runasTotales.Add(runa);

		runa = new Runa(110,90,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Aire,"aire5",CSVReader._localizacion["RUNA_AIRE_5_AP_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_5_AP_descripcion"];
		runa._precioCoins = 5000;
		runa._damageMagico = 200;
		_runasTotales.Add(runa);

		runa = new Runa(111,91,5,Constantes.CLASE_RUNA.DamageMagico,Constantes.TIPO_ELEMENTO.Agua,"agua5",CSVReader._localizacion["RUNA_AGUA_5_AP_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_5_AP_descripcion"];
		runa._precioCoins = 9000;
		runa._damageMagico = 250;
		_runasTotales.Add(runa);

		runa = new Runa(112,92,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Fuego,"fuego5",CSVReader._localizacion["RUNA_FUEGO_5_CRI_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_5_CRI_descripcion"];
		runa._precioCoins = 10000;
		runa._damageCritico = 0.25f;
		_runasTotales.Add(runa);

		runa = new Runa(113,93,5,Constantes.CLASE_RUNA.Damagecritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro5",CSVReader._localizacion["RUNA_OSCURO_5_CRI_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_5_CRI_descripcion"];
		runa._precioCoins = 10000;
		runa._damageCritico = 0.25f;
		_runasTotales.Add(runa);

		runa = new Runa(114,94,5,Constantes.CLASE_RUNA.ProbabilidadCritico,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro5",CSVReader._localizacion["RUNA_OSCURO_5_CRIPRO_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_5_CRIPRO_descripcion"];
		runa._precioCoins = 20000;
		runa._probabilidadCritico = 0.22f;
		_runasTotales.Add(runa);

		runa = new Runa(115,95,5,Constantes.CLASE_RUNA.RoboDeVida,Constantes.TIPO_ELEMENTO.Oscuro,"oscuro5",CSVReader._localizacion["RUNA_OSCURO_5_LS_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_OSCURO_5_LS_descripcion"];
		runa._precioCoins = 6000;
		runa._roboDeVida = 0.3f;
		_runasTotales.Add(runa);

		runa = new Runa(116,96,5,Constantes.CLASE_RUNA.Bloqueo,Constantes.TIPO_ELEMENTO.Tierra,"tierra5",CSVReader._localizacion["RUNA_TIERRA_5_BL_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_5_BL_descripcion"];
		runa._precioCoins = 8000;
		runa._bloqueo = 0.78f;
		_runasTotales.Add(runa);

		runa = new Runa(117,97,5,Constantes.CLASE_RUNA.Velocidad,Constantes.TIPO_ELEMENTO.Aire,"aire5",CSVReader._localizacion["RUNA_AIRE_5_SD_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AIRE_5_SD_descripcion"];
		runa._precioCoins = 10000;
		runa._velocidad = 0.19f;
		_runasTotales.Add(runa);

		runa = new Runa(118,98,5,Constantes.CLASE_RUNA.DefensaMagica,Constantes.TIPO_ELEMENTO.Agua,"agua5",CSVReader._localizacion["RUNA_AGUA_5_DM_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_AGUA_5_DM_descripcion"];
		runa._precioCoins = 12000;
		runa._defensaMagica = 300;
		_runasTotales.Add(runa);

		runa = new Runa(119,99,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Fuego,"fuego5",CSVReader._localizacion["RUNA_FUEGO_5_DP_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_FUEGO_5_DP_descripcion"];
		runa._precioCoins = 7000;
		runa._defensaFisica = 500;
		_runasTotales.Add(runa);

		// This is the last rune. The Tierra DefensaFisica chain 40 → 60 → 80 → 100 → 120 reads 20,
		// 55, 170, 350, 600 at 120, 600, 3100, 5000 and 9000 coins.
		runa = new Runa(120,100,5,Constantes.CLASE_RUNA.DefensaFisica,Constantes.TIPO_ELEMENTO.Tierra,"tierra5",CSVReader._localizacion["RUNA_TIERRA_5_DP_titulo"],5,false,100,null);
		runa._descripcion = CSVReader._localizacion["RUNA_TIERRA_5_DP_descripcion"];
		runa._precioCoins = 9000;
		runa._defensaFisica = 600;
		_runasTotales.Add(runa);
		//Tokens-------------------------------------------------------------------------------------
		TokenHeroe tokenHelset = new TokenHeroe(500,Constantes.TIPO_HEROE.Helset,"tokenHelset",0);
		TokenHeroe tokenGeris = new TokenHeroe(501,Constantes.TIPO_HEROE.Geris,"tokenGeris",0);
		TokenHeroe tokenMondo = new TokenHeroe(502,Constantes.TIPO_HEROE.Mondo,"tokenMondo",0);
		TokenHeroe tokenVenon = new TokenHeroe(503,Constantes.TIPO_HEROE.Venon,"tokenVenon",0);
		TokenHeroe tokenEteria = new TokenHeroe(504,Constantes.TIPO_HEROE.Eteria,"tokenEteria",0);
		TokenHeroe tokenTeko = new TokenHeroe(506,Constantes.TIPO_HEROE.Teko,"tokenTeko",0);
		// Each hero type is added once, so GetTokensCoincidentesConTipoDeHeroe has a single
		// candidate per hero. A hero type not among these six gets no token.
		_tokensHeroeTotales.Add(tokenHelset);
		_tokensHeroeTotales.Add(tokenGeris);
		_tokensHeroeTotales.Add(tokenMondo);
		_tokensHeroeTotales.Add(tokenVenon);
		_tokensHeroeTotales.Add(tokenEteria);
		_tokensHeroeTotales.Add(tokenTeko);

		//Pociones-------------------------------------------------------------------------------
		Pocion pocionVida = new Pocion(600,Constantes.TIPO_POCION.Vida,"pocionVida",0);
		// Name and description are set after construction from upper-case _TITULO/_DESCRIPCION
		// keys. Runes instead use lower-case _titulo/_descripcion suffixes, so a new entry must
		// use whichever key form the table holds for its kind.
		pocionVida._nombre =  CSVReader._localizacion ["POCION_VIDA_TITULO"];
		pocionVida._descripcion =  CSVReader._localizacion ["POCION_VIDA_DESCRIPCION"];
		Pocion pocionMana = new Pocion(601,Constantes.TIPO_POCION.Mana,"pocionMana",0);
		pocionMana._nombre = CSVReader._localizacion ["POCION_MANA_TITULO"];
		pocionMana._descripcion =  CSVReader._localizacion ["POCION_MANA_DESCRIPCION"];
		Pocion pocionExp1 = new Pocion(602,Constantes.TIPO_POCION.Experiencia_1,"pocionExp1",0);
		pocionExp1._nombre =  CSVReader._localizacion ["TOMO_EXP_1_TITULO"];
		pocionExp1._descripcion =  CSVReader._localizacion ["TOMO_EXP_1_DESCRIPCION"];
		Pocion pocionExp2 = new Pocion(603,Constantes.TIPO_POCION.Experiencia_2,"pocionExp2",0);
		pocionExp2._nombre =  CSVReader._localizacion ["TOMO_EXP_2_TITULO"];
		pocionExp2._descripcion =  CSVReader._localizacion ["TOMO_EXP_2_DESCRIPCION"];
		Pocion pocionExp3 = new Pocion(604,Constantes.TIPO_POCION.Experiencia_3,"pocionExp3",0);
		pocionExp3._nombre =  CSVReader._localizacion ["TOMO_EXP_3_TITULO"];
		pocionExp3._descripcion =  CSVReader._localizacion ["TOMO_EXP_3_DESCRIPCION"];
		// Added in reference order, which is also the order GetCopiaDePocion scans them. Because
		// the references are distinct, that scan's result does not depend on position.
		_pocionesTotales.Add (pocionVida);
		_pocionesTotales.Add (pocionMana);
		_pocionesTotales.Add (pocionExp1);
		_pocionesTotales.Add (pocionExp2);
		_pocionesTotales.Add (pocionExp3);
	}
}
