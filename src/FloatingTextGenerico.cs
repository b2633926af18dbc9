/*
 * Floating label that scales in, rises 100 units, pauses, fades, then destroys itself via a
 * DOTween sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class FloatingTextGenerico : MonoBehaviour
{

	public Text _text;
	public CanvasGroup _canvasGroup;
	private RectTransform _rectPadre;

	private void Awake() {
		_rectPadre = GetComponent<RectTransform>();	
		_rectPadre.localScale = Vector3.zero;
	}

	private void Start() {
		Vector3 subida = new Vector3(0, 100f, 0);
		// Completing by the text as id ends any earlier label showing the same text; SetText must
		// run before Start for the id to match.
		DOTween.Complete(_text.text);
		Sequence mySequence = DOTween.Sequence();
		mySequence.SetId(_text.text);
		mySequence.Append(_rectPadre.DOScale(new Vector3(1,1,1), 0.2f)).Append(_rectPadre.DOBlendableLocalMoveBy(subida,0.9f).SetEase(Ease.OutCubic));
		mySequence.AppendInterval(0.30f);
		mySequence.Append(_canvasGroup.DOFade(0,0.3f));
		mySequence.OnComplete(()=> {Destroy(gameObject);});
	}
	public void SetText(string text)
	{
		_text.text = text;
	}
}
