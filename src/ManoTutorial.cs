/*
 * Moves this trigger through a fixed series of positions along z to guide the player through a
 * tutorial. Start caches the transform and places it at (0,0,5). Each time a collider tagged
 * Player enters, the trigger spawns the particle prefab one unit above itself, plays the audio and
 * records a tutorial step by name. It then moves on to z 9, 15, 19 and 25. On the fifth contact it
 * records the last step, disables its BoxCollider so no more triggers arrive, and destroys _mano.
 */
using UnityEngine;

public class ManoTutorial : ExtendedCustomMonoBehavior 
{
	/// <summary>
	/// Counts handled contacts from 0 to 4 and picks the step; it is not advanced on the fifth
	/// contact, which disables the collider instead.
	/// </summary>
	int _indice;
	
	public GameObject _mano;
	public GameObject _particulas;
	public AudioSource _audio;
	GameController _gameController;
	
	void Start () 
	{
		_gameController = GameController._instanceRef;
		
		_myTransform = transform;
		
		_myTransform.position = new UnityEngine.Vector3 (0, 0, 5);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player") 
		{
			Vector3 posParticulas = new Vector3 (_myTransform.position.x, _myTransform.position.y + 1, _myTransform.position.z);
			CrearPrefab (_particulas, posParticulas);
					
			_audio.Play ();
			if (_indice == 0)
			{
				DatosController._instanceRef._datosDeUsuario.PasoFTUE ("Pulsa_en_dedo_1");
				UnityEngine.Vector3 posicion = new UnityEngine.Vector3(0, 0, 9);
				_myTransform.position = posicion;
				_indice++;
			}
			else if (_indice == 1)
			{
				DatosController._instanceRef._datosDeUsuario.PasoFTUE ("Pulsa_en_dedo_2");
				UnityEngine.Vector3 posicion = new UnityEngine.Vector3(0, 0, 15);
				_myTransform.position = posicion;
				_indice++;
			}
			else if (_indice == 2)
			{
				DatosController._instanceRef._datosDeUsuario.PasoFTUE ("Pulsa_en_dedo_3");
				UnityEngine.Vector3 posicion = new UnityEngine.Vector3(0, 0, 19);
				_myTransform.position = posicion;
				_indice++;
			}
			else if (_indice == 3)
			{
				DatosController._instanceRef._datosDeUsuario.PasoFTUE ("Pulsa_en_dedo_4");
				UnityEngine.Vector3 posicion = new UnityEngine.Vector3(0, 0, 25);
				_myTransform.position = posicion;
				_indice++;
			}
			else if (_indice == 4)
			{
				DatosController._instanceRef._datosDeUsuario.PasoFTUE ("Pulsa_en_dedo_5");
				gameObject.GetComponent<BoxCollider>().enabled = false;
				Finalizar ();
			}
		}
	}
	
	void Finalizar()
	{
		Destroy (_mano);
	}
	
	public void CrearPrefab(GameObject prefab, Vector3 posicion)
	{
		// Prefabs are spawned turned -90 degrees about x.
		Instantiate (prefab, posicion, Quaternion.Euler (-90, 0,0));
	}
}
