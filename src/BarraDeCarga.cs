/*
 * Drives a horizontal bar by scaling _barraSlice on X. AumentarBarra sets the scale at once, while
 * AnimacionSubirBarra chains DOTween steps for full laps before settling on a final fraction.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BarraDeCarga : MonoBehaviour
{
    public GameObject _marco;
    public GameObject _barraSlice;
    Vector3 _escala = new Vector3(1, 1, 1); 

	public void AumentarBarra(float xEscala)
    {
        // Only values above 1 are clamped; negative values pass through unchanged.
        _escala.x = xEscala;

        //Por si acaso
        if (xEscala > 1)
        {
            _escala.x = 1;
        }

        _barraSlice.transform.localScale = _escala;
    }

    public void AnimacionSubirBarra(int vueltas, float porcentaje)
    {

        Debug.Log("vueltas: " + vueltas + " , porcentaje: " + porcentaje);

        Sequence secuencia = DOTween.Sequence();

        if (vueltas > 0)
        {
            for (int i = 0; i < vueltas; i++)
            {
                secuencia.Append(_barraSlice.transform.DOScaleX(1, .5f).SetEase(Ease.Linear));
                secuencia.Append(_barraSlice.transform.DOScaleX(0, .1f).SetEase(Ease.Linear));
            }
        }

        // Example: vueltas 2 and porcentaje 0.4 run two 0.6 s fill-and-reset laps, then 0.5 s up
        // to 0.4, for 1.7 s in total.
        secuencia.Append(_barraSlice.transform.DOScaleX(porcentaje, .5f).SetEase(Ease.Linear));

    }
}
