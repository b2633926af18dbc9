using UnityEngine;

// Cofre del nivel. ConstructorDeNivel le asigna el premio al empezar (uno grande, runas, si es el
// cofre grande; uno chico si no). Al tocarlo el jugador se abre una sola vez: el premio pasa a los
// items del nivel, se muestra su imagen sobre el jugador y, si es el cofre grande (el cofre unico
// del nivel), se gana la medalla del cofre.
public class Cofre : MonoBehaviour
{
    public bool _cofreGrande;
    public Animator _anim;
    public AudioSource _sonidoAbrir;
    public GameObject _particulaAbrirPrefab;

    private Item _premio;
    private bool _abierto;

    public Item Premio
    {
        get { return _premio; }
        set { _premio = value; }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !_abierto)
        {
            Abrir(other.gameObject.transform);
        }
    }

    void Abrir(Transform player)
    {
        _abierto = true;
        DatosController._instanceRef._datosDeUsuario._cofresAbiertos[0]++;
        Collider collider = GetComponent<Collider>();
        if (collider != null)
        {
            collider.enabled = false;
        }

        _anim.SetTrigger("Abrir");
        _sonidoAbrir.Play();
        Vector3 posicionSuperior = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
        GameController._instanceRef.CrearPrefab(_particulaAbrirPrefab, posicionSuperior);

        if (_premio != null)
        {
            GameController._instanceRef.AddItemAItemsDeNivel(_premio);
            UIControllerNivel._instanceRef.CrearSpritePremio(null, _premio, player);
        }

        if (_cofreGrande)
        {
            GameController._instanceRef._cofreUnicoCogido = true;
        }
    }
}
