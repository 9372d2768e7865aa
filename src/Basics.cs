using UnityEngine;
using DG.Tweening;

/// <summary>
/// Demonstrates two ways to tween a Transform, both relative and looping forever.
/// </summary>
public class Basics : MonoBehaviour
{
    public Transform cubeA; // moves with a Transform shortcut
    public Transform cubeB; // moves with a standard tween

    void Start()
    {
        // DOTween has to be initialized before anything else and can be set-up in various ways
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Shortcut tween with relative movement and an infinite yoyo loop
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // To Cube B instead we apply the position manually using a function
        DOTween.To(()=>cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
            .SetRelative() // Optional: transforms <newValue> from relative to absolute, adding it to the starting value
            .SetLoops(-1, LoopType.Yoyo); // Optional: sets infinite yoyo loop
    }
}
