/*
 * Forwards a potion button press to the level UI controller, choosing life or mana by _tipo.
 */
using UnityEngine;

public class BotonPocion : MonoBehaviour {

    public enum TIPO_POCION { VIDA, MANA}
    public TIPO_POCION _tipo;

    UIControllerNivel _uiControllerNivel;

    private void Awake()
    {
        // Caches the singleton in Awake, so UIControllerNivel._instanceRef must already be set by
        // then.
        _uiControllerNivel = UIControllerNivel._instanceRef;
    }

    public void TomarPocion()
    {
        if (_tipo == TIPO_POCION.VIDA)
        {
            _uiControllerNivel.TomarPocionVida();
        }

        else if (_tipo == TIPO_POCION.MANA)
        {
            _uiControllerNivel.TomarPocionMana();
        }
    }


}
