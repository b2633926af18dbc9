/*
 * Shows a sprite marker just above the enemy the GlobalBattleManager currently targets and hides
 * it when there is none. Update repositions the marker every frame.
 */
using UnityEngine;

public class ObjetoSeleccionado : ExtendedCustomMonoBehavior
{
    public static ObjetoSeleccionado _instanceRef;
    SpriteRenderer _sprite;
    GlobalBattleManager _globalBattle;


    /// <summary>
    /// Height added to the target position; an enemy at y 1.0 puts the marker at y 1.15.
    /// </summary>
    float _desfaseAltura = .15f;

    private void Awake()
    {
        // Keeps the first instance as the static reference.
        if (_instanceRef == null)
            _instanceRef = this;

        _sprite = GetComponent<SpriteRenderer>();
        _myTransform = GetComponent<Transform>();
    }

    void Start()
    {
        _globalBattle = FindObjectOfType<GlobalBattleManager>();
    }


    public void SetPosicion(Vector3 posicion)
    {
        posicion.y += _desfaseAltura;
        _myTransform.position = posicion;
    }
    public void Ocultar(bool ocultar)
    {
        if (ocultar)
        {
            _sprite.enabled = false;
        }
        else
            _sprite.enabled = true;


    }


    private void Update()
    {
        if (_globalBattle._transformEnemigoActual != null)
        {

            
            Ocultar(false);
            SetPosicion(_globalBattle._transformEnemigoActual.position);

        }
        else { Ocultar(true); }

    }

}
