/*
 * Pulls a collected coin toward the player and credits it when it arrives. The trigger marks the
 * coin as taken, stores the player and disables the collider. Update then moves the coin toward
 * the player every frame. The first time it comes within 0.3 units, EstadoFinal plays the sound,
 * adds coins, swaps particles and starts the UI attractor. The object is destroyed two seconds
 * later.
 */
using UnityEngine;

public class CoinPickUp : MonoBehaviour
{
    public GameObject _particulaCoin;
    public GameObject _particulaFinal;
    public bool _cogido;
    SphereCollider _collider;
    GameObject _playerGO;
    /// <summary>
    /// Units per second; at 60 fps one frame moves the coin about 0.12 units.
    /// </summary>
    float _speedcoin = 7f;
    /// <summary>
    /// Latch so EstadoFinal runs only once, because the coin keeps following the player during the
    /// two-second destroy delay.
    /// </summary>
    bool _pestilloEstadoFinal;

    private void Awake()
    {
        _collider = GetComponent<SphereCollider>();

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !_cogido)
        {
            _cogido = true;
            _playerGO = other.gameObject;
            _collider.enabled = false;
        }
    }
    void IniciarParticulasAtractor()
    {
        if (this.gameObject.tag == "coin_tier2")
        {
            UIControllerNivel._instanceRef.IniciarParticulasAtractor(25);
        }
        else
            UIControllerNivel._instanceRef.IniciarParticulasAtractor(1);

    }
    private void Update()
    {
        if (_cogido)
        {
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, _playerGO.transform.position, _speedcoin * Time.deltaTime);


            //esta parte esta dentro del update para que no de error de que no se puede sacar un vector3 de un objeto destruido.
            if (Vector3.Distance(gameObject.transform.position, _playerGO.transform.position) < 0.3f && !_pestilloEstadoFinal)
            {
                _pestilloEstadoFinal = true;
                EstadoFinal();
            }
        }

    }

    void EstadoFinal()
    {

        SoundController._instanceRef.PlayCoin();
        // A coin tagged coin_tier2 adds 25, any other adds 1, and IniciarParticulasAtractor passes
        // the same amount to the UI.
        GameController._instanceRef.CoinsNivel += gameObject.tag == "coin_tier2" ? 25 : 1;
        _particulaCoin.SetActive(false);
        _particulaFinal.SetActive(true);
        IniciarParticulasAtractor();

        Destroy(gameObject, 2f);
    }
}
