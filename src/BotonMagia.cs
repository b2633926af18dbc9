/*
 * Drives one of two spell buttons, using the image fill as a cooldown gauge that refills only
 * while the player has enough mana for the slot's spell. Start reads the wait time and the slot's
 * spell from UserManager and GameController and starts the gauge empty. EjecutarMagia fires the
 * player's slot method when the gauge is full, no spell is running and the spell is allowed;
 * otherwise it plays the no-magic sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotonMagia : MonoBehaviour {

    Image _imagenFrente;

    public enum SLOT { SLOT_0, SLOT_1}
    public SLOT _slot;

    public UserManager.TIPOS_DE_MAGIA _tipoEnEsteSlot;

    PlayerController _playerController;
    GameController _gameController;

    public float _costeDeMana;

    UserManager _userManager;
    public bool _disponible = true;
    public float _tiempoDeEspera = 5;

    private void Awake()
    {
        _imagenFrente = GetComponent<Image>();
        _gameController = GameObject.Find("GameController").GetComponent<GameController>();
        
    }

    void Start()
    {
        _playerController = GameObject.Find("Player").GetComponent<PlayerController>();
        _userManager = _playerController.gameObject.GetComponent<UserManager>();

		// While _tutorialNivel1 is false, both slots wait zero seconds.
		if (_slot == SLOT.SLOT_0) 
        {
            if (!DatosController._instanceRef._datosDeUsuario._tutorialNivel1)
            {
                _tiempoDeEspera = 0;
            }
            else
            {
                _tiempoDeEspera = _userManager.TiempoSlot0;
            }
		} 

        else 
        {
            if (!DatosController._instanceRef._datosDeUsuario._tutorialNivel1)
            {
                _tiempoDeEspera = 0;
            }
            else
            {
                _tiempoDeEspera = _userManager.TiempoSlot1;
            }
		}

        // Every slot starts empty, so even a zero wait needs one Update with enough mana before
        // the spell can be used.
        _imagenFrente.fillAmount = 0;
        _disponible = false;

		AsignarTipoDeMagiaASlot();

		_costeDeMana = _playerController._userManager.CosteDeManaDeMagia(_tipoEnEsteSlot);
    }

    //Se llama a traves de botonUI
    public void EjecutarMagia()
    {
        //Si magia disponible, no se esta ejecutando otra magia y no es magia del council
		if(_disponible && !_playerController._seEstaEjecutandoMagia && _playerController._userManager.PuedoUsarMagia(_tipoEnEsteSlot))
        {
            //Evitamos ejecutar nuevamente al darle varias veces al botn en el mismo "momento";
            _playerController._seEstaEjecutandoMagia = true;

            // The running flag is raised before the slot call, so repeated taps in the same moment
            // are rejected by the check above.
            _imagenFrente.fillAmount = 0;
            _disponible = false;

            //Para los analiticos
            _playerController._userManager._numeroDeVecesDeSkillusadas++;

            switch (_slot)
            {
                case SLOT.SLOT_0:
                    _playerController.Slot0();
                    break;
                case SLOT.SLOT_1:
                    _playerController.Slot1();
                    break;
            }
        }

        else
        {
            _gameController._soundController.PlayNoMagia();
        }
    }

    void Update()
    {   
		// Lacking mana empties the gauge, so the full cooldown restarts once there is enough mana
		// again.
		if (_playerController._userManager.ManaActual < _costeDeMana)
        {
            _imagenFrente.fillAmount = 0;
            _disponible = false;
        }

        else if(!_disponible)
        {
            // The fill rate is 1/_tiempoDeEspera per second; with 5 s at 60 fps, each frame adds
            // about 0.0033. A zero wait gives an infinite step, which fillAmount clamps to 1 at
            // once.
            _imagenFrente.fillAmount += (1 / _tiempoDeEspera) * Time.deltaTime;

            if (_imagenFrente.fillAmount >= 1)
            {
                _disponible = true;
            }
        }


    }



    void AsignarTipoDeMagiaASlot()
    {
        switch (_slot)
        {
            case SLOT.SLOT_0:
                _tipoEnEsteSlot = _gameController._slot0;
                break;
            case SLOT.SLOT_1:
                _tipoEnEsteSlot = _gameController._slot1;
                break;
        }
    }
}
