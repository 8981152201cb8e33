/*
 * Switches colliders on the child named GFX_Certe_Piante2 under the third child, turning its box
 * collider off and its capsule collider on.
 */
using UnityEngine;

public class Changeable : MonoBehaviour
{
    public void changeCollider() //metodo utilizzato per eliminare il collider dell'handler
    {
        gameObject.transform.GetChild(2).Find("GFX_Certe_Piante2").GetComponent<BoxCollider2D>().enabled = false;
        gameObject.transform.GetChild(2).Find("GFX_Certe_Piante2").GetComponent<CapsuleCollider2D>().enabled = true;
    }
}
