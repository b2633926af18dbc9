using UnityEngine;
using System.Collections.Generic;
/*
 Esta clase se usa para crear la primera fila. Este objeto busca en la base de datos para encontrar las filas que usara la tabla creada por la base de datos.
 NECESITO ESTA FILA 0.
 */
[System.Serializable]
public class CellRequest
{
	[SerializeField]
	public int _typeCell;

	[SerializeField]
	public string _title = string.Empty;

	[SerializeField]
	public string _subtitle = string.Empty;

	[SerializeField]
	public string _footTitle = string.Empty;

	[SerializeField]
	public List<PurchaseRequest> _purchaseRequests = new List<PurchaseRequest>();

	public CellRequest()
	{
		
	}

	public CellRequest( int typeCell , string title , string subtitle , string footTitle )
	{
		_typeCell = typeCell;
		_title = title;
		_subtitle = subtitle;
		_footTitle = footTitle;
	}
}
