/*
 * Destroys every object listed in _cosasAeliminar when the component wakes.
 */
using UnityEngine;

public class DebugueoMain : MonoBehaviour {

    public GameObject[] _cosasAeliminar;
  

	// Use this for initialization
	void Awake () {
        foreach (var item in _cosasAeliminar)
        {
            Destroy(item);
        }
    }
	

}
