using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;
   

    void Start()
    {
        // Create a sequence and set a few parameters on it
        // Then:
        // - Append MoveY (not relative: will go from current to 2)
        // - Join a Rotate to the MoveY
        // - Append a ScaleY (which will start after the two Joined tweens
        //   and not from current but from DOScale's end value)
        // - Insert a MoveX (which will start moving sideways at the same time
        //   as the first tween)
        Sequence s = DOTween.Sequence();
        s.Append(target.DOMoveY(2, 1));
        s.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        s.Append(target.DOScaleY(0.2f, 1));
        s.Insert(0, target.DOMoveX(4, s.Duration()).SetRelative());
        s.SetLoops(4, LoopType.Yoyo);
    }
}
