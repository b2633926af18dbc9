/*
 * Builds and runs the inventory popup. The static factory instantiates the panel under a parent
 * and calls Init, which sizes the dark backdrop, creates one button per owned item and plays a
 * punch-scale tween. Each button's name holds its item reference. A click goes to AccionDeBoton,
 * which moves the highlight to that button and shows the item's name, description and image
 * through ActualizarInformacion; for runes it also shows the stat icon and bonus text. Reference 0
 * means nothing is selected and clears the detail area, and Cerrar saves user data before
 * destroying the panel.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

public class PanelInventario: MonoBehaviour 
{
	GameObject _padre;

	public Text _textoTiuloSuperior;
	public Text _textoTiuloInferior;
	
	public GameObject _botonPrefab;
	public GameObject _padreDeBotones;
	public Sprite _spriteElementoResaltada;
	public Sprite _spriteElementoNoResaltada;
	/// <summary>
	/// Background images of the created buttons, in creation order; AccionDeBoton swaps the sprite
	/// on every entry so exactly the clicked one looks highlighted.
	/// </summary>
	List<Image> _listaImagenesBackResaltados = new List<Image> ();

	public GameObject _perchaInformacion;
	public Text _textoNombreitem;
	public Text _textoDescripcionitem;

	/// <summary>
	/// Reference of the item first shown in the detail area; 0 means none has been picked yet,
	/// matching the value ActualizarInformacion treats as empty.
	/// </summary>
	int _refPrimeraSeleccion=0;
	public Image _imagenSimboloEstadistica;
	public Text _textoValorEstadistica;
	public RectTransform _recBackNegro;

	public static void FactoryCrearPanel(GameObject prefab, GameObject padre) 
	{
	 	// The position given here is overwritten right after by zeroing localPosition and
	 	// anchoredPosition, centring the panel in its parent.
	 	GameObject pantallaInstance = Instantiate(prefab, new Vector3(1,1,0), Quaternion.identity,padre.GetComponent<RectTransform>());
	 	pantallaInstance.transform.localPosition = new Vector3(0,0,0);
	 	pantallaInstance.GetComponent<RectTransform>().anchoredPosition = new Vector2 (0,0);

	 	PanelInventario panel = pantallaInstance.GetComponent<PanelInventario>();
        // Init runs straight after Instantiate, so the buttons exist before Start fills the
        // localized titles on the first frame.
        panel.Init(padre);
	}
	/// <summary>
	/// A null rune hides the icon and clears the label. Otherwise the icon sprite comes from the
	/// key "icono" plus the enum name, and the label shows the matching stat, e.g. class Mana with
	/// _mana 5 gives "+ 5 PM".
	/// </summary>
	void ActualizarSimboloYValorEstadistica(Runa runa)
	{
		if(runa==null)
		{
			_imagenSimboloEstadistica.enabled = false;

			_textoValorEstadistica.text = string.Empty;
			return;
		}

		string texto = string.Empty;
		string keyImagen = "icono" + runa._clase.ToString();
		_imagenSimboloEstadistica.enabled = true;
		_imagenSimboloEstadistica.sprite = GraficosController._instanceRef.GetSprite(keyImagen);


		switch(runa._clase)
		{
		case Constantes.CLASE_RUNA.Vida:
			texto = "+ " + runa.Vida.ToString() + " PV";
			break;
		case Constantes.CLASE_RUNA.Mana:
			texto = "+ " + runa._mana.ToString() + " PM";
			break;
		case Constantes.CLASE_RUNA.DamageFisico:
			texto = "+ " + runa._damageFisico.ToString() + " AD";
			break;
		case Constantes.CLASE_RUNA.DamageMagico:
			texto = "+ " + runa._damageMagico.ToString() + " AP";
			break;
		case Constantes.CLASE_RUNA.Damagecritico:
			texto = "+ " + runa._damageCritico.ToString() + " CRI";
			break;
		case Constantes.CLASE_RUNA.ProbabilidadCritico:
			texto = "+ " + runa._probabilidadCritico.ToString() + " % CRI";
			break;
		case Constantes.CLASE_RUNA.RoboDeVida:
			texto = "+ " + runa._roboDeVida.ToString() + " LS";
			break;
		case Constantes.CLASE_RUNA.Bloqueo:
			texto = "+ " + runa._bloqueo.ToString() + " BL";
			break;
		case Constantes.CLASE_RUNA.Velocidad:
			texto = "+ " + runa._velocidad.ToString() + " SD";
			break;
		case Constantes.CLASE_RUNA.DefensaFisica:
			texto = "+ " + runa._defensaFisica.ToString() + " DP";
			break;
		case Constantes.CLASE_RUNA.DefensaMagica:
			texto = "+ " + runa._defensaMagica.ToString() + " DM";
			break;
		// Unlisted classes hide the icon; texto stays empty, so the label below is cleared.
		default:
			_imagenSimboloEstadistica.enabled = false;
			break;
		}

		_textoValorEstadistica.text = texto;

	}

	public void Init(GameObject padre)
	{
		UIController._instanceRef.AjustarSizeDePanelesSuperiores(_recBackNegro);

		_padre = padre;

		HacerBotonesItems();

		//	ANIMACION INICIO DE PANEL
		transform.DOPunchScale (Constantes.PANEL_PUNCH_ESCALA, 0.4f);
	}
	void Start()
	{
		_textoTiuloSuperior.text = CSVReader._localizacion["POP_INVENTARIO_TITULO_SUPERIOR"];
		_textoTiuloInferior.text = CSVReader._localizacion["POP_INVENTARIO_TITULO_INFERIOR"];
	}
	/// <summary>
	/// Sorts items by reference ascending and skips any with quantity 0. Each button prefab is
	/// expected to have the background at child 0, the icon at child 1 and the quantity label at
	/// child 2.
	/// </summary>
	void HacerBotonesItems()
	{
		List<Item> listaItems = DatosController._instanceRef._datosDeUsuario.Inventario.GetTodosLosItems ();
        
        List<Item> listaOrdenada = listaItems.OrderBy(o => o._referencia()).ToList();

		// An empty inventory clears the detail area. A non-empty list where every quantity is 0
		// creates no buttons and never calls ActualizarInformacion.
		if(listaOrdenada.Count>0)
		{
			foreach(Item item in listaOrdenada)
			{
                // Because the list is sorted, the first positive-quantity item is also the first
                // button, so the initial detail view matches the highlight given to index 0 below.
                if (_refPrimeraSeleccion == 0 && item._cantidad() > 0)
                {
                    _refPrimeraSeleccion = item._referencia();
                    ActualizarInformacion(_refPrimeraSeleccion);
                }

                if(item._cantidad() > 0)
				{
					GameObject boton = Instantiate(_botonPrefab, new Vector3 (1, 1, 0), Quaternion.identity, _padreDeBotones.GetComponent<RectTransform>());
					boton.transform.localPosition = new Vector3 (1, 0, 0);

					boton.transform.GetChild(2).GetComponent<Text>().text = item._cantidad().ToString();
					// AccionDeBoton parses this name back into the reference, so it must stay the
					// plain number.
					boton.name = item._referencia().ToString();

					if(item is Runa)
					{
						// For runes the plain image is hidden and RunaConstructor builds the rune
						// visuals inside child 1 instead.
						boton.transform.GetChild(1).gameObject.GetComponent<Image>().enabled = false;
						Runa runa = (Runa)item;
						
                        RunaConstructor.FactoryCrearRuna(boton.transform.GetChild(1).gameObject, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);
					}
					else
					{
						boton.transform.GetChild(1).GetComponent<Image>().enabled=true;
						boton.transform.GetChild(1).GetComponent<Image>().sprite = item._imagen();
						boton.transform.GetChild(1).transform.localScale = new Vector3(0.8f,0.8f,0.8f);
					}

					_listaImagenesBackResaltados.Add(boton.transform.GetChild(0).gameObject.GetComponent<Image>());
				}

				// Runs on every loop pass but only ever highlights entry 0; the other buttons keep
				// the prefab's sprite until the first click.
				if(_listaImagenesBackResaltados.Count > 0)
				{
					_listaImagenesBackResaltados[0].sprite = _spriteElementoResaltada;
				}
			}
		}
		else
		{
			ActualizarInformacion(0);
		}
		
		// Placed after the loop so every button has been instantiated from the template before it
		// is destroyed.
		Destroy (_botonPrefab);
	}

	public void Cerrar()
	{
		DatosController._instanceRef.SaveDatosDeUsuario ();
		SoundController._instanceRef.PlayBotonUICerrarPanel ();

		DestroyImmediate (this.gameObject);
	}

	/// <summary>
	/// Matches the clicked button's child-0 Image to the stored backgrounds by instance ID, then
	/// shows details for the reference parsed from the button's name.
	/// </summary>
	public void AccionDeBoton(GameObject boton)
	{
		SoundController._instanceRef.PlayBotonUIBasico ();

		foreach (Image back in _listaImagenesBackResaltados) 
		{
			if(back.GetInstanceID() == boton.transform.GetChild(0).gameObject.GetComponent<Image>().GetInstanceID())
			{
				back.sprite = _spriteElementoResaltada;
			}
			else
			{
				back.sprite = _spriteElementoNoResaltada;
			}
		}

		ActualizarInformacion (Constantes.StringAInt(boton.name));
	}

	void ActualizarInformacion(int referencia)
	{
		// Child 0 is the static item image; a child at index 1 is rune visuals built by an earlier
		// call, removed before a new one is built.
		if(_perchaInformacion.transform.childCount>1)
		{
			Destroy(_perchaInformacion.transform.GetChild(1).gameObject);
		}

		if(referencia!=0)
		{
			Item item = DatosController._instanceRef._datosDeUsuario.Inventario.GetItemConReferencia (referencia);

			//INFORMACION VISUAL
			if(item is Runa)
			{
				_perchaInformacion.transform.GetChild(0).gameObject.GetComponent<Image>().enabled = false;
				
				Runa runa = (Runa)item;
				RunaConstructor.FactoryCrearRuna(_perchaInformacion, runa._tipoDeRuna, runa._clase, runa._nivelDeRuna);
				ActualizarSimboloYValorEstadistica(runa);
			}
			else
			{
				_perchaInformacion.transform.GetChild(0).GetComponent<Image>().enabled = true;
				_perchaInformacion.transform.GetChild(0).GetComponent<Image>().sprite = item._imagen();
				_perchaInformacion.transform.GetChild(0).transform.localScale = new Vector3(0.8f,0.8f,0.8f);
				ActualizarSimboloYValorEstadistica(null);
			}

			//INFORMACION
			_textoNombreitem.text = item._nombre();
			_textoDescripcionitem.text = item._descripcion();
		}
		else
		{
			_textoNombreitem.text = string.Empty;
			_textoDescripcionitem.text = string.Empty;
			_perchaInformacion.transform.GetChild(0).GetComponent<Image>().enabled = false;
			_perchaInformacion.transform.GetChild(0).GetComponent<Image>().sprite = null;
			ActualizarSimboloYValorEstadistica(null);
		}
	}
}
