using UnityEngine;
using System.Collections;

/// <summary>
/// Marks the deer spawner of the level; DeerMovement looks it up.
/// </summary>
public class SpawnerStartLevel : MonoBehaviour
{
}
