/*
 * Exposes a public Animator field; its Start method is empty.
 */
using UnityEngine;

public class ManoTutorialUI : MonoBehaviour 
{
	public Animator _animator;
			
	void Start () 
	{
	
	}
}
