// Stand-in for DOTween's enums (DG.Tweening): loop types, eases and log levels.
namespace DG.Tweening
{
    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    // OutQuad is DOTween's default ease.
    public enum Ease
    {
        Linear,
        OutQuad,
        OutElastic,
    }

    public enum LogBehaviour
    {
        ErrorsOnly,
    }
}
