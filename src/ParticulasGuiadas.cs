/*
 * Sends UI particles from an origin toward a target and plays sounds as they arrive.
 * FactoryCrearPanel instantiates the prefab under the Canvas at the origin and calls Init. Init
 * stores the target and particle count, creates three audio sources and plays the start one at
 * once. Start runs later, uses that count as the emission rate and schedules destruction after
 * three seconds. Update steers each live particle and plays the end sound once when none remain.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]

public class ParticulasGuiadas : MonoBehaviour
{
    ParticleSystem _ps;
    ParticleSystem.Particle[] _particulas;

    public int _numeroDeParticulasAEmitir;
    public GameObject _parFinalesPRefab;
    public Transform _target;
    public float _speed = 5f;
    public AudioClip _audioInicio;
    public AudioClip _audioFin;
    public AudioClip _audioUnitaria;
    AudioSource _audioInicioAS;
    AudioSource _audioFinAS;
    AudioSource _audioUnitariaAS;

    int _numParticulasVivas;
    bool _pestilloFinal;
    bool _pestilloDeParticulaDeInicio = true;


    public static void FactoryCrearPanel(GameObject partiPrefab, Transform origen, Transform target, int numDeParticulas)
    {
        // Needs a scene object named "Canvas" with a RectTransform; origen supplies only the start
        // position.
        GameObject particulas = Instantiate(partiPrefab, GameObject.Find("Canvas").GetComponent<RectTransform>());
        particulas.transform.position = origen.position;
        ParticulasGuiadas particulasGuiadas = particulas.GetComponent<ParticulasGuiadas>();
        particulasGuiadas.Init(origen, target, numDeParticulas);
    }

    void Init(Transform origen, Transform target, int numDeParticulas)
    {
        _target = target;
        _numeroDeParticulasAEmitir = numDeParticulas;
        _audioInicioAS = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioInicio, SoundController.TIPO_BUS.UI);
        _audioInicioAS.volume = .2f;
        _audioInicioAS.playOnAwake = true;
        _audioInicioAS.Play();

        _audioFinAS = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioFin, SoundController.TIPO_BUS.UI);
        _audioFinAS.volume = .2f;

        _audioUnitariaAS = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject, _audioUnitaria, SoundController.TIPO_BUS.UI);
        _audioUnitariaAS.volume = .2f;


    }

    // Use this for initialization
    void Start()
    {
        _ps = GetComponent<ParticleSystem>();

        if (!GetComponent<Transform>())
        {
            //origen no me sirve de nada.
            GetComponent<Transform>();

        }

        var emision = _ps.emission;
        emision.rateOverTime = _numeroDeParticulasAEmitir;
        Destroy(gameObject, 3f);
    }

    // Update is called once per frame
    void Update()
    {
        // A buffer sized to the system's maximum particles is allocated each frame; GetParticles
        // fills only the live ones and returns their count.
        _particulas = new ParticleSystem.Particle[_ps.main.maxParticles];

        _numParticulasVivas = _ps.GetParticles(_particulas);
        // Used as the Slerp fraction, not a distance; at speed 5 and 60 fps each particle covers
        // about 8% of its remaining way per frame.
        float step = _speed * Time.deltaTime; // calculate distance to move



        for (int i = 0; i < _numParticulasVivas; i++)
        {

            // Cleared once any particle has existed, so the end sound can't fire before emission
            // starts.
            if (_pestilloDeParticulaDeInicio)
            {
                _pestilloDeParticulaDeInicio = false;
            }


            _particulas[i].position = Vector3.SlerpUnclamped(_particulas[i].position, _target.position, step);
            // Particles within 0.5 units count as arrived; each one spawns a final effect at the
            // target and plays the single-hit sound.
            if (Vector3.Distance(_particulas[i].position, _target.position) <= .5f)
            {
                _particulas[i].remainingLifetime = .01f; //las mata casi en cada frame para dejar que las que quedan se acerquen a target.
                _particulas[i].position = Vector3.SlerpUnclamped(_particulas[i].position, _target.position, Time.deltaTime * 100f); //igual que la linea de arriba simplemente para que quede mas bien.
                GameObject particulaFinal = Instantiate(_parFinalesPRefab, gameObject.transform);
                particulaFinal.transform.position = _target.position;
                _audioUnitariaAS.Play();

            }

        }

        // Writing back the same count commits the new positions and lifetimes.
        _ps.SetParticles(_particulas, _numParticulasVivas);


        if (_numParticulasVivas <= 0 && !_pestilloFinal && !_pestilloDeParticulaDeInicio)
        {
            _pestilloFinal = true;
            _audioFinAS.Play();
        }
    }
}
