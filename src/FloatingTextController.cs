/*
 * Spawns short-lived combat labels by cloning prefabs that are held in static fields and parenting
 * each clone to the scene's canvas. Initialize must run before any Create method, because it finds
 * the canvas and loads every prefab, and the Create methods use those fields without checking
 * them. Each Create method clones its prefab, turns the amount into a whole number, sets the label
 * text and passes the clone to a placement helper. Each helper puts the clone two units above the
 * given Transform.
 */
using UnityEngine;

public class FloatingTextController : MonoBehaviour{

	/// <summary>
	/// These are prefab references, not live objects: every Create call clones one of them, and all
	/// of them stay null until Initialize loads them.
	/// </summary>
	private static FloatingText _popTextDamage;
	private static FloatingText _popTextVida;
	private static FloatingText _popTextMana;
	private static FloatingText _popTextCoins;
	private static FloatingText _popTextBloqueo;
	private static FloatingText _popTextCritico;
	private static FloatingText _popTextDamageAumentoElemento;
	private static FloatingPopUp _popUpConTodo;
	private static FloatingTextGenerico _popUpGenerico;
	/// <summary>
	/// This is the parent of every clone. Initialize finds it by name.
	/// </summary>
	private static GameObject _canvas;
	private static RectTransform _rectCanvas;

	/*********************************
		Tipear popups desde aca
	**********************************/
	public static void CreateFloatingTextGenerico (string texto , Transform location)
	{
		// It takes any string, so callers format the text themselves. Its helper places the label
		// by world position rather than by viewport anchors.
		FloatingTextGenerico instance = Instantiate(_popUpGenerico);

		PosicionarConTodoGenerico(instance, location);
		instance.SetText(texto);

	}

	public static void CreateFloatingPopUpConTodo (float num, Transform location, bool aumentoPorElemento, bool critico)
	{
		// The cast truncates toward zero, so 12.9 shows as 12 and -3.7 as -3; a fractional amount
		// never rounds up.
		int numInt = (int) num;

		FloatingPopUp instance = Instantiate(_popUpConTodo);

		instance.SetText(numInt.ToString ());
		// Init gets both flags, so this one prefab serves plain, element-boosted and critical hits
		// alike, unlike the separate prefabs the other Create methods use.
		instance.Init(aumentoPorElemento, critico);
		PosicionarConTodo(instance, location);

	}


	public static void CreateFloatingTextDamage (float num, Transform location)
	{
		int numInt = (int) num;

		FloatingText instance = Instantiate(_popTextDamage);

		Posicionar(instance, location);
		instance.SetText(numInt.ToString ());

	}

	public static void CreateFloatingTextDamageAumentoElemento (float num, Transform location)
	{
		int numInt = (int) num;

		FloatingText instance = Instantiate(_popTextDamageAumentoElemento);

		Posicionar(instance, location);
		Debug.Log ("numero: " + numInt);
		instance.SetText(numInt.ToString ());

	}

	public static void CreateFloatingTextVida (float num, Transform location)
	{
		int numInt = (int)num;

		FloatingText instance = Instantiate(_popTextVida);

		Posicionar(instance, location);
		// Healing gets a leading plus sign, so 25.6 becomes "+25".
		instance.SetText("+" + numInt.ToString());

	}

	public static  void CreateFloatingTextMana(float num, Transform location)
	{
		int numInt = (int)num;

		FloatingText instance = Instantiate(_popTextMana);

		Posicionar(instance, location);
		instance.SetText("+" + numInt.ToString());
	}

	public static  void CreateFloatingTextCoins(float num, Transform location)
	{
		int numInt = (int)num;

		FloatingText instance = Instantiate(_popTextCoins);

		Posicionar(instance, location);
		instance.SetText(numInt.ToString());
	}

	/// <summary>
	/// Block and critical labels get no text here, so only the prefab's own content shows, and they
	/// use the helper that shifts them to the left.
	/// </summary>
	public static void CreateFloatingTextBloqueo (Transform location)
	{
		FloatingText instance = Instantiate(_popTextBloqueo);

		PosicionarImagenes(instance, location);
	}

	public static void CreateFloatingTextCritico (Transform location)
	{
		FloatingText instance = Instantiate(_popTextCritico);
		PosicionarImagenes(instance, location);
	}

