/*
 * Holds the rune that a button stands for and shows its sprite; GetRuna returns null until SetRuna
 * has been called.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class BotonAddRuna : MonoBehaviour
{
    Runa _runa;

    public Button _boton;
    public Image _imagenBoton;
    public Text _textCantidad;

    public void SetRuna(Runa runa)
    {
        _runa = runa;

        _imagenBoton.sprite = runa._imagen;
    }

	public Runa GetRuna()
    {
        return _runa;
    }
}
