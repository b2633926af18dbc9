/*
 * Exposes one public Image field, _back, assigned in the Unity inspector.
 */
using UnityEngine;
using UnityEngine.UI;
public class PanelHeroes : MonoBehaviour {

    public Image _back;
}
