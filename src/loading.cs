/*
 * Starts loading "GamePlay" in the background with activation held, then releases it after a fixed
 * five seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loading : MonoBehaviour {

    AsyncOperation async;
    // Use this for initialization
    void Start () {
        // The coroutine runs up to its first yield right away, so async is set long before
        // ActivateScene fires.
        StartCoroutine("load");
        Invoke("ActivateScene",5);
    }

    IEnumerator load()
    {
         async = SceneManager.LoadSceneAsync("GamePlay");
         async.allowSceneActivation = false;
        
        // With activation held, the operation does not finish, so this wait lasts until
        // ActivateScene releases it.
        yield return async;
    }

    public void ActivateScene()
    {
        async.allowSceneActivation = true;
    }
}
