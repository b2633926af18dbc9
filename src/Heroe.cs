/*
 * Base class for the playable heroes. It collects every Renderer under the object so the whole
 * body can be shown or hidden at once, caches the battle manager, and forwards damage to that
 * manager. IniciarParametrosGenerales must run before MostrarPiel, and InitFaseStart before
 * SetDamageAEnemigo. The virtual attack, magic and sound methods here only log.
 */
using System.Collections.Generic;
using UnityEngine;

public class Heroe : ExtendedCustomMonoBehavior
{
	
	protected GlobalBattleManager _globalBattleManager;
	protected List<Renderer> _piel = new List<Renderer>();

	protected void IniciarParametrosGenerales()
	{
		// GetComponentsInChildren also returns this object's own Transform, so a Renderer on the
		// root is collected too.
		Transform[] componentes = gameObject.GetComponentsInChildren<Transform>();
		Renderer miRendererObjeto;
		int numTexturas = 0;
		foreach (Transform miComp in componentes) {
			miRendererObjeto = miComp.gameObject.GetComponent<Renderer>();
			if (miRendererObjeto) {
				_piel.Add (miRendererObjeto);
				numTexturas++;
			}
		}
	}

	protected void InitFaseStart()
	{
		_globalBattleManager = GlobalBattleManager._instanceRef;
	}

	public virtual void InitAudio()
	{
	
		Debug.Log ("Heroe Magia 0");
	}

	public virtual void AtaqueBasico(int aleatorio)
	{
		Debug.Log ("AtaqueBasico");
	}

	public virtual void Magia0()
	{
	
		Debug.Log ("Heroe Magia 0");
	}

	public virtual void Magia1()
	{
		Debug.Log ("Heroe Magia 1");
	}

	public void SetDamageAEnemigo(Enemigo enemigo, float damage, Constantes.TIPO_ELEMENTO elementoHeroe, bool esCritico, float damageCritico)
	{
		// This throws while _globalBattleManager is still unset, which is the case until
		// InitFaseStart has run.
		_globalBattleManager.AplicarDamageAEnemigo (enemigo, damage, elementoHeroe, esCritico, damageCritico);
	}

	public virtual void MostrarPiel(bool mostrar){

		foreach (Renderer cadaRender in _piel) {
			if (mostrar) {
				cadaRender.enabled = true;
			} else {
				cadaRender.enabled = false;
			}
		}
	}

	public virtual void SonidoMuerto(){
		Debug.Log ("MuertoPorLava virtual");
	}

}
