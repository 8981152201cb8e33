/*
 * Holds two bullet objects, a start transform, a sound source and a static isNatural flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Shooter_Player : MonoBehaviour
{
    public GameObject naturalBullet;
    public GameObject neonBullet;
    public Transform m_Inizio;
    public static bool isNatural;
    public AudioSource sparoSound;
}
