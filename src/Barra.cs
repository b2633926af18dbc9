/*
 * Animates a bar image's fill: each call completes and ends the tween with the same id, waits 0.2
 * s, then fills over 0.7 s.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Barra : MonoBehaviour
{

    public Image _barra;
    public string _idAnimacion = "AnimBarraDeCarga000";


    public void SetAmountBar(float amount)
    {
        DOTween.Kill(_idAnimacion, true);
        Sequence sequence = DOTween.Sequence().SetId(_idAnimacion);
        sequence.AppendInterval(0.2f);
        sequence.Append(_barra.DOFillAmount(amount, 0.7f));
    }
}
