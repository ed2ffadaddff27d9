using UnityEngine;

/// <summary>
/// A marker on the minimap. Drawing it is the minimap's work; this holds only whether it shows.
/// </summary>
public class MapMarker : MonoBehaviour
{
    public bool isActive;
}
