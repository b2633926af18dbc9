/*
 * Each of the three draw methods writes the requested prize count into its own scriptable table
 * and returns that table's result, so the count stays set on the table after the call.
 */
using System.Collections.Generic;
using UnityEngine;

public class RDSSorteo : MonoBehaviour
{

	public RDSScriptableTable _sorteo0;
	public RDSScriptableTable _sorteo1;
	public RDSScriptableTable _sorteo2;

    public List<RDSScriptableProperty> sorteo0(int numeroDePremios)
	{
		_sorteo0.rdsCount = numeroDePremios;
		return _sorteo0.GetRdsResult();
	}
	public List<RDSScriptableProperty> sorteo1(int numeroDePremios)
	{
		_sorteo1.rdsCount = numeroDePremios;
		return _sorteo1.GetRdsResult();
	}
	public List<RDSScriptableProperty> sorteo2(int numeroDePremios)
	{
		_sorteo2.rdsCount = numeroDePremios;
		return _sorteo2.GetRdsResult();
	}

}
