/*
 * Floating label that destroys itself after the clip playing on animator layer 0 finishes.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingText : MonoBehaviour
{

	public Animator _animator;  
	public Text _text;

	void OnEnable()
	{
		AnimatorClipInfo[] clipInfo = _animator.GetCurrentAnimatorClipInfo(0);
		Destroy(gameObject, clipInfo[0].clip.length);
	}
	public void SetText(string text)
	{
		_text.text = text;
	}
}
