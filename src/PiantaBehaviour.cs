/*
 * A component class that declares no fields or methods.
 */
using System.Timers;
using UnityEngine;
using UnityEngine.UI;

public class PiantaBehaviour : MonoBehaviour
{
}
