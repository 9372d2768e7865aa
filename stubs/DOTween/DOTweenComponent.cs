// Stand-in for DOTween's DOTweenComponent (DG.Tweening): the object DOTween adds to the scene on first use,
// whose Update plays every tween by the frame's Time.deltaTime.
using UnityEngine;

namespace DG.Tweening
{
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            DOTween.Update(Time.deltaTime);
        }

        void OnDestroy()
        {
            DOTween.DriverDestroyed();
        }
    }
}
