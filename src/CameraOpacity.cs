/*
 * Each frame casts a ray of up to 30 units from this object toward the player. A blocking renderer
 * on the CanHide layer is faded to half alpha and remembered, and that object goes back to full
 * alpha when the ray hits something else, another hideable object included.
 */
using UnityEngine;



public class CameraOpacity : MonoBehaviour
{ 
	public GameObject player;
	public GameObject o;

	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player"); 
	}
	
	// Update is called once per frame
	void Update ()
	{ 
		RaycastHit hit;

		// A ray that hits nothing restores nothing, so the stored object stays faded.
		if ( Physics.Raycast ( transform.position, ( player.transform.position - transform.position ) , out hit , 30  ) )
		{
			if ( hit.collider.gameObject.layer == LayerMask.NameToLayer ( "CanHide" )  )
			{
				Debug.Log  ( "Aqui" );
				if ( o != null && o != hit.collider.gameObject )
				{
					Color anterior = o.GetComponent <Renderer>().material.color;
					anterior.a = 1f;
					o.GetComponent <Renderer>().material.color = anterior;
				}
				o = hit.collider.gameObject;
				Color color = o.GetComponent <Renderer>().material.color;
				color.a = 0.5f;
				o.GetComponent <Renderer>().material.color = color;
			}else if  (  o != null )
			{
				Color color = o.GetComponent <Renderer>().material.color;

				color.a = 1f;

				o.GetComponent <Renderer>().material.color = color;

			}
		}
	}

	void OnDrawGizmos()
	{ 
		if ( player != null )
		{
			Gizmos.color = Color.red;
			Gizmos.DrawRay ( transform.position,  ( player.transform.position - transform.position ) );
		}
	}


}
