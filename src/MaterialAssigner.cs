using UnityEngine;

/// <summary>
/// Marks a unit model placed in the scene by hand.
/// </summary>
public class MaterialAssigner : MonoBehaviour
{
}
