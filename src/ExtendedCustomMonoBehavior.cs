/*
 * Base MonoBehaviour that holds cached references and flags for subclasses, all hidden from the
 * inspector. SetID and GetID are virtual so subclasses can change how the id is kept.
 */
using UnityEngine;

public class ExtendedCustomMonoBehavior : MonoBehaviour {

	[HideInInspector]
	public Transform _myTransform;
	[HideInInspector]
	public GameObject _myGO;
	[HideInInspector]
	public Rigidbody _myBody;
	[HideInInspector]
	public bool _didInit;
	[HideInInspector]
	public bool _canControl;

	[HideInInspector]
	public int _id;
	[System.NonSerialized]
	[HideInInspector]
	public Vector3 _tempVEC;
    [System.NonSerialized]
    [HideInInspector]
    public Transform _tempTR;

    public virtual void SetID(int anID) {
		_id = anID;
	}

	public virtual int GetID() {
		return _id;
	}
}
