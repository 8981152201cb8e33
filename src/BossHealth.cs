/*
 * Plays the boss hit sequence. Damage starts Animate, which flashes the CheckPoint material on the
 * third child off and on twice and sets BoosBehaviour.CanCloseEye partway through. After 0.6
 * seconds Damage hides the first child and activates that checkpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossHealth : MonoBehaviour
{
    public IEnumerator Damage()
    {
        StartCoroutine(Animate());

        yield return new WaitForSeconds(0.6f);
        gameObject.transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.GetComponent<CheckPoint>().Activated = true;
    }

    public IEnumerator Animate()
    {
        transform.GetChild(2).gameObject.GetComponent<CheckPoint>().setMaterial(false);
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(2).gameObject.GetComponent<CheckPoint>().setMaterial(true);
        yield return new WaitForSeconds(0.5f);
        // Set about 0.6 s after Animate starts, close to when Damage hides the first child.
        BoosBehaviour.CanCloseEye = true;
        transform.GetChild(2).gameObject.GetComponent<CheckPoint>().setMaterial(false);
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(2).gameObject.GetComponent<CheckPoint>().setMaterial(true);
    }
}
