/*
 * Loops a tutorial hand animation on a UI image with DOTween. Start calls Ejecutar with the public
 * _tipoDeMovimiento, which defaults to 1. Ejecutar kills every tween tagged with the shared id and
 * has Secuencias rebuild the sequence, then restarts or pauses it. Secuencias resets the hand and
 * particle to local zero and builds a looping sequence for type 1, 2 or 3. Each cycle moves the
 * hand by a fixed offset and back, swaps between the two sprites and plays the touch particle.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ManoTutorialUIV2 : MonoBehaviour 
{
	public ParticleSystem _particulaToque;
	public GameObject _mano;
	public Image _imagenMano;
	public Sprite _spriteMano1;
	public Sprite _spriteMano2; 

	public int _tipoDeMovimiento = 1;

	Sequence _secuencia;

	int _tipoControl;

	/// <summary>
	/// Reads the control type in Awake, so DatosController and its user data must already exist
	/// when this component wakes.
	/// </summary>
	void Awake()
	{
		_tipoControl = DatosController._instanceRef._datosDeUsuario._tipoDeControl;
	}

	void Start () 
	{
		Ejecutar (true, _tipoDeMovimiento);
	}

	public void Ejecutar(bool ejecutar, int tipo = 1)
	{
		// Killing by id stops the previous looping sequence, so rebuilding never leaves two
		// running; any other tween using this id is killed too.
		DOTween.Kill ("ManoUIV2");

		Secuencias (tipo);

		if (ejecutar)
		{
			// Restart(true, -1) replays from the beginning including any delay and leaves the
			// delay value unchanged.
			_secuencia.Restart (true, -1);
		}
		else
		{
			_secuencia.Pause ();
		}
	}

	void Secuencias(int tipo)
	{
		_secuencia = null;
		
		_secuencia = DOTween.Sequence ().SetId ("ManoUIV2");

		// A type other than 1, 2 or 3 leaves the new sequence empty.
		if (tipo == 1)
		{
			_mano.transform.localPosition = Vector3.zero;
			_particulaToque.transform.localPosition = Vector3.zero;
			
			
			// Type 1 cycle: a 0.5 s relative move to (100,-100), 0.4 s back to zero, then the
			// particle and the second sprite held for 0.2 s, about 1.1 s per loop; callbacks take
			// no time.
			Vector3 endP = new Vector3(100, -100, 0);
			_secuencia.Append (_mano.transform.DOBlendableLocalMoveBy (endP, 0.5f));
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano1;
			});
			_secuencia.Append (_mano.transform.DOLocalMove (Vector3.zero, 0.4f));
			
			_secuencia.AppendCallback (() => 
			                           {
				_particulaToque.Play ();
			});
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano2;
			});
			_secuencia.AppendInterval (0.2f);
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano1;
			});
			
		
			_secuencia.SetLoops (-1);
			
			// Built paused so nothing plays until Ejecutar chooses to restart it.
			_secuencia.Pause ();
		}

		else if (tipo == 2)
		{
			_mano.transform.localPosition = Vector3.zero;
			_particulaToque.transform.localPosition = Vector3.zero;
			_particulaToque.startLifetime = 0.5f;
			
			Vector3 endP = new Vector3(100, 100, 0);
			Vector3 startP = new Vector3(0, 0, 0);
			
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano2;
			});

			_secuencia.Append (_mano.transform.DOBlendableLocalMoveBy (endP, 0.5f));
			// Join runs the particle move alongside the hand's. Both start at zero, so the
			// particle's absolute move to endP and the hand's relative move both end at (100,100),
			// and the 0.4 s return brings both back to zero.
			_secuencia.Join (_particulaToque.gameObject.transform.DOLocalMove (endP, 0.5f));
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano1;
			});
			_secuencia.Append (_mano.transform.DOBlendableLocalMoveBy (-endP, 0.4f));
			_secuencia.Join (_particulaToque.gameObject.transform.DOBlendableLocalMoveBy (-endP, 0.4f));
			
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano2;
			});
			_secuencia.AppendCallback (() => 
			                           {
				_particulaToque.Play ();
			});
			
			// Type 2 loops in about 1.1 s: 0.5 s out, 0.4 s back and a 0.2 s pause.
			_secuencia.AppendInterval (0.2f);
			
			_secuencia.SetLoops (-1);
		}

		else if (tipo == 3)
		{
			_mano.transform.localPosition = Vector3.zero;
			_particulaToque.transform.localPosition = Vector3.zero;
			_particulaToque.startLifetime = 0.1f;
			
			// Type 3 matches type 1 except that the second sprite is held for 1 s and the particle
			// lifetime is 0.1, giving about 1.9 s per loop.
			Vector3 endP = new Vector3(100, -100, 0);
			_secuencia.Append (_mano.transform.DOBlendableLocalMoveBy (endP, 0.5f));
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano1;
			});
			_secuencia.Append (_mano.transform.DOLocalMove (Vector3.zero, 0.4f));
			
			_secuencia.AppendCallback (() => 
			                           {
				_particulaToque.Play ();
			});
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano2;
			});
			_secuencia.AppendInterval (1f);
			_secuencia.AppendCallback (() => 
			                           {
				_imagenMano.sprite = _spriteMano1;
			});
			
	
			// -1 repeats forever, so the sequence runs until it is paused or killed.
			_secuencia.SetLoops (-1);
			
			_secuencia.Pause ();
		}
	}
}
