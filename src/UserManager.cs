/*
 * Holds the playing hero's live state, meaning current life and mana plus usage counters, on top
 * of a HeroeParametros object whose values most properties simply pass through. On Awake it
 * publishes itself in _instance, resets the potion counters and loads the hero's parameters from
 * DatosController. When no parameters are available, it falls back to fixed starting values. The
 * magic methods map each TIPOS_DE_MAGIA value to its mana cost, and GlobalBattleManager reads the
 * element and hit counter from here.
 */
using System;
using UnityEngine;

public class UserManager : MonoBehaviour
{
    #region ENUM´S
    public enum TIPOS_DE_MAGIA
    { 
        TIPO0,
        TIPO1
    }
    #endregion ENUM´S

    #region Parametros Heroe
    public Constantes.TIPO_ELEMENTO Elemento
    {
        get { return _heroeParametros._elemento ; }
    }
    public float DamageCritico
    { 
        get 
        { 
            return _heroeParametros.DamageCritico; 
        }
    }

    /// <summary>
    /// Rolls a new random number on each read, so two reads can disagree. Random.Range with floats
    /// includes both ends, so with a chance of 0.25 a roll of 0.2 is critical and a roll of 0.3 is
    /// not.
    /// </summary>
    public bool ProbabiCritico
    {
        get 
        {
            bool esCritico = false;           
            float tirada = UnityEngine.Random.Range(0f, 1f);
            if (tirada <= _heroeParametros.ProbabiCritico)
            {
                esCritico = true;
            }

            return esCritico;
        }
    }

    public float DamageBasico
    { 
        get { return _heroeParametros.DamageBasicoAD; }
    }

    public float DamageBasicoAP
    { 
        get { return _heroeParametros.DamageBasicoAP; }
    }

    public float RoboDeVidaPorcentaje
    { 
        get { return _heroeParametros.RoboDeVidaPorcentaje; }
    }

    public float EsquivoPorcentaje
    { 
        get { return _heroeParametros.EsquivoPorcentaje; } 
    }

    public float DamageSlot0
    { 
        get { return _heroeParametros.DamageSlot0; }
    }

    public float DamageSlot1
    {
        get { return _heroeParametros.DamageSlot1; } 
    }

    public float VidaMaxima
    {
        get { return _heroeParametros.VidaMax; }
    }

    public float VidaActual
    {
        get 
        {
            return _curVida;
        }
        // Caps only at the top: with VidaMaxima 100, setting 130 stores 100, while a value below
        // zero is stored as given.
        set 
        {
            if (value >= this.VidaMaxima)
            {
                _curVida = this.VidaMaxima;
            }
            else 
            {
                _curVida = value;
            }
        }
    }

    public float ManaMaxima
    {
        get { return _heroeParametros.ManaMax; }
    }

    public float ManaActual
    {
        get { return _curMana; }
        set 
        {
            if (value >= this.ManaMaxima)
            {
                _curMana = this.ManaMaxima;
            }
            else
            {
                _curMana = value;
            }
        }
    }

    public float DistanciaDeAtaque
    {
        get { return _heroeParametros._distanciaDeAtque; }
    }

    public float DefensaFisica
    {
        get { return _heroeParametros.DefensaFisica; }
    }

    public float DefensaMagica
    {
        get { return _heroeParametros.DefensaMagica; }
    }

    public float CosteManaMagia0
    {
        get { return _heroeParametros._costeManaMagia0; }
    }

    public float CosteManaMagia1
    {
        get { return _heroeParametros._costeManaMagia1; }
    }

    public int NivelMagia0
    {
        get { return _heroeParametros._nivelMagia0; }
    }

    public int NivelMagia1
    {
        get { return _heroeParametros._nivelMagia1; }
    }

    public float VelocidadCorrer
    { 
        get { return _heroeParametros.VelocidadCorrer; }
    }

    public bool Invencible 
    {
        get { return _invencible; }
        set { _invencible = value; }
    }

