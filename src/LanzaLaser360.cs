using UnityEngine;

public class LanzaLaser360 : MonoBehaviour 
{
    public Animator _anim;
    public Transform _punta0;
    public Transform _punta1;
    public Transform _punta2;
    public GameObject _misilPrefab;
    private float _elapseTimeDisparos;
    private float _randomDisparo = 1.7f;
    public AudioSource _audio;
    [Tooltip("Marca las capas con las que se podrá colisionar el raycast.")]
    public LayerMask _layerMask;

    // Use this for initialization
    void Start () {
	
	}
	
	void Awake () {
	
	}

    // Update is called once per frame
    void Update()
    {
        _elapseTimeDisparos += Time.deltaTime;
        if (_elapseTimeDisparos >= _randomDisparo)
        {
            TandadeProyectil();
            _elapseTimeDisparos = 0;
        }
    }

    private void TandadeProyectil() 
    {
        DispararProyectil(_punta0, _misilPrefab);
        DispararProyectil(_punta1, _misilPrefab);
        DispararProyectil(_punta2, _misilPrefab);
    }

    private void DispararProyectil(Transform punta,GameObject prefab) 
    {
        
        _audio.Play();
        // Create a temporary reference to the fireball we created, and create the fireball prefab.
        Vector3 posicionInicial = new Vector3(punta.position.x, punta.position.y, punta.position.z);
        GameObject instanciaBola = Instantiate(prefab, posicionInicial, punta.rotation);
        instanciaBola.GetComponent<Rigidbody>().AddForce(instanciaBola.transform.forward * 400); //Añadimos la fuerza de velocidad a la bola más a tope.

    }
}
