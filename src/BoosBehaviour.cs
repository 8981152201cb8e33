using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoosBehaviour : MonoBehaviour
{
    public static bool CanCloseEye = false;     //boolean per indicare quando l'occhio è chiudibile

    public IEnumerator closeEye()
    {
        // Waits until BossHealth.Animate sets the static flag, then resets it for the next fight.
        yield return new WaitUntil(() => CanCloseEye == true);
        CanCloseEye = false;

        this.GetComponent<Animator>().Play("BocheBossAnimation", -1, 0f);

        // Relies on child order: the fourth child is hidden before this object is deactivated.
        gameObject.transform.GetChild(3).gameObject.SetActive(false);

        this.gameObject.SetActive(false);

        // Coroutine timing depends on the runner staying active.
        yield return new WaitForSeconds(1.1f);
        destroyPlatforms();
    }

    public void destroyPlatforms()
    {
        // Removes the first child of the parent's second child, so sibling order must stay fixed.
        Destroy(gameObject.transform.parent.GetChild(1).GetChild(0).gameObject);
    }
}
