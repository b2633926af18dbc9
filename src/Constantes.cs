using UnityEngine;

// Constantes, enums y formulas compartidas por todo el juego.
public static class Constantes
{
    //Enums------------------------------------------------------------------------------------

    // Orden fijado por el comentario de GlobalBattleManager: "Neutro = 0,Fuego, Agua, Aire, Tierra".
    // Los ficheros de datos (heroes, niveles) guardan estos valores como int.
    public enum TIPO_ELEMENTO
    {
        Neutro = 0,
        Fuego = 1,
        Agua = 2,
        Aire = 3,
        Tierra = 4,
        Oscuro = 5
    }

    // El nombre de cada valor es tambien el del icono ("icono" + clase).
    public enum CLASE_RUNA
    {
        Fragmento = 0,
        Vida,
        Mana,
        DamageFisico,
        DamageMagico,
        Damagecritico,
        ProbabilidadCritico,
        RoboDeVida,
        Bloqueo,
        Velocidad,
        DefensaMagica,
        DefensaFisica
    }

    // El nombre de cada valor es el nombre del heroe (y de su fichero DatosDeHeroes/<nombre>_datosBasicos).
    public enum TIPO_HEROE
    {
        Helset = 0,
        Eteria,
        Geris,
        Mondo,
        Venon,
        Teko
    }

    public enum TIPO_POCION
    {
        Vida = 0,
        Mana,
        Experiencia_1,
        Experiencia_2,
        Experiencia_3
    }

    // Vacio es el valor por defecto de un slot nuevo.
    public enum ESTADO_BOTON_SLOT_RUNA_CRAFTING
    {
        Vacio = 0,
        Activo,
        Reclamar
    }

    //Colores----------------------------------------------------------------------------------
    public static readonly Color COLOR_ACTIVADO = new Color(1f, 1f, 1f, 1f);
    public static readonly Color COLOR_FUEGO = new Color(0.93f, 0.33f, 0.16f, 1f);
    public static readonly Color COLOR_TIERRA = new Color(0.55f, 0.74f, 0.25f, 1f);
    public static readonly Color COLOR_AIRE = new Color(0.85f, 0.93f, 0.96f, 1f);
    public static readonly Color COLOR_AGUA = new Color(0.2f, 0.55f, 0.95f, 1f);
    public static readonly Color COLOR_OSCURO = new Color(0.6f, 0.3f, 0.85f, 1f);
    private static readonly Color COLOR_NEUTRO = new Color(0.8f, 0.8f, 0.8f, 1f);
    public static readonly Color COLOR_FILA_LISTA_OSCURO = new Color(0.16f, 0.12f, 0.12f, 0.9f);
    public static readonly Color COLOR_FILA_LISTA_CLARO = new Color(0.26f, 0.2f, 0.2f, 0.9f);

    //Animacion de apertura de paneles (DOPunchScale)
    public static readonly Vector3 PANEL_PUNCH_ESCALA = new Vector3(0.1f, 0.1f, 0.1f);

    //Formulas---------------------------------------------------------------------------------

    // Convierte un texto (nombre de boton, nombre de escena...) en entero; 0 si no es un numero.
    public static int StringAInt(string texto)
    {
        int valor = 0;
        if (texto != null)
        {
            int.TryParse(texto.Trim(), out valor);
        }
        return valor;
    }

    // Experiencia necesaria para pasar del nivel dado al siguiente (los heroes empiezan en 0).
    public static int GetExperienciaPorNivelDeHeroe(int nivel)
    {
        if (nivel < 0)
        {
            nivel = 0;
        }
        return 100 + 50 * nivel;
    }

    // Precio en monedas de subir una habilidad desde el nivel dado.
    public static int GetPrecioDeSkills(int nivelSkill)
    {
        if (nivelSkill < 0)
        {
            nivelSkill = 0;
        }
        return 200 + 150 * nivelSkill;
    }

    // Minutos que tarda en construirse una runa segun su nivel (1 a 5).
    public static int GetMinutosDeConstruccionDeRuna(int nivelRuna)
    {
        if (nivelRuna < 1)
        {
            return 1;
        }
        return 5 * nivelRuna * nivelRuna;
    }

    // Inversa de HeroeParametros.GetSlotNivelRunaAceptable: nivel 1 lo acepta cualquiera,
    // nivel 2 desde el nivel de heroe 21, 3 desde 41, 4 desde 61 y 5 desde 81.
    public static int GetNivelDeHeroeSegunNivelDeRuna(int nivelRuna)
    {
        if (nivelRuna <= 1)
        {
            return 0;
        }
        return (nivelRuna - 1) * 20 + 1;
    }

    public static Color TipoElementoAColorDeElemento(TIPO_ELEMENTO tipo)
    {
        switch (tipo)
        {
            case TIPO_ELEMENTO.Fuego:
                return COLOR_FUEGO;
            case TIPO_ELEMENTO.Tierra:
                return COLOR_TIERRA;
            case TIPO_ELEMENTO.Aire:
                return COLOR_AIRE;
            case TIPO_ELEMENTO.Agua:
                return COLOR_AGUA;
            case TIPO_ELEMENTO.Oscuro:
                return COLOR_OSCURO;
            default:
                return COLOR_NEUTRO;
        }
    }

    // Instancia el prefab como hijo de padre; la posicion es local al padre.
    public static GameObject InstanciarPrefab(GameObject prefab, Vector3 posicion, GameObject padre)
    {
        GameObject objeto = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity, padre.transform);
        objeto.transform.localPosition = posicion;
        return objeto;
    }
}
