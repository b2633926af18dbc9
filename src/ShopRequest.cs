/*
 * Builds a fixed shop catalogue in code: the constructor fills _shopOverwrite and _cellRequests
 * with hard-coded data each time an instance is created. Five CellRequest entries are built from
 * an integer, 1 to 5, and three strings. Each is given its PurchaseRequest objects and then
 * appended in order. The first three cells hold one purchase each, the fourth three and the fifth
 * six, twelve in all. Every PurchaseRequest has all fourteen of its fields set: title, subtitle,
 * currency type, price, bundle identifier, and three item slots of reference number, quantity and
 * description.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Public fields of a serializable class are picked up by Unity's serializer and JsonUtility; the
/// SerializeField attributes make that explicit.
/// </summary>
[System.Serializable]
public class ShopRequest 
{	
	[SerializeField]
	public int _shopOverwrite;
	
	/// <summary>
	/// Initialised inline, so the list exists before the constructor body runs and the Add calls
	/// below never hit null.
	/// </summary>
	[SerializeField]
	public List<CellRequest> _cellRequests = new List<CellRequest>();

	/// <summary>
	/// Each instance gets its own list holding newly built cells, so two ShopRequest objects never
	/// share entries.
	/// </summary>
	public ShopRequest ()
	{
		ConstruirJsonDEBUG ();
	}

	/// <summary>
	/// Only appends and never clears, so a second call on the same instance would leave ten cells
	/// instead of five.
	/// </summary>
	void ConstruirJsonDEBUG ()
	{
	//MONEDAS
	//TIER 1 CELL
	_shopOverwrite = 2;
	// The integer argument runs from 1 to 5 across the five cells, matching their order in the
	// list.
	CellRequest cellRequest000 = new CellRequest (1, "Titulo Grande", "Subtitulillo", "pie");

	//TIER 1
	PurchaseRequest purchaseRequestTier1 = new PurchaseRequest ();
	purchaseRequestTier1._title = "TITULO 0x1";
	purchaseRequestTier1._subtitle = "Subtitulo 0x1";
	purchaseRequestTier1._currencyType = 1;
	// Prices are floats: tiers 1 to 3 use fractional values such as 2.59, while tiers 4 and 5 use
	// whole values of 100, 1000 and 2000.
	purchaseRequestTier1._price = 2.59f;
	// Tiers 1 to 3 share the same bundle identifier string; every tier 4 and 5 purchase leaves it
	// empty.
	purchaseRequestTier1._bundleID = "com.velviro.OutTheLabyrinth";
	// Only slot 0 is filled for tier 1, with 25 of item 851; slots 1 and 2 are set to 0 and empty
	// strings.
	purchaseRequestTier1._refItem0 = 851;
	purchaseRequestTier1._quantity0 = 25;
	purchaseRequestTier1._description0 = "Bolsiiita de gemas";
	purchaseRequestTier1._refItem1 = 0;
	purchaseRequestTier1._quantity1 = 0;
	purchaseRequestTier1._description1 = "";
	purchaseRequestTier1._refItem2 = 0;
	purchaseRequestTier1._quantity2 = 0;
	purchaseRequestTier1._description2 = "";

	cellRequest000._purchaseRequests.Add (purchaseRequestTier1);
	// Appended first, so this cell is element 0.
	_cellRequests.Add (cellRequest000);

	//TIER 2 CELL
	CellRequest cellRequest111 = new CellRequest (2, "Titulo Grande 3", "Subtitulillo 3", "pie 2");

	//TIER 2
	PurchaseRequest purchaseRequestTier2 = new PurchaseRequest ();
	purchaseRequestTier2._title = "TITULO 0x2";
	purchaseRequestTier2._subtitle = "Subtitulo 0x2";
	purchaseRequestTier2._currencyType = 1;
	purchaseRequestTier2._price = 1.59f;
	purchaseRequestTier2._bundleID = "com.velviro.OutTheLabyrinth";
	// Tier 2 fills slots 0 and 1, with 25 of 852 and 50 of 853; slot 2 is zeroed.
	purchaseRequestTier2._refItem0 = 852;
	purchaseRequestTier2._quantity0 = 25;
	purchaseRequestTier2._description0 = "laca de gemas";
	purchaseRequestTier2._refItem1 = 853;
	purchaseRequestTier2._quantity1 = 50;
	purchaseRequestTier2._description1 = "Baaaul de gemas";
	purchaseRequestTier2._refItem2 = 0;
	purchaseRequestTier2._quantity2 = 0;
	purchaseRequestTier2._description2 = "";

	cellRequest111._purchaseRequests.Add (purchaseRequestTier2);
	// Element 1. Tiers 2 and 3 share the price 1.59 and the third string argument.
	_cellRequests.Add (cellRequest111);

	//TIER 3 CELL
	CellRequest cellRequest222 = new CellRequest (3, "Titulo Grande 4", "Subtitulillo 4", "pie 2");

	//TIER 3
	PurchaseRequest purchaseRequestTier3 = new PurchaseRequest ();
	purchaseRequestTier3._title = "TITULO 0x3";
	purchaseRequestTier3._subtitle = "Subtitulo 0x3";
	purchaseRequestTier3._currencyType = 1;
	purchaseRequestTier3._price = 1.59f;
	purchaseRequestTier3._bundleID = "com.velviro.OutTheLabyrinth";
	// Tier 3 is the only single-purchase cell with all three slots filled: 851, 852 and 853 in
	// quantities 25, 50 and 100.
	purchaseRequestTier3._refItem0 = 851;
	purchaseRequestTier3._quantity0 = 25;
	purchaseRequestTier3._description0 = "Booolsa de gemas";
	purchaseRequestTier3._refItem1 = 852;
	purchaseRequestTier3._quantity1 = 50;
	purchaseRequestTier3._description1 = "Baaaul de gemas";
	purchaseRequestTier3._refItem2 = 853;
	purchaseRequestTier3._quantity2 = 100;
	purchaseRequestTier3._description2 = "Container de gemas";

	cellRequest222._purchaseRequests.Add (purchaseRequestTier3);
	// Element 2, the last single-purchase cell.
	_cellRequests.Add (cellRequest222);


		
	//Gold
	//TIER 4 CELL
	CellRequest cellRequest333 = new CellRequest (4, "Titulo Grande 1 3", "Subtitulillo 1 3", "pie 1 3");

	//TIER 4
	PurchaseRequest purchaseRequestTier4A = new PurchaseRequest ();
	// The fourth cell holds three purchases, A to C, each using only slot 0. They give 1000 of
	// 752, 10000 of 753 and 50000 of 754 at prices 100, 1000 and 2000, with currency types 1, 2
	// and 3 respectively.
	purchaseRequestTier4A._title = "Bolsa de Oro";
	purchaseRequestTier4A._subtitle = "";
	purchaseRequestTier4A._currencyType = 1;
	purchaseRequestTier4A._price = 100;
	purchaseRequestTier4A._bundleID = "";
	purchaseRequestTier4A._refItem0 = 752;
	purchaseRequestTier4A._quantity0 = 1000;
	purchaseRequestTier4A._description0 = "";
	purchaseRequestTier4A._refItem1 = 0;
	purchaseRequestTier4A._quantity1 = 0;
	purchaseRequestTier4A._description1 = "";
	purchaseRequestTier4A._refItem2 = 0;
	purchaseRequestTier4A._quantity2 = 0;
	purchaseRequestTier4A._description2 = "";

	PurchaseRequest purchaseRequestTier4B = new PurchaseRequest ();
	purchaseRequestTier4B._title = "Baul de Oro";
	purchaseRequestTier4B._subtitle = "";
	purchaseRequestTier4B._currencyType = 2;
	purchaseRequestTier4B._price = 1000;
	purchaseRequestTier4B._bundleID = "";
	purchaseRequestTier4B._refItem0 = 753;
	purchaseRequestTier4B._quantity0 = 10000;
	purchaseRequestTier4B._description0 = "";
	purchaseRequestTier4B._refItem1 = 0;
	purchaseRequestTier4B._quantity1 = 0;
	purchaseRequestTier4B._description1 = "";
	purchaseRequestTier4B._refItem2 = 0;
	purchaseRequestTier4B._quantity2 = 0;
	purchaseRequestTier4B._description2 = "";

	PurchaseRequest purchaseRequestTier4C = new PurchaseRequest ();
	purchaseRequestTier4C._title = "Container de Oro";
	purchaseRequestTier4C._subtitle = "";
	purchaseRequestTier4C._currencyType = 3;
	purchaseRequestTier4C._price = 2000;
	purchaseRequestTier4C._bundleID = "";
	purchaseRequestTier4C._refItem0 = 754;
	purchaseRequestTier4C._quantity0 = 50000;
	purchaseRequestTier4C._description0 = "";
	purchaseRequestTier4C._refItem1 = 0;
	purchaseRequestTier4C._quantity1 = 0;
	purchaseRequestTier4C._description1 = "";
	purchaseRequestTier4C._refItem2 = 0;
	purchaseRequestTier4C._quantity2 = 0;
	purchaseRequestTier4C._description2 = "";
	
	cellRequest333._purchaseRequests.Add (purchaseRequestTier4A);
	cellRequest333._purchaseRequests.Add (purchaseRequestTier4B);
	cellRequest333._purchaseRequests.Add (purchaseRequestTier4C);
	// Element 3; its purchases keep the order A, B, C.
	_cellRequests.Add (cellRequest333);

	//TIER 5 CELL
	CellRequest cellRequest444 = new CellRequest (5, "Titulo Grande 1 6", "Subtitulillo 1 6", "pie 1 6");

	//TIER 5
	PurchaseRequest purchaseRequestTier5A = new PurchaseRequest ();
	// The fifth cell repeats the tier 4 titles, items, quantities and prices twice, as A to C and
	// D to F. Each pair differs only in currency type: for example, A uses type 3 and D type 2,
	// both at price 100 for 1000 of 752.
	purchaseRequestTier5A._title = "Bolsa de Oro";
	purchaseRequestTier5A._subtitle = "";
	purchaseRequestTier5A._currencyType = 3;
	purchaseRequestTier5A._price = 100;
	purchaseRequestTier5A._bundleID = "";
	purchaseRequestTier5A._refItem0 = 752;
	purchaseRequestTier5A._quantity0 = 1000;
	purchaseRequestTier5A._description0 = "";
	purchaseRequestTier5A._refItem1 = 0;
	purchaseRequestTier5A._quantity1 = 0;
	purchaseRequestTier5A._description1 = "";
	purchaseRequestTier5A._refItem2 = 0;
	purchaseRequestTier5A._quantity2 = 0;
	purchaseRequestTier5A._description2 = "";

	PurchaseRequest purchaseRequestTier5B = new PurchaseRequest ();
	purchaseRequestTier5B._title = "Baul de Oro";
	purchaseRequestTier5B._subtitle = "";
	purchaseRequestTier5B._currencyType = 2;
	purchaseRequestTier5B._price = 1000;
	purchaseRequestTier5B._bundleID = "";
	purchaseRequestTier5B._refItem0 = 753;
	purchaseRequestTier5B._quantity0 = 10000;
	purchaseRequestTier5B._description0 = "";
	purchaseRequestTier5B._refItem1 = 0;
	purchaseRequestTier5B._quantity1 = 0;
	purchaseRequestTier5B._description1 = "";
	purchaseRequestTier5B._refItem2 = 0;
	purchaseRequestTier5B._quantity2 = 0;
	purchaseRequestTier5B._description2 = "";

	PurchaseRequest purchaseRequestTier5C = new PurchaseRequest ();
	purchaseRequestTier5C._title = "Container de Oro";
	purchaseRequestTier5C._subtitle = "";
	purchaseRequestTier5C._currencyType = 3;
	purchaseRequestTier5C._price = 2000;
	purchaseRequestTier5C._bundleID = "";
	purchaseRequestTier5C._refItem0 = 754;
	purchaseRequestTier5C._quantity0 = 50000;
	purchaseRequestTier5C._description0 = "";
	purchaseRequestTier5C._refItem1 = 0;
	purchaseRequestTier5C._quantity1 = 0;
	purchaseRequestTier5C._description1 = "";
	purchaseRequestTier5C._refItem2 = 0;
	purchaseRequestTier5C._quantity2 = 0;
	purchaseRequestTier5C._description2 = "";

	PurchaseRequest purchaseRequestTier5D = new PurchaseRequest ();
	purchaseRequestTier5D._title = "Bolsa de Oro";
	purchaseRequestTier5D._subtitle = "";
	purchaseRequestTier5D._currencyType = 2;
	purchaseRequestTier5D._price = 100;
	purchaseRequestTier5D._bundleID = "";
	purchaseRequestTier5D._refItem0 = 752;
	purchaseRequestTier5D._quantity0 = 1000;
	purchaseRequestTier5D._description0 = "";
	purchaseRequestTier5D._refItem1 = 0;
	purchaseRequestTier5D._quantity1 = 0;
	purchaseRequestTier5D._description1 = "";
	purchaseRequestTier5D._refItem2 = 0;
	purchaseRequestTier5D._quantity2 = 0;
	purchaseRequestTier5D._description2 = "";

	PurchaseRequest purchaseRequestTier5E = new PurchaseRequest ();
	purchaseRequestTier5E._title = "Baul de Oro";
	purchaseRequestTier5E._subtitle = "";
	// E uses type 3 where B uses type 2, both at 1000 for 10000 of 753.
	purchaseRequestTier5E._currencyType = 3;
	purchaseRequestTier5E._price = 1000;
	purchaseRequestTier5E._bundleID = "";
	purchaseRequestTier5E._refItem0 = 753;
	purchaseRequestTier5E._quantity0 = 10000;
	purchaseRequestTier5E._description0 = "";
	purchaseRequestTier5E._refItem1 = 0;
	purchaseRequestTier5E._quantity1 = 0;
	purchaseRequestTier5E._description1 = "";
	purchaseRequestTier5E._refItem2 = 0;
	purchaseRequestTier5E._quantity2 = 0;
	purchaseRequestTier5E._description2 = "";

	PurchaseRequest purchaseRequestTier5F = new PurchaseRequest ();
	purchaseRequestTier5F._title = "Container de Oro";
	purchaseRequestTier5F._subtitle = "";
	// F uses type 2 where C uses type 3, both at 2000 for 50000 of 754.
	purchaseRequestTier5F._currencyType = 2;
	purchaseRequestTier5F._price = 2000;
	purchaseRequestTier5F._bundleID = "";
	purchaseRequestTier5F._refItem0 = 754;
	purchaseRequestTier5F._quantity0 = 50000;
	purchaseRequestTier5F._description0 = "";
	purchaseRequestTier5F._refItem1 = 0;
	purchaseRequestTier5F._quantity1 = 0;
	purchaseRequestTier5F._description1 = "";
	purchaseRequestTier5F._refItem2 = 0;
	purchaseRequestTier5F._quantity2 = 0;
	purchaseRequestTier5F._description2 = "";
	
	// The order of these Add calls fixes the order inside the cell: A, B, C, D, E, F, six entries.
	cellRequest444._purchaseRequests.Add (purchaseRequestTier5A);
	cellRequest444._purchaseRequests.Add (purchaseRequestTier5B);
	cellRequest444._purchaseRequests.Add (purchaseRequestTier5C);
	cellRequest444._purchaseRequests.Add (purchaseRequestTier5D);
	cellRequest444._purchaseRequests.Add (purchaseRequestTier5E);
	cellRequest444._purchaseRequests.Add (purchaseRequestTier5F);
	// Last append; this cell ends up at index 4.
	_cellRequests.Add (cellRequest444);
	}
}
