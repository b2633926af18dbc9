using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Desplazamiento por paginas del menu principal (tienda, heroes, principal, campaña, invocar).
// Coloca el contenido del ScrollRect centrado en una pagina: al soltar un arrastre pasa a la pagina
// siguiente o anterior si el gesto es suficientemente largo, o vuelve a la mas cercana; la barra
// inferior de UIController salta a una pagina con IrAPagina. El contenido tiene el pivote en su
// centro, asi que la pagina central queda en x = 0 y la pagina n en x = (central - n) * ancho.
[RequireComponent(typeof(ScrollRect))]
public class ScrollSnapRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public RectTransform _contenido;
    public int _paginaInicial = 2;
    public float _velocidadDeAjuste = 10f;
    public float _distanciaDeSwipe = 100f;

    [HideInInspector]
    public int _currentPage;

    private ScrollRect _scrollRect;
    private int _numeroDePaginas;
    private float _anchoDePagina;
    private float _destinoX;
    private bool _ajustando;

    void Start()
    {
        _scrollRect = GetComponent<ScrollRect>();
        _numeroDePaginas = _contenido.childCount;
        if (_numeroDePaginas > 0)
        {
            _anchoDePagina = _contenido.GetChild(0).GetComponent<RectTransform>().rect.width;
        }

        //La pagina inicial se coloca sin animacion
        IrAPagina(_paginaInicial);
        _ajustando = false;
        SetPosicionX(_destinoX);
    }

    public void IrAPagina(int pagina)
    {
        _currentPage = Mathf.Clamp(pagina, 0, Mathf.Max(_numeroDePaginas - 1, 0));
        _destinoX = PosicionDePagina(_currentPage);
        _ajustando = true;
    }

    float PosicionDePagina(int pagina)
    {
        return ((_numeroDePaginas - 1) * 0.5f - pagina) * _anchoDePagina;
    }

    int PaginaMasCercana()
    {
        if (_anchoDePagina <= 0)
        {
            return _currentPage;
        }
        return Mathf.RoundToInt((_numeroDePaginas - 1) * 0.5f - _contenido.anchoredPosition.x / _anchoDePagina);
    }

    void SetPosicionX(float x)
    {
        _contenido.anchoredPosition = new Vector2(x, _contenido.anchoredPosition.y);
    }

    void Update()
    {
        if (!_ajustando)
        {
            return;
        }

        float x = Mathf.Lerp(_contenido.anchoredPosition.x, _destinoX, _velocidadDeAjuste * Time.unscaledDeltaTime);
        if (Mathf.Abs(x - _destinoX) < 0.5f)
        {
            x = _destinoX;
            _ajustando = false;
        }
        SetPosicionX(x);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        _ajustando = false;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        //Con el ScrollRect desactivado (gatcha, desbloqueo de heroe) no se cambia de pagina
        if (!_scrollRect.enabled)
        {
            IrAPagina(_currentPage);
            return;
        }

        float desplazamiento = eventData.position.x - eventData.pressPosition.x;
        if (desplazamiento <= -_distanciaDeSwipe)
        {
            IrAPagina(_currentPage + 1);
        }
        else if (desplazamiento >= _distanciaDeSwipe)
        {
            IrAPagina(_currentPage - 1);
        }
        else
        {
            IrAPagina(PaginaMasCercana());
        }
    }
}
