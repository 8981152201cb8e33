using System.Timers;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// No members.
/// </summary>
public class PiantaBehaviour : MonoBehaviour
{
}
