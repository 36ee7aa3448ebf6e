/*
 * Loads a scene by name and logs the name of each scene Unity reports as loaded.
 */
using UnityEngine;

public class SceneLoaderView : MonoBehaviour
{
    public void loadScene(string scene)
    {
       
        Application.LoadLevel(scene);
    }

    void OnLevelWasLoaded(int level)
    {
        Debugger.Log("Level Loaded : " + SceneUtil.scenes[level]);
    }
}
