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
        Animator A = gameObject.GetComponent<Animator>();

        if (bajar)
        {
            A.SetInteger("estado", 1);
        }
        else
        {
            A.SetInteger("estado", 0);
        }

    }




}
