/*
 * Edits the current user's progress through an inspector-assigned DatosController. It unlocks and
 * completes levels, bumps counters, levels the first hero and adds runes, coins and missions.
 * Update copies the last unlocked level into a button label every frame, so changes from any
 * method appear on the next frame. Some methods use the assigned field and others the
 * DatosController._instanceRef singleton.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugMisiones : MonoBehaviour {


    public DatosController _datosController;
    public Text _textoBotonUltimoNivelDesbloqueado;

    public void AumentarUltimoNivelDesbloqueado()
    {
        _datosController._datosDeUsuario.UltimoNivelDesbloqueado++;
    }

    void Update()
    {
        _textoBotonUltimoNivelDesbloqueado.text = _datosController._datosDeUsuario.UltimoNivelDesbloqueado.ToString();
    }

    public void AumentarUnNivelCompletado()
    {
        // The index is read before the increment, so the finished level is the one that was last
        // unlocked; e.g. with 4 unlocked, level "4" is marked finished and the counter becomes 5.
        int ultimoNivel = _datosController._datosDeUsuario.UltimoNivelDesbloqueado;

        _datosController.GetNivel(ultimoNivel.ToString()).Terminado = true;
        _datosController._datosDeUsuario.UltimoNivelDesbloqueado++;
    }

    public void AumentarEWnemigosvencidos()
    {
        // Only slot 0 of the counter array changes; the logged total comes from
        // TotalDeEnemigosVencidos.
        int enemigosVencidos = _datosController._datosDeUsuario._enemigosVencidos[0];
        enemigosVencidos++;
        _datosController._datosDeUsuario._enemigosVencidos[0] = enemigosVencidos;

        int total = _datosController._datosDeUsuario.TotalDeEnemigosVencidos();
        Debug.Log("cantidad de enemigos vencideos: " + total);
    }

    public void AumentarCofresAbiertos()
    {
        int cofresAbiertos = _datosController._datosDeUsuario._cofresAbiertos[0];
        cofresAbiertos++;
        _datosController._datosDeUsuario._cofresAbiertos[0] = cofresAbiertos;

        int total = _datosController._datosDeUsuario.TotalCofresAbiertos();
        Debug.Log("cantidad de cofres abiertos: " + total);
    }

    public void AumentarMedallas()
    {
        int ultimoNivel = _datosController._datosDeUsuario.UltimoNivelDesbloqueado;

        // Sets all three flags on the same level before advancing the unlock counter, the same
        // order as AumentarUnNivelCompletado.
        _datosController.GetNivel(ultimoNivel.ToString()).Terminado = true;

        _datosController.GetNivel(ultimoNivel.ToString()).CofreUnicoAbierto = true;
        _datosController.GetNivel(ultimoNivel.ToString()).TodosEnemigosEliminados = true;

        _datosController._datosDeUsuario.UltimoNivelDesbloqueado++;
    }

    public void SubirNivelDeHeroe()
    {
        // Always acts on Heroes[0]; needs at least one hero in the list.
        int nivelHeroe = _datosController._datosDeUsuario.Heroes[0]._nivelHeroe;
        nivelHeroe++;
        _datosController._datosDeUsuario.Heroes[0]._nivelHeroe = nivelHeroe;
        Debug.Log("nivel de heroe " + _datosController._datosDeUsuario.Heroes[0]._nivelHeroe);
    }

    public void SubirNivelHabilidad()
    {
        int nivelMagia = _datosController._datosDeUsuario.Heroes[0]._nivelMagia0;
        nivelMagia++;
        _datosController._datosDeUsuario.Heroes[0]._nivelMagia0 = nivelMagia;
        Debug.Log("nivel de heroe " + _datosController._datosDeUsuario.Heroes[0]._nivelMagia0);
    }

    public void ConstruirRuna()
    {
        Runa copiaRuna = DatosController._instanceRef.GetCopiaDeRuna(21);
        DatosController._instanceRef.AddRunaDeInventarioYCantidad(copiaRuna, 1);
    }

    public void AddSoftCoins()
    {
        _datosController.SumarCoinsACoinsInventario(20);
    }

    public void AddMision()
    {
        DatosController._instanceRef.PopularMisionesDebugueo();
    }
}
