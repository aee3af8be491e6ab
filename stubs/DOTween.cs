// Stand-in for DOTween (DG.Tweening): only the delayed call the scripts use, timed by the frame loop
// of the engine stand-in.
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public static class DOVirtual
    {
        /// <summary>Calls back once, when delay seconds of the frame loop's time have passed.</summary>
        public static void DelayedCall(float delay, TweenCallback callback) => Engine.After(null, delay, () => callback());
    }
}
