using UnityEngine;

//  Punto de control: al pasar el player queda activado y es donde se revive al continuar
public class CheckPoint : MonoBehaviour
{
    //  El ultimo checkpoint activado en el nivel; GameController revive al player en su posicion
    public static CheckPoint _checkpointActual;

    public bool _activada = false;
    //  Efecto que se enciende al activarse
    public GameObject _particulaActivada;

    void OnTriggerEnter(Collider other)
    {
        if (!_activada && other.gameObject.tag == "Player")
        {
            _activada = true;
            _checkpointActual = this;
            if (_particulaActivada != null) _particulaActivada.SetActive(true);
        }
    }

    //  Al salir de la escena no debe quedar un checkpoint de otro nivel
    void OnDestroy()
    {
        if (_checkpointActual == this) _checkpointActual = null;
    }
}
