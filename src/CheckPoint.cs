/*
 * Marks checkpoints and sets how they look: each instance swaps its renderer material between
 * active and inactive. On Start, each instance refills a static list shared by all checkpoints.
 * GetActiveCheckPointPosition walks that list and returns the position of the first activated
 * checkpoint.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    public bool Activated = false;
    public static GameObject[] CheckPointsList;
    public Material ActiveMaterial;
    public Material InactiveMaterial;

    void Start()
    {
        // Registers the checkpoints of the scene, all objects tagged "CheckPoint", when it starts.
        CheckPointsList = GameObject.FindGameObjectsWithTag("CheckPoint");
    }

    public void setMaterial(bool state)
    {
        GetComponent<Renderer>().material = state ? ActiveMaterial : InactiveMaterial;
    }

    public static Vector3 GetActiveCheckPointPosition()
    {
        if (CheckPointsList != null)
        {
            foreach (GameObject cP in CheckPointsList)
            {
                CheckPoint checkpointClass = cP.gameObject.GetComponent<CheckPoint>();
                if (checkpointClass.Activated == true)
                {
                    return cP.transform.position;
                }
            }
        }
        // Returned when the list was never filled or when no checkpoint is activated.
        return Vector3.zero;

        
    }
}
