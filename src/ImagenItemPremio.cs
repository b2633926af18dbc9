using UnityEngine;
using UnityEngine.UI;

// Imagen del premio en el mundo (pergamino): sale del punto donde se cogio, vuela hasta quedar
// sobre la cabeza del jugador, le sigue un momento y se desvanece.
public class ImagenItemPremio : MonoBehaviour
{
    public Image _imagen;
    public float _tiempoDeVuelo = 0.6f;
    public float _duracion = 2.5f;
    public float _alturaSobreJugador = 2.5f;

    private Transform _player;
    private Vector3 _posicionInicial;
    private float _tiempo;

    //Se muestra el sprite; si no llega sprite se usa la imagen del item
    public static void FactoryCrearPanel(GameObject prefab, Sprite sprite, Item item, Vector3 posicion, GameObject player)
    {
        GameObject instancia = Instantiate(prefab, posicion, Quaternion.identity);
        Sprite imagen = sprite;
        if (imagen == null && item != null)
        {
            imagen = item._imagen();
        }
        instancia.GetComponent<ImagenItemPremio>().Init(imagen, posicion, player.transform);
    }

    public void Init(Sprite sprite, Vector3 posicion, Transform player)
    {
        _imagen.sprite = sprite;
        _posicionInicial = posicion;
        _player = player;
        _tiempo = 0;
    }

    void Update()
    {
        _tiempo += Time.deltaTime;
        if (_tiempo >= _duracion || _player == null)
        {
            Destroy(gameObject);
            return;
        }

        Vector3 sobreJugador = _player.position + Vector3.up * _alturaSobreJugador;
        float t = Mathf.Clamp01(_tiempo / _tiempoDeVuelo);
        transform.position = Vector3.Lerp(_posicionInicial, sobreJugador, t * t);

        //Tras el vuelo se desvanece hasta el final
        float alfa = 1f;
        if (_tiempo > _tiempoDeVuelo)
        {
            alfa = 1f - (_tiempo - _tiempoDeVuelo) / (_duracion - _tiempoDeVuelo);
        }
        Color color = _imagen.color;
        _imagen.color = new Color(color.r, color.g, color.b, alfa);
    }
}
