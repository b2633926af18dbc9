/*
 * Loads the background and logo textures from Resources, then records the screen size at
 * construction time as a full-screen rectangle and a rectangle that centres the logo at its native
 * pixel size.
 */
using UnityEngine;

public class ImagenEntreEscenas {

	public Texture2D _fondoEntreEscenas;
	public Texture2D _fondoLogoEntreEscenas;

	public Vector2 _dimensionesPantalla;
	public Vector2 _centroPantalla;
	public Rect _rectanguloPantalla;
	public Rect _rectanguloLogo;

	public ImagenEntreEscenas ()
	{
		_fondoEntreEscenas = Resources.Load ("Images/fondo") as Texture2D;
		_fondoLogoEntreEscenas = Resources.Load ("Images/logo") as Texture2D;
		_dimensionesPantalla.x = Screen.width;
		_dimensionesPantalla.y = Screen.height;
		_centroPantalla.x = Screen.width * 0.5f;
		_centroPantalla.y = Screen.height * 0.5f;
		_rectanguloPantalla = new Rect (0, 0, _dimensionesPantalla.x, _dimensionesPantalla.y);
		// Half the spare width and height offsets the logo, e.g. a 400×200 logo on 1920×1080
		// starts at (760, 440).
		var pos_x = (Screen.width - _fondoLogoEntreEscenas.width) / 2f;
		var pos_y = (Screen.height - _fondoLogoEntreEscenas.height) / 2f;
		_rectanguloLogo = new Rect (pos_x, pos_y, _fondoLogoEntreEscenas.width, _fondoLogoEntreEscenas.height);
	}
}
