/*
 * Loads scenes in three ways: a static load that replaces the current scenes, an additive async
 * load run as a coroutine on this singleton, and a helper that delays a callback until at least
 * one world part is in scope. The coroutines stop if this object is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoSingleton<SceneLoader>
{

    public static void LoadScene(string name)
    {
        SceneManager.LoadScene(name);
    }

    public void LoadSceneAsync(string name)
    {
        StartCoroutine(LoadSceneAsyncIEnumerator(name));
    }

    IEnumerator LoadSceneAsyncIEnumerator(string name)
    {
        H.print("Loading " + name);
        // The load is additive, so scenes already loaded stay loaded; yielding the operation
        // resumes the coroutine once loading finishes.
        AsyncOperation async = SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
        yield return async;
        H.print("Loading complete");
    }


    internal void UnLoadSceneAsync(string sceneName, List<string> LoadedScenes)
    {
        StartCoroutine(UnLoadSceneAsyncIEnumerator(sceneName, LoadedScenes));
    }

    IEnumerator UnLoadSceneAsyncIEnumerator(string name, List<string> LoadedScenes)
    {
        H.print("UnLoading " + name);

        yield return SceneManager.UnloadSceneAsync(name);
        H.print("UnLoading complete");
    }


    public void EnqueueActionUntilFirstSceneIsLoaded(System.Action action)
    {
        StartCoroutine(WaitUntilSceneIsLoaded(action));
    }

    private IEnumerator WaitUntilSceneIsLoaded(System.Action action)
    {
        //wait until one world scene is loaded (the main scene, and other scenes do not count)
        while (WorldSceneLoader.WorldPartInScope.Count == 0)
        {
            yield return new WaitForSeconds(.1f);
        }

        //call back
        action.Invoke();
    }
}
