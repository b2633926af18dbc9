using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]

public class ParticulasGuiadas : MonoBehaviour
{
    ParticleSystem _ps;
    ParticleSystem.Particle[] _m_Particles;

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

    int numParticlesAlive;
    bool _pestilloFinal;
    bool _pestilloDeParticulaDeInicio = true;


    public static void FactoryCrearPanel(GameObject partiPrefab, Transform origen, Transform target, int numDeParticulas)
    {
        GameObject tmp = Instantiate(partiPrefab, GameObject.Find("Canvas").GetComponent<RectTransform>());
        tmp.transform.position = origen.position;
        ParticulasGuiadas _script = tmp.GetComponent<ParticulasGuiadas>();
        _script.Init(origen, target, numDeParticulas);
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

        var _main = _ps.emission;
        _main.rateOverTime = _numeroDeParticulasAEmitir;
        Destroy(gameObject, 3f);
    }

    // Update is called once per frame
    void Update()
    {
        _m_Particles = new ParticleSystem.Particle[_ps.main.maxParticles];

        numParticlesAlive = _ps.GetParticles(_m_Particles);
        float step = _speed * Time.deltaTime; // calculate distance to move



        for (int i = 0; i < numParticlesAlive; i++)
        {

            if (_pestilloDeParticulaDeInicio)
            {
                _pestilloDeParticulaDeInicio = false;
            }


            _m_Particles[i].position = Vector3.SlerpUnclamped(_m_Particles[i].position, _target.position, step);
            if (Vector3.Distance(_m_Particles[i].position, _target.position) <= .5f)
            {
                _m_Particles[i].remainingLifetime = .01f; //las mata casi en cada frame para dejar que las que quedan se acerquen a target.
                _m_Particles[i].position = Vector3.SlerpUnclamped(_m_Particles[i].position, _target.position, Time.deltaTime * 100f); //igual que la linea de arriba simplemente para que quede mas bien.
                GameObject tmp = Instantiate(_parFinalesPRefab, gameObject.transform);
                tmp.transform.position = _target.position;
                _audioUnitariaAS.Play();

            }

        }

        _ps.SetParticles(_m_Particles, numParticlesAlive);


        if (numParticlesAlive <= 0 && !_pestilloFinal && !_pestilloDeParticulaDeInicio)
        {
            _pestilloFinal = true;
            _audioFinAS.Play();
        }
    }
}
