/*
 * Turns this object every frame to face the main camera, keeping world up.
 */
using UnityEngine;

public class Billboard: MonoBehaviour
{
	Transform transform;

	void Awake()
	{
		transform = GetComponent<Transform>(); 
	}


	void Update()
	{
		transform.LookAt ( Camera.main.transform.position, Vector3.up );
	}
}