    public float TiempoSlot0 
    {
        get { return _heroeParametros._tiempoSlot0; }
    }

    public float TiempoSlot1
    {
        get { return _heroeParametros._tiempoSlot1; }
    }
    #endregion Parametros Heroe


    private float _curVida;
    private float _curMana;
    public float _velocidadCorrer;
    /// <summary>
    /// Incremented by GlobalBattleManager.AplicarDamageAPlayer each time an enemy hits the player.
    /// </summary>
    public int _numeroDeGolpes;
    public static UserManager _instance;
    private bool _invencible;
    public int _numeroDePocionVidaUsadas;
    public int _numeroDePocionManaUsadas;
    public int _numeroDeVecesDeSkillusadas;
    public HeroeParametros _heroeParametros;

    void Awake()
    {
        _instance = this;
        _numeroDePocionVidaUsadas = 0;
        _numeroDePocionManaUsadas = 0;

        GetParametrosDeMemoria();      
    }

    // Use this for initialization
    void Start()
    {

    }

    private void GetParametrosDeMemoria()
    {
        HeroeParametros parametros = null;

        // Without DatosController, _heroeParametros keeps whatever it already held, and the
        // fallback values below set current life, mana and speed.
        if (DatosController._instanceRef != null)
        {
            parametros = DatosController._instanceRef.GetParametroDeHeroe(DatosController._instanceRef.HeroeAJugar);
            _heroeParametros = parametros;
        }
        
        if (parametros != null)
        {
            _curVida = parametros.VidaMax;
            _curMana = parametros.ManaMax;
            _velocidadCorrer = parametros.VelocidadCorrer;
        }
        else {
            _curVida = 200;
            _curMana = 200;
            _velocidadCorrer = 1.0f;
        }
    }

    /// <summary>
    /// Subtracts without checking the balance; PuedoUsarMagia is the method that reports whether
    /// the cost fits.
    /// </summary>
    public void GastarMana(TIPOS_DE_MAGIA tipo)
    {
        switch (tipo)
        {
            case TIPOS_DE_MAGIA.TIPO0:
                this.ManaActual -= this.CosteManaMagia0;
                break;
            case TIPOS_DE_MAGIA.TIPO1:
                this.ManaActual -= this.CosteManaMagia1;
                break;
            default:
                break;
        }

    }

    public bool PuedoUsarMagia(TIPOS_DE_MAGIA tipo)
    {
        bool tengoSuficienteMana = false;
        switch (tipo)
        {
            case TIPOS_DE_MAGIA.TIPO0:
                // Equality is enough: 30 mana with a cost of 30 allows the spell and leaves 0
                // after GastarMana.
                tengoSuficienteMana = _curMana >= this.CosteManaMagia0;
                break;
            case TIPOS_DE_MAGIA.TIPO1:
                tengoSuficienteMana = _curMana >= this.CosteManaMagia1;
                break;
            default:
                break;
        }

        return tengoSuficienteMana;
    }

    /// <summary>
    /// Returns 0 for any value outside the two cases.
    /// </summary>
    public float CosteDeManaDeMagia(TIPOS_DE_MAGIA tipo)
    {
        float costeDeMana = 0.0f;
        switch (tipo)
        {
            case TIPOS_DE_MAGIA.TIPO0:
                costeDeMana = this.CosteManaMagia0;
                break;
            case TIPOS_DE_MAGIA.TIPO1:
                costeDeMana = this.CosteManaMagia1;
                break;
            default:
                break;
        }

        return costeDeMana;
    }

    /// <summary>
    /// Fraction of maximum life: 50 of 200 gives 0.25.
    /// </summary>
    public float PorcentajeDeVida() {
        return _curVida / this.VidaMaxima;
    }

    public float PorcentajeDeMana()
    {
        return this.ManaActual / this.ManaMaxima;
    }
	void OnDestroy () 
    {
        _instance = null;
	}
}
