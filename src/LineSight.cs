using UnityEngine;

// Vista de los enemigos: ve al jugador (tag "Player") si esta a distancia de vision, dentro del
// campo de vision (segun la sensibilidad) y sin obstaculos entre los ojos del enemigo y el jugador.
// La IA lee CanSeeTarget para perseguir y LastKnowSighting como destino de la persecucion.
public class LineSight : MonoBehaviour
{
    //STRICT: campo de vision y linea despejada. LOOSE: basta con la linea despejada.
    public enum SightSensitivity { STRICT, LOOSE }

    public SightSensitivity Sensitity = SightSensitivity.STRICT;
    public float _distanciaDeVision = 12f;
    public float _campoDeVision = 120f; //angulo total del cono, en grados
    public float _alturaDeOjos = 1f;

    [HideInInspector]
    public bool CanSeeTarget = false;
    [HideInInspector]
    public Vector3 LastKnowSighting;

    protected Transform _myTransform;
    protected Transform _objetivo;

    private const int MAX_OBSTACULOS_IGNORADOS = 8;

    protected virtual void Awake()
    {
        _myTransform = transform;
        //Sin avistamiento el ultimo punto conocido es la propia posicion
        LastKnowSighting = _myTransform.position;
    }

    protected virtual void Update()
    {
        if (_objetivo == null)
        {
            GameObject player = GameObject.FindGameObjectWithTag("Player");
            if (player == null)
            {
                CanSeeTarget = false;
                return;
            }
            _objetivo = player.transform;
        }

        CanSeeTarget = EstaADistancia() && (!RequiereCampoDeVision() || EnCampoDeVision()) && LineaDespejada();
        if (CanSeeTarget)
        {
            LastKnowSighting = _objetivo.position;
        }
    }

    protected virtual bool RequiereCampoDeVision()
    {
        return Sensitity == SightSensitivity.STRICT;
    }

    protected bool EstaADistancia()
    {
        return Vector3.Distance(_myTransform.position, _objetivo.position) <= _distanciaDeVision;
    }

    protected bool EnCampoDeVision()
    {
        Vector3 direccion = _objetivo.position - _myTransform.position;
        direccion.y = 0;
        Vector3 frente = _myTransform.forward;
        frente.y = 0;
        if (direccion == Vector3.zero)
        {
            return true;
        }
        return Vector3.Angle(frente, direccion) <= _campoDeVision * 0.5f;
    }

    //Rayo de los ojos al jugador: lo tapa el primer collider solido que no sea del propio enemigo
    protected bool LineaDespejada()
    {
        Vector3 ojos = _myTransform.position + Vector3.up * _alturaDeOjos;
        Vector3 destino = _objetivo.position + Vector3.up * _alturaDeOjos;
        Vector3 origen = ojos;

        for (int i = 0; i < MAX_OBSTACULOS_IGNORADOS; i++)
        {
            Vector3 direccion = destino - origen;
            float distancia = direccion.magnitude;
            RaycastHit hit;
            if (distancia <= 0.01f || !Physics.Raycast(origen, direccion, out hit, distancia))
            {
                return true;
            }

            GameObject tocado = hit.collider.gameObject;
            if (tocado.tag == "Player" || hit.collider.transform == _objetivo)
            {
                return true;
            }
            //Los triggers (monedas, detectores) y el propio enemigo no tapan la vista
            if (!hit.collider.isTrigger && tocado != gameObject)
            {
                return false;
            }
            origen = hit.point + direccion.normalized * 0.05f;
        }
        return true;
    }
}
