/*
 * On start, initializes DOTween and moves cubeA by an offset and back again, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;

    void Start()
    {
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        cubeA.DOMove(new Vector3(-1, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
