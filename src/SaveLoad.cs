using System.IO;
using UnityEngine;

// Lectura de ficheros de texto de Resources y guardado/carga de la partida en persistentDataPath.
public static class SaveLoad
{
    // Carga Resources/<carpeta><nombre> como texto, p.ej. ("DatosDeNivel/", "3"). Null si no existe.
    public static string LoadResourceTextfile(string carpeta, string nombre)
    {
        TextAsset texto = Resources.Load<TextAsset>(carpeta + nombre);
        if (texto == null)
        {
            Debug.Log("SaveLoad: no existe el recurso " + carpeta + nombre);
            return null;
        }
        return texto.text;
    }

    public static byte[] StringToByte(string texto)
    {
        return System.Text.Encoding.UTF8.GetBytes(texto);
    }

    private static string ByteToString(byte[] bytes)
    {
        return System.Text.Encoding.UTF8.GetString(bytes);
    }

    private static string RutaFichero(string fichero)
    {
        return Path.Combine(Application.persistentDataPath, fichero);
    }

    // Escribe el fichero entero en la carpeta de datos persistentes.
    public static void Save(string fichero, byte[] datos)
    {
        File.WriteAllBytes(RutaFichero(fichero), datos);
    }

    private static bool Existe(string fichero)
    {
        return File.Exists(RutaFichero(fichero));
    }

    // Devuelve el texto guardado en el fichero, o null si todavia no hay partida guardada.
    public static string Load(string fichero)
    {
        if (!Existe(fichero))
        {
            return null;
        }
        return ByteToString(File.ReadAllBytes(RutaFichero(fichero)));
    }
}
