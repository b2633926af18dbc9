/*
 * Level data read from JSON: the enemies to configure and the prize references. Each enemy entry
 * derives its stats from base statistics looked up by its name and scaled by its level. Those
 * statistics are fetched and cached on first access.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class DatosDeNivel
{

    [SerializeField]
    public List<DatosDeNivelEnemigos> _enemigos = new List<DatosDeNivelEnemigos>();
    [SerializeField]
    public List<int> _referenciasDePremios = new List<int>();


}
[System.Serializable]
public class DatosDeNivelEnemigos
{

    [SerializeField]
    public string _nombre;
    [SerializeField]
    public int _nivel;
    [SerializeField]
    public Constantes.TIPO_ELEMENTO _tipo;

    /// <summary>
    /// Not serialized, so JsonUtility leaves it null and the first property read fills it.
    /// </summary>
    [System.NonSerialized]
    EnemigoEstadistica _estadistica;


    public float Vida
    {
        get
        {
            if (_estadistica == null)
            {
                _estadistica = EnemigoEstadistica.GetEstadistica(_nombre);
            }

            // Example: base 100, multiplier 10 and _nivel 3 give 130.
            return _estadistica._vidaBase + (_nivel * _estadistica._multiplicadorVida);
        }
    }
    public float Damage
    {
        get
        {
            if (_estadistica == null)
            {
                _estadistica = EnemigoEstadistica.GetEstadistica(_nombre);
            }
            return _estadistica._damageBase + (_nivel * _estadistica._multiplicadorDamage);
        }
    }
    public float DamageAtaqueEspecial
    {
        get
        {
            if (_estadistica == null)
            {
                _estadistica = EnemigoEstadistica.GetEstadistica(_nombre);
            }
            // Uses the base special damage but the same per-level multiplier as normal damage.
            return _estadistica._damageAtaqueEspecialBase + (_nivel * _estadistica._multiplicadorDamage);
        }
    }
    public float DistanciaDeAtaque
    {
        get
        {
            if (_estadistica == null)
            {
                _estadistica = EnemigoEstadistica.GetEstadistica(_nombre);
            }
            return _estadistica._distanciaDeAtaque;
        }
    }
    public float DistanciaDeParado
    {
        get
        {
            if (_estadistica == null)
            {
                _estadistica = EnemigoEstadistica.GetEstadistica(_nombre);
            }
            return _estadistica._distanciaDeParado;
        }
    }
    public int ExperienciaParaHeroe
    {
        get
        {
            if (_estadistica == null)
            {
                _estadistica = EnemigoEstadistica.GetEstadistica(_nombre);
            }
            // Adds 2 per level, so base 50 at level 4 gives 58.
            return _estadistica._experienciaParaHeroe + (_nivel * 2);
        }
    }
}
