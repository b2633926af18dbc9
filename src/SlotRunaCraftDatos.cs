/*
 * Holds one rune-crafting slot: the rune reference and an end time stored as an invariant-culture
 * UTC string. The Estado getter recomputes the state from those two values on every read, so the
 * stored _estado is only the serialized snapshot.
 */
using UnityEngine;
using System;

[Serializable]
public class SlotRunaCraftDatos 
{

	[SerializeField]
	public int _runaRef;

	[SerializeField]
	string _fechaFinalizacionConstruccion;

	[SerializeField]
	Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING _estado;

	public SlotRunaCraftDatos()
	{
		
	}

	public SlotRunaCraftDatos(int runaRef ,string fechaFinalizacionConstruccion)
	{
		_runaRef = runaRef;
		_fechaFinalizacionConstruccion = fechaFinalizacionConstruccion;
		ActualizarEstado();
	}

	public Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING Estado
	{
		get{
			ActualizarEstado();
			return _estado;
		}
	}

	public void SetTiempoYRuna( int minutos , int runaRef )
	{
		DateTime fechaFinalizacion = System.DateTime.UtcNow.AddMinutes(minutos);
		_fechaFinalizacionConstruccion = fechaFinalizacion.ToString(System.Globalization.CultureInfo.InvariantCulture);
		_runaRef = runaRef;
		_estado = Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Activo;
	}

	public TimeSpan GetTiempoRestante()
	{
		DateTime fechaFinalizacion;
		// If the stored string does not parse, TryParse leaves fechaFinalizacion at
		// DateTime.MinValue, so the remaining time is hugely negative and the slot counts as free.
		System.DateTime.TryParse(_fechaFinalizacionConstruccion , System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out fechaFinalizacion);
		return fechaFinalizacion - System.DateTime.UtcNow;
	}

	public int GetRunaEnConstruccion()
	{
		return _runaRef;
	}

	public bool SlotLibre()
	{
		bool libre = true;
		if(GetTiempoRestante().TotalMinutes > 0)
		{
			libre = false;
		}
		return libre;
	}

	void ActualizarEstado()
	{
		// A nonzero rune whose time has run out becomes Reclamar, a zero rune is always Vacio, and
		// a nonzero rune with time left is Activo.
		if(_runaRef != 0 && SlotLibre())
		{
			_estado = Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Reclamar;
		}
		else if(_runaRef == 0)
		{
			_estado = Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Vacio;
		}
		else if(_runaRef != 0 && !SlotLibre())
		{
			_estado = Constantes.ESTADO_BOTON_SLOT_RUNA_CRAFTING.Activo;
		}
	}

	public void ResetSlot()
	{
		_runaRef = 0;
		// An end time one minute in the past makes SlotLibre true straight away.
		DateTime fechaFinalizacion = System.DateTime.UtcNow.AddMinutes(-1);
		_fechaFinalizacionConstruccion = fechaFinalizacion.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}
	
}
