/*
 * Plays a timed hero-unlock cutscene with DOTween. The camera is placed and aimed at the hero
 * spot. A single sequence then fires particle systems and audio notes, speeds the notes up and
 * ends in a supernova. It spawns the hero prefab and hands control back six seconds later.
 * VolverAJuego tells UIController to move the camera away, destroys the spawned hero one second
 * later and refreshes user-data UI elements. _nombreHeroeAAparecer must be set before
 * IniciarParticulas runs, since InstanciarHeroe builds its resource path from it.
 */
using DG.Tweening;
using UnityEngine;

public class DesbloqueoHeroes : MonoBehaviour {


    public ParticleSystem _parBase;
    public ParticleSystem _parEleFuego;
    public ParticleSystem _parEleAgua;
    public ParticleSystem _parEleTierra;
    public ParticleSystem _parEleOscuro;
    public ParticleSystem _parEleAire;
    public ParticleSystem _parCarga;
    public ParticleSystem _parSupernova;
    public ParticleSystem _parPlataforRayos;
    public ParticleSystem _parPlataforPuntos;

    public Transform _posDeHeroe;
    public Transform _posiInicioCamara;

    public Camera _camara;
    public AudioSource _audioInicio;
    public AudioSource _audioNota1;
    public AudioSource _audioNota2;
    public AudioSource _audioNota3;
    public AudioSource _audioNota4;
    public AudioSource _audioNota5;
    public AudioSource _audioNova;
    public AudioSource _audioRise;

    [HideInInspector]
    public string _nombreHeroeAAparecer;

    private GameObject _heroeInstanciado;


    //-----------------------------------------------

    private void InitParticulaBase()
    {
        // Started by name through Invoke in IniciarParticulas, so renaming this method breaks the
        // delayed start.
        _audioInicio.Play();
        _parBase.Play();
    }

