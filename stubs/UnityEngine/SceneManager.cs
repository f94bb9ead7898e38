// Stand-in for the engine: scene loading, from the scenes the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

    // Destroys the scene's objects, then builds the named scene and wakes it
    public static void LoadScene(string sceneName)
    {
        foreach (GameObject g in GameObject.all.ToArray())
        {
            g.Kill();
        }
        scenes[sceneName]();
        Loop.AwakeNew();
    }
}
