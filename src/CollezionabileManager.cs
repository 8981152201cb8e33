/*
 * Counts picked-up collectables in PlayerPrefs under the key Collectable. SetCollectable adds one
 * to the stored count and then removes this object from the scene, and GetCollectable reads the
 * count back.
 */
using System.Collections;
using UnityEngine;

public partial class CollezionabileManager : MonoBehaviour {
    public int GetCollectable ()
    {
        if (PlayerPrefs.GetInt("Collectable") != null)
            return PlayerPrefs.GetInt("Collectable");
        else
            PlayerPrefs.SetInt("Collectable", 0);
            return PlayerPrefs.GetInt("Collectable");
    }

    public void SetCollectable()
    {
        PlayerPrefs.SetInt("Collectable", PlayerPrefs.GetInt("Collectable") + 1);
        StartCoroutine(DestroyCollectable());
    }

    IEnumerator DestroyCollectable()
    {
        // Takes the picked-up collectable out of the scene.
        Destroy(gameObject);
        yield return null;
    }
}
