/*
 * Runs the missions popup. Awake registers the static instance, sets the localized texts, starts a
 * new special mission if its time has come, checks progress of each ongoing mission and fills the
 * four common slots and the special slot. Because Awake runs inside Instantiate, all of this
 * happens before the factory calls Init for backdrop sizing and the punch tween. Cerrar saves user
 * data and destroys the panel.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PanelMisiones : MonoBehaviour 
{
	public MisionSlot[] _slotsComunes;
	public MisionSlot _slotMisionEspecial;
	public Text _textoTitulo;
	public Text _textoBocadillo;
	
	public static PanelMisiones _instanceRef;
	private DatosController _datosController;
	public RectTransform _recBackNegro;
	public static void FactoryCrearPanel(GameObject prefab, GameObject padre) 
	{
		GameObject pantallaInstance = Instantiate(prefab, new Vector3(0,0,0), Quaternion.identity,padre.GetComponent<RectTransform>());
		pantallaInstance.transform.localPosition = new Vector3(0,0,0);
		pantallaInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2 (0,0);

		PanelMisiones panel = pantallaInstance.GetComponent<PanelMisiones>();
		panel.Init();
	}
	void Awake()
	{
		_instanceRef = this;

		_datosController = DatosController._instanceRef;

		_textoTitulo.text = CSVReader._localizacion["POP_MISION_TITULO"];
		_textoBocadillo.text = CSVReader._localizacion["POP_MISION_FOOT"];

		// Started before the checks below so they and the special slot see the new mission.
		if(_datosController._datosDeUsuario.EsHoraDeCofreMisionEspecial())
		{
			NuevaMisionEspecial();
		}

		ActualizarEstadoDeMisiones ();

		RellenarSlot();
		
		ActualizarMisionEspecial();
		RellenarSlotMisionEspecial();
	}

	void Init()
	{
		UIController._instanceRef.AjustarSizeDePanelesSuperiores(_recBackNegro);

		transform.DOPunchScale (Constantes.PANEL_PUNCH_ESCALA, 0.4f);
	}
	public void Cerrar()
	{
		_datosController.SaveDatosDeUsuario ();
		SoundController._instanceRef.PlayBotonUICerrarPanel ();

		Destroy (this.gameObject);
	}

	void RellenarSlot()
	{
		// Exactly four slots are filled: with 2 missions, slots 2 and 3 get null, and missions
		// past the fourth are not shown.
		int tamMisiones = _datosController._datosDeUsuario._misionesEnCurso.Count;

		for(int i=0; i<4; i++)
		{
			Mision mision = null;

			if(i<tamMisiones)
			{
				mision = _datosController._datosDeUsuario._misionesEnCurso[i];
			}

			_slotsComunes[i].SetMision(mision);
		}
	}

	void ActualizarEstadoDeMisiones()
	{
		if(_datosController==null)
		{
			_datosController = DatosController._instanceRef;
		}

		foreach (Mision mision in _datosController._datosDeUsuario._misionesEnCurso) 
		{
			_datosController._misionManager.ComprobarMision(mision);
		}
	}
	
	public void RellenarSlotMisionEspecial()
	{
		// With no special mission the special slot is left as it was.
		if(_datosController._datosDeUsuario._misionEnCursoEspecial!=null)
		{
			_slotMisionEspecial.SetMision(_datosController._datosDeUsuario._misionEnCursoEspecial);
		}
	}

	public void ActualizarMisionEspecial()
	{
		Mision mision = _datosController._datosDeUsuario._misionEnCursoEspecial;

		_datosController._misionManager.ComprobarMisionEspecial(mision);
	}

	public void NuevaMisionEspecial()
	{
		DatosController._instanceRef.IniciarMisionEspecial ();
	}

	void OnDestroy()
	{
		_instanceRef = null;
	}
}
