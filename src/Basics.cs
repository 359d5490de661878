/*
 * Moves two cubes by (-2, 2, 0) over one second and back, endlessly; cubeA uses DOMove and cubeB a
 * generic getter/setter tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {

	public Transform cubeA;
	public Transform cubeB;

	void Start () {
		DOTween.Init(false,true, LogBehaviour.ErrorsOnly);
			//Quick tweening using position.DoMove
			cubeA.DOMove(new Vector3(-2f, 2f, 0), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);

			//uses transform.position to tween
			DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);

		}
	}