    public void IniciarParticulas()
    {
        // Runs one second after the call, independent of the sequence timeline.
        Invoke("InitParticulaBase", 1f);

        _camara.transform.position = _posiInicioCamara.position;
        _camara.transform.LookAt(_posDeHeroe.position);

        Sequence s = DOTween.Sequence();

        //nota 1fuego
        s.AppendCallback(() => {
            _audioRise.Play();
        });

        // The first five notes come one second apart: fire at 1 s, water at 2 s, earth at 3 s,
        // dark at 4 s, and air plus the charge effect at 5 s.
        s.AppendInterval(1.0f);

        s.AppendCallback(() => {
            _parEleFuego.Play();
        });
        s.AppendCallback(() => {
            _audioNota1.Play();
        });

        //nota 2 agua

        s.AppendInterval(1.0f);

        s.AppendCallback(() => {
            _parEleAgua.Play();
        });
        s.AppendCallback(() => {
            _audioNota2.Play();
        });


        //nota 3 tierra

        s.AppendInterval(1.0f);

        s.AppendCallback(() => {
            _parEleTierra.Play();
        });
        s.AppendCallback(() => {
            _audioNota3.Play();
        });


        //nota 4 oscuro

        s.AppendInterval(1.0f);

        s.AppendCallback(() => {
            _parEleOscuro.Play();
        });
        s.AppendCallback(() => {
            _audioNota4.Play();
        });



        //nota 5 Aire

        s.AppendInterval(1.0f);

        s.AppendCallback(() => {
            _parEleAire.Play();
        });
        s.AppendCallback(() => {
            _audioNota5.Play();
        });

        s.AppendCallback(() => {
            _parCarga.Play();
        });


        // From here the gaps shrink (0.8, 0.7, 0.6, 0.5, 0.4, then 0.3 down to 0.001 s), so the
        // notes land at 5.8, 6.5, 7.1, 7.6, 8.0, 8.3, 8.5, 8.6, 8.65 and 8.651 s.
        s.AppendInterval(0.8f);
        //nota 6 fuego

        s.AppendCallback(() => {
            _parEleFuego.Play();
        });
        s.AppendCallback(() => {
            _audioNota1.Play();
        });

        s.AppendInterval(0.7f);

        s.AppendCallback(() => {
            _parEleAgua.Play();
        });
        s.AppendCallback(() => {
            _audioNota2.Play();
        });

        s.AppendInterval(0.6f);

        s.AppendCallback(() => {
            _parEleTierra.Play();
        });
        s.AppendCallback(() => {
            _audioNota3.Play();
        });

        s.AppendInterval(0.5f);

        s.AppendCallback(() => {
            _parEleOscuro.Play();
        });
        s.AppendCallback(() => {
            _audioNota4.Play();
        });


        s.AppendInterval(0.4f);

        s.AppendCallback(() => {
            _parEleAire.Play();
        });
        s.AppendCallback(() => {
            _audioNota5.Play();
        });

        //-------------------
        //fuego
        s.AppendInterval(0.3f);

        s.AppendCallback(() => {
            _parEleFuego.Play();
        });
        s.AppendCallback(() => {
            _audioNota1.Play();
        });

        s.AppendInterval(0.2f);

        s.AppendCallback(() => {
            _parEleAgua.Play();
        });
        s.AppendCallback(() => {
            _audioNota2.Play();
        });

        s.AppendInterval(0.1f);

        s.AppendCallback(() => {
            _parEleTierra.Play();
        });
        s.AppendCallback(() => {
            _audioNota3.Play();
        });

        s.AppendInterval(0.05f);

        s.AppendCallback(() => {
            _parEleOscuro.Play();
        });
        s.AppendCallback(() => {
            _audioNota4.Play();
        });


        s.AppendInterval(0.001f);

        s.AppendCallback(() => {
            _parEleAire.Play();
        });
        s.AppendCallback(() => {
            _audioNota5.Play();
        });


        // With no interval before them, the supernova, the stops and the hero spawn all run at
        // about 8.651 s, right after the last note.
        s.AppendCallback(() => {
            _parSupernova.Play();
        });

        s.AppendCallback(() => {
            _audioNova.Play();
        });

        s.AppendCallback(() => {
            _parCarga.Stop();
        });

        s.AppendCallback(() => {
            _parPlataforRayos.Stop();
        });

        s.AppendCallback(() => {
            _parPlataforPuntos.Stop();
        });

        s.AppendCallback(() => {
            _parBase.Stop();
        });

        s.AppendCallback(() => {
            InstanciarHeroe();
        });


        // VolverAJuego follows six seconds after the spawn, near 14.65 s.
        s.AppendInterval(6f);
        s.AppendCallback(() => {
            VolverAJuego();
        });

        // Runs synchronously when the method is called, before the Invoke above starts the base
        // effect one second later.
        _parBase.Stop();
    }

    private void InstanciarHeroe()
    {
        // E.g. a name N loads "Prefabs/HeroesMenu/N/0/Player"; a prefab must exist there under a
        // Resources folder.
        string path = "Prefabs/HeroesMenu/" + _nombreHeroeAAparecer + "/0/Player";
        _heroeInstanciado = Instantiate(Resources.Load(path)) as GameObject;
        // The fixed name lets other code look the spawned hero up as PlayerDesbloqueado.
        _heroeInstanciado.name = "PlayerDesbloqueado";

        // Placed at the hero spot's position at 1.5 times unit scale, keeping the prefab's
        // rotation.
        _heroeInstanciado.transform.position = new Vector3(_posDeHeroe.position.x, _posDeHeroe.position.y, _posDeHeroe.position.z);
        _heroeInstanciado.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }

    private void VolverAJuego()
    {

        UIController._instanceRef.MoverCamaraADesbloqueoHeroes(false, string.Empty);

        Sequence s = DOTween.Sequence();

        s.AppendInterval(1.0f);
        s.AppendCallback(() => {
            Destroy(_heroeInstanciado);
        });


        // Fires immediately, without waiting for the one-second delay that destroys the hero.
        EventManagerCustom.UIActualizarElementoConDatosDeUsuarioMethod();
    }



}
