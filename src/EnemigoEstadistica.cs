/*
 * Maps an enemy's name to a fixed set of combat numbers: base health, base damage, special attack
 * damage, their two multipliers, an attack distance, a stop distance and the experience the hero
 * earns. GetEstadistica builds a fresh object with every field at 1. It then overwrites all eight
 * fields from each table row whose key appears in the name. Every call returns a new object, so
 * changing one enemy's copy never affects another.
 */
using UnityEngine;

/// <summary>
/// Plain data holder with no logic of its own; the defaults of 1 are what a caller gets for any
/// name that no row below matches.
/// </summary>
public class EnemigoEstadistica{
    public float _vidaBase=1;
    public float _damageBase=1;
    public float _damageAtaqueEspecialBase=1;
    public float _multiplicadorVida = 1;
    public float _multiplicadorDamage = 1;
    public float _distanciaDeAtaque = 1;
    public float _distanciaDeParado = 1;
    public int _experienciaParaHeroe = 1;


    /// <summary>
    /// Matching uses string.Contains, so an instance name such as "minion_cuervo(Clone)" still
    /// finds its row. A null name throws NullReferenceException at the first Contains call. The
    /// checks are separate ifs with no else, so every row is tested on every call and a later
    /// matching row overwrites an earlier one.
    /// </summary>
    public static EnemigoEstadistica GetEstadistica(string nombre){
        EnemigoEstadistica enemigoEstadistica= new EnemigoEstadistica();

        // Each row sets all eight fields, so once a row applies no default value and no value from
        // an earlier match survives.
        if (nombre.Contains("boss_robot")){
            enemigoEstadistica._vidaBase = 150.0f;
            enemigoEstadistica._damageBase = 19.0f;
            enemigoEstadistica._damageAtaqueEspecialBase = 39.0f;
            enemigoEstadistica._multiplicadorVida = 150.0f;
            enemigoEstadistica._multiplicadorDamage = 20.0f;
            enemigoEstadistica._distanciaDeAtaque = 3.1f;
            enemigoEstadistica._distanciaDeParado = 3.1f;
            enemigoEstadistica._experienciaParaHeroe = 15;
        }

        if (nombre.Contains("boss_roca"))
        {
            enemigoEstadistica._vidaBase = 600.0f;
            enemigoEstadistica._damageBase = 23f;
            enemigoEstadistica._damageAtaqueEspecialBase = 70.0f;
            enemigoEstadistica._multiplicadorVida = 100f;
            enemigoEstadistica._multiplicadorDamage = 20.0f;
            enemigoEstadistica._distanciaDeAtaque = 3f;
            enemigoEstadistica._distanciaDeParado = 3f;
            enemigoEstadistica._experienciaParaHeroe = 17;
        }

        if (nombre.Contains("minion_arbol"))
        {
            enemigoEstadistica._vidaBase = 650.0f;
            enemigoEstadistica._damageBase = 22f;
            enemigoEstadistica._damageAtaqueEspecialBase = 69.0f; ;
            enemigoEstadistica._multiplicadorVida = 90f;
            enemigoEstadistica._multiplicadorDamage = 16.0f;
            enemigoEstadistica._distanciaDeAtaque = 3f;
            enemigoEstadistica._distanciaDeParado = 3f;
            enemigoEstadistica._experienciaParaHeroe = 7;
        }

        if (nombre.Contains("minion_cuervo"))
        {
            enemigoEstadistica._vidaBase = 50.0f;
            enemigoEstadistica._damageBase = 15f;
            enemigoEstadistica._damageAtaqueEspecialBase = 1f;
            enemigoEstadistica._multiplicadorVida = 40f;
            enemigoEstadistica._multiplicadorDamage = 10.0f;
            enemigoEstadistica._distanciaDeAtaque = 2.5f;
            enemigoEstadistica._distanciaDeParado = 2f;
            enemigoEstadistica._experienciaParaHeroe = 4;
        }

        // Here the attack distance (10) is larger than the stop distance (6), while the archer row
        // below uses 9 for both.
        if (nombre.Contains("minion_gusano"))
        {
            enemigoEstadistica._vidaBase = 50.0f;
            enemigoEstadistica._damageBase = 30f;
            enemigoEstadistica._damageAtaqueEspecialBase = 1f;
            enemigoEstadistica._multiplicadorVida = 35f;
            enemigoEstadistica._multiplicadorDamage = 11.0f;
            enemigoEstadistica._distanciaDeAtaque = 10f;
            enemigoEstadistica._distanciaDeParado = 6f;
            enemigoEstadistica._experienciaParaHeroe = 11;
        }

        if (nombre.Contains("minion_murcielago"))
        {
            enemigoEstadistica._vidaBase = 30.0f;
            enemigoEstadistica._damageBase = 14f;
            enemigoEstadistica._damageAtaqueEspecialBase = 1f;
            enemigoEstadistica._multiplicadorVida = 80f;
            enemigoEstadistica._multiplicadorDamage = 9.0f;
            enemigoEstadistica._distanciaDeAtaque = 2.5f;
            enemigoEstadistica._distanciaDeParado = 2f;
            enemigoEstadistica._experienciaParaHeroe = 6;
        }

        if (nombre.Contains("minion_orco_arquero"))
        {
            enemigoEstadistica._vidaBase = 24.0f;
            enemigoEstadistica._damageBase = 18f;
            enemigoEstadistica._damageAtaqueEspecialBase = 1f;
            enemigoEstadistica._multiplicadorVida = 50f;
            enemigoEstadistica._multiplicadorDamage = 14.0f;
            enemigoEstadistica._distanciaDeAtaque = 9f;
            enemigoEstadistica._distanciaDeParado = 9f;
            enemigoEstadistica._experienciaParaHeroe = 8;
        }

        if (nombre.Contains("minion_orco_guerrero"))
        {
            enemigoEstadistica._vidaBase = 30.0f;
            enemigoEstadistica._damageBase = 16f;
            enemigoEstadistica._damageAtaqueEspecialBase = 29f;
            enemigoEstadistica._multiplicadorVida = 60f;
            enemigoEstadistica._multiplicadorDamage = 10.0f;
            enemigoEstadistica._distanciaDeAtaque = 2.5f;
            enemigoEstadistica._distanciaDeParado = 2f;
            enemigoEstadistica._experienciaParaHeroe = 4;
        }

        if (nombre.Contains("minion_cobra_oscuro"))
        {
            enemigoEstadistica._vidaBase = 30.0f;
            enemigoEstadistica._damageBase = 26f;
            enemigoEstadistica._damageAtaqueEspecialBase = 1f;
            enemigoEstadistica._multiplicadorVida = 80f;
            enemigoEstadistica._multiplicadorDamage = 9.0f;
            enemigoEstadistica._distanciaDeAtaque = 2.5f;
            enemigoEstadistica._distanciaDeParado = 2f;
            enemigoEstadistica._experienciaParaHeroe = 6;
        }



        // An unmatched name returns the all-1 defaults rather than null, so callers never get null
        // back.
        return enemigoEstadistica;
    }

}
