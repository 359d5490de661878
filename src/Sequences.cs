using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {

	public Transform target;

	void Start () {
		Sequence sequence = DOTween.Sequence();

		sequence.Append(target.DOMoveY(2f, 1));	
		sequence.Join(target.DORotate(new Vector3(0, 135,0), 1));
		// Append starts after the move and rotate finish, so scaling runs in the second second.
		sequence.Append(target.DOScaleY(0.2f, 1));
		// Inserted at time zero after the other tweens are added, so Duration() already covers the
		// whole sequence and the X move spans it.
		sequence.Insert(0, target.DOMoveX(4,sequence.Duration()).SetRelative()); //quirky way to make duration of X match 
																					// duration of whole sequence

		sequence.SetLoops(4, LoopType.Yoyo);

	}
}
