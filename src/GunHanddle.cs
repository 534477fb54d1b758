using UnityEngine;

/// <summary>
/// The player's gun holder. FPSInputController only gets it from its object.
/// </summary>
public class GunHanddle : MonoBehaviour
{
}
