/*
 * Writes three strings into a shop cell's title, subtitle and footer labels, and holds a public
 * list of purchase button components.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TiendaCelda : MonoBehaviour
{
	public Text _textTitulo;
	public Text _textSubtitulo;
	public Text _textTituloPie;
	
	public List<TiendaBotonCompra> _botonesCompras;
	
	public void SetTextos(string titulo, string subtitulo,
	                      string tituloPie)
	{
		_textTitulo.text = titulo;
		_textSubtitulo.text = subtitulo;
		_textTituloPie.text = tituloPie;
	}
}
