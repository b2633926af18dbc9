/*
 * Moves a UI element's anchored position, either tweened with OutQuint easing or instantly, and
 * fades an optional text group in or out over 0.5 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BotonAnimacion : MonoBehaviour
{
    public RectTransform _rect;

    public CanvasGroup _texto;
 
    private void Awake()
    {
        // Overwrites any inspector value with this object's own RectTransform.
        _rect = gameObject.GetComponent<RectTransform>();

        // The text group is optional, and it starts hidden.
        if (_texto != null)
        {
            _texto.alpha = 0;
        }
    }

    public void MoverElemento(Vector2 targetPosition,float time)
    {
        DOTween.To(() => _rect.anchoredPosition,
            x => _rect.anchoredPosition = x,
            targetPosition,
            time).SetEase(Ease.OutQuint);
    }

    public void MoveGuiElement(Vector2 position)
    {
        _rect.anchoredPosition = position;
    }

    public void MostrarTexto(bool mostrar)
    {
        if (_texto != null)
        {
            if (mostrar)
            {
                _texto.DOFade(1, .5f);
            }
            else
            {
                _texto.DOFade(0, .5f);
            }
        }
    }
}