	/*********************************
		Instancia los popups 
		y los posiciona en el mundo
	**********************************/
	public static void Initialize() {
		
		// The lookup is by name, so the scene must contain an object called Canvas that carries a
		// RectTransform.
		_canvas = GameObject.Find("Canvas");

		if(!_canvas)
		{
			_canvas = GameObject.Find("Canvas");
		}

		_rectCanvas = _canvas.GetComponent<RectTransform>();

		// Each load is skipped when its field is already set, so calling Initialize again only
		// reloads prefabs that are still null.
		if(!_popTextDamage)
		{
			_popTextDamage = Resources.Load<FloatingText>("Prefabs/PopupTextParentDamage");
		}

		if(!_popTextVida)
		{
			_popTextVida = Resources.Load<FloatingText>("Prefabs/PopupTextParentVida");
		}


		if(!_popTextMana)
		{
			_popTextMana = Resources.Load<FloatingText>("Prefabs/PopupTextParentMana");
		}

		if(!_popTextCoins)
		{
			_popTextCoins = Resources.Load<FloatingText>("Prefabs/PopupTextParentCoins");
		}
				
		if(!_popTextBloqueo)
		{
			_popTextBloqueo =  Resources.Load<FloatingText>("Prefabs/PopupTextParentBloqueo");
		}
		if(!_popTextCritico)
		{
			_popTextCritico = Resources.Load<FloatingText>("Prefabs/PopupTextParentCritico");
		}

		if(!_popTextDamageAumentoElemento)
		{
			_popTextDamageAumentoElemento = Resources.Load<FloatingText>("Prefabs/PopupTextParentDamageAumentoElemento");
		}

		if(!_popUpConTodo)
		{
			_popUpConTodo = Resources.Load<FloatingPopUp>("Prefabs/PopupConTodo");
		}

		if(!_popUpGenerico)
		{
			_popUpGenerico = Resources.Load<FloatingTextGenerico>("Prefabs/PopupTextoGenerico");
		}
	}

	private static void Posicionar(FloatingText instance, Transform location)
	{

		// The label goes two world units above the target's pivot, so it appears over the
		// character rather than on it.
		Vector3 newPos = new Vector3 (location.position.x, location.position.y + 2f, location.position.z);

		// Passing false keeps the prefab's local values instead of keeping its world placement.
		instance.transform.SetParent (_canvas.transform, false);
		// Viewport coordinates run from 0 to 1 across the camera view, the same scale that anchors
		// use inside the canvas rect. A point at screen center gives (0.5, 0.5), so both anchors
		// are pinned to the middle of the canvas and the label moves with them. Depth is dropped
		// by the Vector2 conversion.
		Vector2 ViewportPosition = Camera.main.WorldToViewportPoint (newPos);
		RectTransform thisRect = instance.GetComponent<RectTransform>();
		thisRect.localPosition = Vector3.zero;
		thisRect.anchorMin = ViewportPosition;
		thisRect.anchorMax = ViewportPosition;

	}


	private static void PosicionarImagenes(FloatingText instance, Transform location)
	{

		Vector3 newPos = new Vector3 (location.position.x, location.position.y + 2f, location.position.z);

		instance.transform.SetParent (_canvas.transform, false);
		Vector2 ViewportPosition = Camera.main.WorldToViewportPoint (newPos);
		RectTransform thisRect = instance.GetComponent<RectTransform>();

		Vector3 sumarPosiciones = Vector3.zero;

		// This moves the image 50 units to the left of the anchor point, so block and critical
		// icons sit apart from where number labels appear.
		sumarPosiciones.x -= 50;

		thisRect.localPosition = sumarPosiciones;
		thisRect.anchorMin = ViewportPosition;
		thisRect.anchorMax = ViewportPosition;

	}

	private static  void PosicionarConTodo(FloatingPopUp instance, Transform location)
	{

		Vector3 newPos = new Vector3 (location.position.x, location.position.y + 2f, location.position.z);

		instance.transform.SetParent (_canvas.transform, false);
		Vector2 ViewportPosition = Camera.main.WorldToViewportPoint (newPos);
		RectTransform thisRect = instance.GetComponent<RectTransform>();
		thisRect.localPosition = Vector3.zero;
		thisRect.anchorMin = ViewportPosition;
		thisRect.anchorMax = ViewportPosition;

	}

	private static  void PosicionarConTodoGenerico(FloatingTextGenerico instance, Transform location)
	{
		Vector3 newPos = new Vector3 (location.position.x, location.position.y + 2f, location.position.z);

		instance.transform.SetParent (_canvas.transform, false);
		// Unlike the other helpers, this sets the world position directly and leaves the prefab's
		// anchors as they are, so the result depends on how the canvas maps world space.
		instance.transform.position = newPos;
	}
}
