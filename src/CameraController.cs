using UnityEngine;

namespace Protipo
{
    //  Camara que sigue al player con un desplazamiento fijo y tiembla cuando GameController.Camarashake
    //  le da una duracion: tiembla shakeAmount unidades mientras la duracion baja a ritmo decreaseFactor.
    public class CameraController : MonoBehaviour
    {
        public float shakeAmount = 0.7f;
        public float decreaseFactor = 1.0f;
        public float shakeDuration = 0f;

        //  Posicion de la camara respecto al player y suavidad del seguimiento
        public Vector3 _offset = new Vector3(0, 12, -8);
        public float _suavizado = 5f;

        private Transform _player;
        private Vector3 _posicionBase;

        void Start()
        {
            _posicionBase = transform.position;
            GameObject player = GameObject.Find("Player");
            if (player != null)
            {
                _player = player.transform;
                _posicionBase = _player.position + _offset;
            }
        }

        void LateUpdate()
        {
            if (_player != null)
            {
                _posicionBase = Vector3.Lerp(_posicionBase, _player.position + _offset, Time.deltaTime * _suavizado);
            }

            if (shakeDuration > 0)
            {
                transform.position = _posicionBase + Random.insideUnitSphere * shakeAmount;
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                shakeDuration = 0f;
                transform.position = _posicionBase;
            }
        }
    }
}
