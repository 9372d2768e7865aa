using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
	/// <summary>The target of our sequence</summary>
	public Transform target;

	void Start()
	{
		// Create a new sequence, moving our target's Y to 2
		Sequence sequence = DOTween.Sequence();
		// Y move and rotation share 0–1 s, the Y scale runs 1–2 s.
		sequence.Append(target.DOMoveY(2, 1));
		// Join adds new tweens to the previously added ones,
		// making them all play together
		sequence.Join(target.DORotate(new Vector3(0f,135,0f), 1));
		// Append a scale tween after the previous ones
		sequence.Append(target.DOScaleY(0.2f, 1));
		// You can also add tweens to the beginning of the sequence
		sequence.Insert(0f, target.DOMoveX(4,sequence.Duration()).SetRelative());
		// Loop the sequence 4 times, yoyo style
		sequence.SetLoops(4, LoopType.Yoyo);
	}
}
