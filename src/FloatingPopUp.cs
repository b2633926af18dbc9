/*
 * Combat pop-up that destroys itself once its current animation clip ends; Init hides the
 * element-boost and critical icons when they don't apply.
 */
using UnityEngine;
using UnityEngine.UI;

public class FloatingPopUp : MonoBehaviour
{

	public Animator _animator;  
	public Text _text;
	public Image _imageAumentoPorElemento;
	public Image _imageCritico;

	void OnEnable()
	{
		AnimatorClipInfo[] clipInfo = _animator.GetCurrentAnimatorClipInfo(0);
		Destroy(gameObject, clipInfo[0].clip.length);
	}

	public void Init(bool aumentoPorElemento, bool critico) {

		// Icons are only ever disabled here, so each starts shown.
		if (!aumentoPorElemento){
			_imageAumentoPorElemento.enabled = false;
		}

		if (!critico){
			_imageCritico.enabled = false;
		}
	}

	public void SetText(string text)
	{
		_text.text = text;
	}
}
