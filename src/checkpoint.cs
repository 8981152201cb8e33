using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public bool Activated = false;
    public static GameObject[] CheckPointsList;
    public static Vector3 GetActiveCheckPointPosition()
    {
        // Falls back to the origin when the list is unset or nothing is active.
        if (CheckPointsList != null)
        {
            foreach (GameObject cP in CheckPointsList)
            {
                CheckPoint checkpointClass = cP.gameObject.GetComponent<CheckPoint>();
                // Returns the first active checkpoint in list order, so several active ones
                // resolve to the earliest.
                if (checkpointClass.Activated == true)
                {
                    return cP.transform.position;
                }
            }
        }
        return new Vector3(0,0,0);

        
    }
}
