/*
 * Starts or stops a looping shine on an image, scaling it vertically and fading its alpha.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class EFXBrilloVertical : MonoBehaviour {

    public Image _imagen;

    public Mision _mision;

    public void IniciarEfecto(bool iniciar)
    {
        // Kills tweens tagged with this instance as ID, so repeated calls never stack sequences.
        DOTween.Kill(this);
        if (iniciar)
        {
            _imagen.enabled = true;

            Sequence s = DOTween.Sequence().SetId(this);

            s.Append(transform.DOScaleY(0, 2.0f).SetEase(Ease.Linear));
            s.Insert(0, _imagen.DOFade(0.0f, 2.0f));
            s.Append(transform.DOScaleY(1, 2.0f).SetEase(Ease.Linear));
            s.Insert(1, _imagen.DOFade(0.29f, 2.0f));
            // Each loop lasts 4 s (two 2 s scale steps), and -1 repeats it without end.
            s.SetLoops(-1);
        }
        else
        {
            _imagen.enabled = false;
        }
    }
}
