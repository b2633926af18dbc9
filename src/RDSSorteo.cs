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
		List<RDSScriptableProperty> listaPropiedadesRDS = _sorteo0.GetRdsResult();

		return listaPropiedadesRDS;
	}
	public List<RDSScriptableProperty> sorteo1(int numeroDePremios)
	{
		_sorteo1.rdsCount = numeroDePremios;
		List<RDSScriptableProperty> listaPropiedadesRDS = _sorteo1.GetRdsResult();
		return listaPropiedadesRDS;
	}
	public List<RDSScriptableProperty> sorteo2(int numeroDePremios)
	{
		_sorteo2.rdsCount = numeroDePremios;
		List<RDSScriptableProperty> listaPropiedadesRDS = _sorteo2.GetRdsResult();
		return listaPropiedadesRDS;
	}

}
