/*
 * Inspector-wired references to the shared combat UI: potion buttons with their counter texts and
 * GameObjects, and frames and images for spell slots 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
public class InterfaceControl : MonoBehaviour {

	[Header ("Comunes")]
	public Button _botonPocionVida;
	public Button _botonPocionMana;
	public Text _tectPocionVida;
	public Text _tectPocionMana;
	public Image _marcoSlot0;
	public Image _marcoSlot1;
	public Image[] _imagenesSlot0;
	public Image[] _imagenesSlot1;
	public GameObject _botonPocionVidaGO;
	public GameObject _botonPocionManaGO;
	public GameObject _botonMagia0GO;
	public GameObject _botonMagia1GO;
}
