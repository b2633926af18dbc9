/*
 * Turns the statue latch by setting the animator's Direccion integer and playing its sound.
 */
using UnityEngine;

public class EstatuaPestillo : MonoBehaviour {
    public AudioSource _audio;
    public Animator _anim;

    public void Girar(int estado)
    {
        _anim.SetInteger("Direccion", estado);
        _audio.Play();
    }
}
