/*
 * Serializable record of one mission: its type, reference, progress counters, reward, display
 * texts, and rune and coin data. The identifier is set once by the constructor and exposed
 * read-only through UUID. Completion is derived from the two progress counters, and the sprite
 * name is derived from the mission type.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Mision {

    /// <summary>
    /// The only constructor. Every other field starts at its initializer or default, with type
    /// CompletaNivel_N and reward Hardcoin.
    /// </summary>
    public Mision(string uuid) {
        _uuid = uuid;
    }

    [SerializeField]
    public MisionManager.TipoDeMision _tipoDeMision = MisionManager.TipoDeMision.CompletaNivel_N;
    [SerializeField]
    public int _referencia;
    [SerializeField]
    public int _elementosRequeridos;
    [SerializeField]
    public int _elementosConseguidos;
    [SerializeField]
    public int _elementosUltimosDeMision;
    [SerializeField]
    public MisionManager.TipoRecompensa _tipoRecompensa = MisionManager.TipoRecompensa.Hardcoin;
    [SerializeField]
    public int _cantidadRecompensa;
    [SerializeField]
    public string _textoTitulo = string.Empty;
    [SerializeField]
    public string _textoDescripcion = string.Empty;

    [SerializeField]
    public int _nivelDeRuna;
    [SerializeField]
    public Constantes.TIPO_ELEMENTO _tipoDeRuna;

    [SerializeField]
    public int _coinsAObtener;
    [SerializeField]
    public bool _misionEspecialReclamada;
    [SerializeField]
    public bool _mostradaEnPanel = false;
    /// <summary>
    /// Private but serialized, so the identifier survives Unity serialization while outside code
    /// can only read it through UUID.
    /// </summary>
    [SerializeField]
    private string _uuid;

    public bool _comprobadoParaAnaliticas;

    /// <summary>
    /// Both level-completion types share one sprite, and any type not listed returns an empty
    /// string.
    /// </summary>
    public string NombreSprite
    {
        get 
        {
            string nombreSprite = string.Empty;
            switch (_tipoDeMision)
            {
                case MisionManager.TipoDeMision.Completar_N_Niveles:
                    nombreSprite = "misiones_completarNiveles";
                    break;
                case MisionManager.TipoDeMision.CompletaNivel_N:
                    nombreSprite = "misiones_completarNiveles";
                    break;
                case MisionManager.TipoDeMision.Derrotar_N_Enemigos:
                    nombreSprite = "misiones_derrotarEnemigos";
                    break;
                case MisionManager.TipoDeMision.Abrir_N_Cofres:
                    nombreSprite = "misiones_abrirCofres";
                    break;
                case MisionManager.TipoDeMision.Conseguir_N_Medallas:
                    nombreSprite = "misiones_conseguirMedallas";
                    break;
                case MisionManager.TipoDeMision.AlcanzaNivel_N_ConAlgunHeroe:
                    nombreSprite = "misiones_alcanzarNivel";
                    break;
                case MisionManager.TipoDeMision.AlcanzarNivelHabilidad_N_ConAlgunHeroe:
                    nombreSprite = "misiones_AlcanzarHabilidad";
                    break;
                case MisionManager.TipoDeMision.Fabricar_Runa:
                    nombreSprite = "misiones_fabricarRuna";
                    break;
                case MisionManager.TipoDeMision.Consigue_N_Softcoin:
                    nombreSprite = "misiones_conseguirSoftcoin";
                    break;
                case MisionManager.TipoDeMision.MisionEspecial:
                    nombreSprite = "misiones_MisionLegendaria";
                    break;
                default:
                    break;
            }
            return nombreSprite;
        }
    }

	/// <summary>
	/// Complete once the achieved count reaches the required one: 5 of 5 is complete and 4 of 5 is
	/// not. A mission requiring 0 is complete from the start.
	/// </summary>
	public bool Terminado {
		get {
			bool esTerminado = false;
            if (this._elementosConseguidos >= this._elementosRequeridos) {
				esTerminado = true;
			}
			return esTerminado;
		}
	}


    public string UUID
    {
        get { return _uuid; }
    }
}
