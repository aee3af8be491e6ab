using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class NewGame
{
    // Own PlayerPrefs, no video, a reset loop and the example's scene, before its first frame.
    public static Scene Build()
    {
        PlayerPrefs.path = Path.GetTempFileName();
        MyAD.videoReady = MyAD.videoWatched = false;
        Engine.Reset();
        return Scene.Build();
    }
}
