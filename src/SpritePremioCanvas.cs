using UnityEngine;
using UnityEngine.UI;

// Imagen del premio conseguido (cofre, caja de items, cofre de mision) en el canvas del nivel.
// Aparece sobre la cabeza del jugador, le sigue mientras sube poco a poco y se desvanece.
public class SpritePremioCanvas : MonoBehaviour
{
    public Image _imagen;
    public float _duracion = 2f;
    public float _alturaInicial = 2f;
    public float _subida = 1.5f;

    private Transform _player;
    private RectTransform _rect;
    private float _tiempo;

    //Se muestra el sprite; si no llega sprite se usa la imagen del item
    public static void FactoryCrearPanel(GameObject prefab, Sprite sprite, Item item, Transform playertransform, GameObject padre)
    {
        GameObject g = Instantiate(prefab, padre.transform);
        Sprite imagen = sprite;
        if (imagen == null && item != null)
        {
            imagen = item._imagen();
        }
        g.GetComponent<SpritePremioCanvas>().Init(imagen, playertransform);
    }

    public void Init(Sprite sprite, Transform player)
    {
        _imagen.sprite = sprite;
        _player = player;
        _rect = GetComponent<RectTransform>();
        _tiempo = 0;
        Posicionar();
    }

    void Update()
    {
        _tiempo += Time.deltaTime;
        if (_tiempo >= _duracion || _player == null)
        {
            Destroy(gameObject);
            return;
        }

        Posicionar();

        //Opaca la primera mitad y se desvanece en la segunda
        float mitad = _duracion * 0.5f;
        float alfa = _tiempo < mitad ? 1f : 1f - (_tiempo - mitad) / mitad;
        Color color = _imagen.color;
        _imagen.color = new Color(color.r, color.g, color.b, alfa);
    }

    //Como los textos flotantes: las anclas van al punto de la vista sobre el jugador
    void Posicionar()
    {
        if (_player == null || Camera.main == null)
        {
            return;
        }
        float altura = _alturaInicial + _subida * (_tiempo / _duracion);
        Vector3 posicion = new Vector3(_player.position.x, _player.position.y + altura, _player.position.z);
        Vector2 viewport = Camera.main.WorldToViewportPoint(posicion);
        _rect.anchorMin = viewport;
        _rect.anchorMax = viewport;
        _rect.anchoredPosition = Vector2.zero;
    }
}
