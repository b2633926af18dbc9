/*
 * Loads a localization table from a Resources text asset into a static dictionary the first time
 * any instance wakes. The asset under Localizacion/ is picked by system language. Lines are split
 * on newlines, and each line with a semicolon becomes a key and text pair. Other code reads the
 * static _localizacion, which is not rebuilt later.
 */
using UnityEngine;
using System.Collections.Generic;

public class CSVReader : MonoBehaviour
{
	//Guarda la localizacion deseada
	public static Dictionary<string,string> _localizacion; 

	private void Awake()
	{
		//Esto está debilmente hardcoded. Si queremos cambiar el lenguaje de forma dinámica tendremos que volver a ejecutar esto en cada cambio.
		if (_localizacion == null)
		{
			//Extraer idioma de la app (este caso el del sistema)
			SystemLanguage idiomaDeJuego = Application.systemLanguage;
			// Only Spanish keeps its own table; every other system language loads the English one.
			switch (idiomaDeJuego)
			{
			case SystemLanguage.Spanish:
				idiomaDeJuego = SystemLanguage.Spanish; 
				break;
			case SystemLanguage.English:
				idiomaDeJuego = SystemLanguage.English; 
				break;
			default:
				idiomaDeJuego = SystemLanguage.English; 
				break;
			}

			//Leer los archivos csv y depositarlos en un string  
			string localizaciones = RecuperarCSV ( "Localizacion/" , idiomaDeJuego ); 
			//Separar cada fila por salto de linea y guardar en array de strings 
			string[] lineas = SepararFilas ( localizaciones ); 
			//guardar los strings en el diccionario 
			_localizacion = CrearDiccionario (lineas);

		}
	}

	/// <summary>
	///Método RecuperarCSV. Recupera el string que formaba el documento original de cvs 
	///</summary>
	///<param name="ruta">ruta del archivo csv </param>
	///<param name="idioma">idioma seleccionado del enum systemLanguage </param>
	///<Returns> Returns string  </Returns>
	///
	private string RecuperarCSV (string ruta , SystemLanguage idioma)
	{
		//extraer  esos estilo Localizacion/Español
		string rutaResources = ruta + idioma.ToString(); 
		// The path is the folder plus the enum name, for example Localizacion/Spanish; a missing
		// asset makes Load return null, and the next line then throws.
		TextAsset textAssetOrigen = Resources.Load <TextAsset>( rutaResources );
		return textAssetOrigen.text;     //el archivo csv  pasado a string
	}

	///<summary>
	///
	/// Método SepararFilas. Recibo un textoCvs le aplico un split con su exp regular correspondiente para os ascii del salto de linea y lo retorno. 
	///</summary>
	///<param name="texto">string, cadea de texto entera perteneciente al archivo cvs </param>
	///<Returns> Returns string[] Array de strings </Returns>
	///
	private string[] SepararFilas (string texto)
	{
		// Splits only on the newline character, so files with carriage-return line ends keep a
		// trailing carriage return on each line's last field.
		return texto.Split (new char[]{"\n"[0]});
	}

	///<summary>
	///
	/// Método CrearDiccionario. Recibe un string [] y crea un diccionario el cual indica un pareja del tipo clave(que se usa para acceder al dato) = > dato (que es el texto en si)
	///</summary>
	///<param name="lineas">string [] Array de strings, cada uno de esos strings es como una fila del excel</param>
	///<Returns> Returns Dictionary<string,string>  Devuelve el diccionario construido  </Returns>
	///
	private Dictionary<string,string> CrearDiccionario (string[] lineas)
	{
		// Lines without a semicolon are skipped. For clave;texto the key is clave and the value
		// texto, any third field is dropped, and a repeated key makes Add throw.
		Dictionary<string,string> diccionario = new Dictionary<string,string>();
		//Recorrer todo el array de strings 
		foreach (string linea in lineas)
		{
			//para cada fila comprobar si ha leido los signos ; ( si eso es que es la clave (izq) => dato (derecha)) y no esun encabezado 
			if (linea.Contains (";"))
			{
				//por cada fila separar entre clave y dato separando por ; guardar el primer valor clave y el segundo el dato.
				string[] filaPar = linea.Split (new char[]{";"[0]});
				//guadar en el diccionario 
				diccionario.Add (filaPar [0] , filaPar [1]);
			}
		}
		//Retornar diccionario construido 
		return diccionario;
	}
}
