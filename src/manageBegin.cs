/*
 * On start, waits 1.5 seconds of real time and then hides the transition object. Real time keeps
 * the delay running even when the time scale is zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class manageBegin : MonoBehaviour
{
    public Hearth transition;

    void Start()
    {
        StartCoroutine(soloPerTransizione());
    }

    IEnumerator soloPerTransizione()
    {
        yield return new WaitForSecondsRealtime(1.5f);
        transition.setActivation(false);
    }
}
