using UnityEngine;
/*
 PurchaseRequest. Esta clase se usa para guardar los valores de 
 un producto buscado en la base de datos.
 */
[System.Serializable]
public class PurchaseRequest
{
	
	[SerializeField]
	public int _currencyType;

	[SerializeField]
	public float _price;

	[SerializeField]
	public int _refItem0;

	[SerializeField]
	public int _quantity0;

	[SerializeField]
	public int _refItem1;

	[SerializeField]
	public int _quantity1;

	[SerializeField]
	public int _refItem2;

	[SerializeField]
	public int _quantity2;

	[SerializeField]
	public string _title = string.Empty;

	[SerializeField]
	public string _subtitle = string.Empty;

	[SerializeField]
	public string _bundleID = string.Empty;

	[SerializeField]
	public string _description0 = string.Empty;

	[SerializeField]
	public string _description1 = string.Empty;

	[SerializeField]
	public string _description2 = string.Empty;

	public PurchaseRequest()
	{
		
	}
}
