/*
 * Bajar sets the animator's "estado" integer to 1 when true and 0 otherwise; the two private
 * methods play the assigned raise and lower sounds.
 */
using UnityEngine;

public class Pincho : MonoBehaviour
{
    public AudioSource _pinchoSubir;
    public AudioSource _pinchoBajar;

    private void PlayPinchosubir()
    {
        _pinchoSubir.Play();
    }
    private void PlayPinchoBajar()
    {
        _pinchoBajar.Play();
    }

    public void Bajar(bool bajar)
    {
        Animator animator = gameObject.GetComponent<Animator>();

        if (bajar)
        {
            animator.SetInteger("estado", 1);
        }
        else
        {
            animator.SetInteger("estado", 0);
        }

    }




}
