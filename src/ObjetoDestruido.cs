/*
 * Plays a random break sound at half volume on start. After one second it may drop an item box
 * through GlobalBattleManager, spawns particles and removes itself.
 */
using System;
using UnityEngine;

public class ObjetoDestruido : MonoBehaviour {

    public AudioClip[] _clipsDeAudio;
    AudioSource _audioSource;

    public ParticleSystem _particulas;

    public float _probabilidadDePremio = 0.3f;


    void Start()
    {
        Invoke("Eliminar", 1.0f);

        // The int overload excludes the upper bound, giving a valid index; the array needs at
        // least one clip.
        int indiceClip = UnityEngine.Random.Range(0, _clipsDeAudio.Length);
        _audioSource = SoundController.CrearAudioSourceEFXDesdeCLip(gameObject,
            _clipsDeAudio[indiceClip], SoundController.TIPO_BUS.EFX);
        _audioSource.volume = 0.5f;
        _audioSource.Play();
    }

    private void Eliminar()
    {
        GlobalBattleManager._instanceRef.CrearPrefabCajaItem(transform.position, _probabilidadDePremio);

        Vector3 pos = new Vector3(transform.position.x, transform.position.y + 0.75f, transform.position.z);
        // Particles appear 0.75 units up and are destroyed after 5 s, outliving this object.
        ParticleSystem particula = Instantiate(_particulas, pos, transform.rotation);
        Destroy(particula.gameObject, 5.0f);
        Destroy(gameObject);
    }

}
