/*
 * Slides the tutorial skeleton and speech bubble on and off screen with DOTween. Start adds an
 * AudioSource, finds the canvas and moves both pieces off screen. Mostrar picks one skeleton and
 * slides them in or out, and EjecutarTutorial sets the bubble text first.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class TutorialUI : MonoBehaviour
{
	public GameObject _esqueleto_1;
	public GameObject _esqueleto_2;
	public GameObject _anclageEsqueletos;
	public GameObject _bocadillo;
	public Text _textoDeBocadillo;
	public Image _backNegro;
	public Button _botonBocadillo;

	public AudioClip _AudioClipEsqueleto;
	AudioSource _audioSourceEsqueleto;

	RectTransform _canvas;


	private void Start()
	{
		_audioSourceEsqueleto = gameObject.AddComponent(typeof(AudioSource)) as AudioSource;
		_audioSourceEsqueleto.playOnAwake = false;
		_audioSourceEsqueleto.clip = _AudioClipEsqueleto;
        _audioSourceEsqueleto.outputAudioMixerGroup = SoundController.GrupoEFX;
		_audioSourceEsqueleto.reverbZoneMix = 0.0f;

        _canvas = GameObject.Find("Canvas").GetComponent<Canvas>().gameObject.GetComponent<RectTransform>();

        _backNegro.enabled = false;

		// Off-screen positions are x = -2 × canvas width and y = -canvas height, for example -3840
		// and -1080 on a 1920×1080 canvas.
		_anclageEsqueletos.transform.DOLocalMoveX(-(_canvas.rect.width * 2.0f), 0.4f);

		_bocadillo.transform.DOLocalMoveY(-_canvas.rect.height, 0.4f);

		_backNegro.enabled = false;


		// The punch-scale loop repeats endlessly and carries the id "bocadilloAnim".
		_botonBocadillo.transform.DOPunchScale(new Vector3(0.05f, 0.05f, 0.15f), 2.2f, 1).SetLoops(-1).SetId("bocadilloAnim");
	}

	public void Mostrar(bool mostrado, int numEsqueleto = 1)
    {
        // Any value other than 1 shows skeleton 2.
        if (numEsqueleto == 1)
        {
            _esqueleto_1.SetActive(true);
            _esqueleto_2.SetActive(false);
        }
        else
        {
            _esqueleto_1.SetActive(false);
            _esqueleto_2.SetActive(true);
        }

        if (mostrado)
		{
			_backNegro.enabled = true;
			// On-screen positions are -0.5 × width and -0.45 × height, for example -960 and -486
			// on a 1920×1080 canvas.
			_anclageEsqueletos.transform.DOLocalMoveX(-(_canvas.rect.width * 0.5f), 0.4f);

			_bocadillo.transform.DOLocalMoveY(-(_canvas.rect.height * 0.45f), 0.4f);
		}
		else
		{
			_anclageEsqueletos.transform.DOLocalMoveX(-(_canvas.rect.width * 2.0f), 0.4f);

            _bocadillo.transform.DOLocalMoveY(-_canvas.rect.height, 0.4f);

			_backNegro.enabled = false;
		}

		// The sound plays on both show and hide; this needs Start to have created the AudioSource
		// and found _canvas.
		_audioSourceEsqueleto.Play();
	}

	public void EjecutarTutorial(string texto, int numEsqueleto = 1)
	{
		_textoDeBocadillo.text = texto;
		Mostrar(true, numEsqueleto);
	}

	public void Destruir()
	{
        Debug.Log("Destruir");
		// The 0.7 s delay is longer than the 0.4 s slides.
		Destroy(gameObject, 0.7f);
	}

}
