// Stand-in for the ad service's rewarded videos. It answers that no video is ready and none was
// watched; only a test's own call may set these otherwise.
using System;

public static class MyAD
{
    public static bool videoReady, videoWatched;

    public static bool IsVideoReady(string placement) => videoReady;

    /// <summary>Calls back with whether the video was watched.</summary>
    public static void OpenVideo(string placement, Action<bool> onClosed) => onClosed(videoWatched);
}
