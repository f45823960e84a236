/*
 * Leaves the loading scene for Title as soon as the ad SDK reports its first load, or after three
 * seconds, whichever happens first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using System;

public class Loading : MonoBehaviour {

    private AsyncOperation async;

    [SerializeField]
    private Slider slider;
    private bool isFirst = false;

    // Use this for initialization
    void Start () {

        StartCoroutine(DelayMethod(3.0f, () => {
            Debug.Log("アドモブ初期化待ち：規定時間経過");
            SceneController.Instance.ChangeScene("Title");
            // Destroying this component stops Update, so the scene change is not requested again
            // on later frames.
            Destroy (this);
        }));
    }

    // Update is called once per frame
    void Update () {
        if(AdMob.Instance._isFirstLoaded){
            Debug.Log("アドモブ初期化待ち：正常終了");
            SceneController.Instance.ChangeScene("Title");
            // Destroying the component also ends the pending timeout coroutine, so the scene
            // change is requested only once.
            Destroy(this);
        }
    }

    void FixedUpdate(){
    }

    IEnumerator DelayMethod(float waitTime, Action action)
    {
        yield return new WaitForSeconds(waitTime);
        action();
    }

}
