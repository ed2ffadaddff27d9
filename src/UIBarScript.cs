using UnityEngine;

/// <summary>
/// The health bar. Its fill runs from 0 (empty) to 1 (full).
/// </summary>
public class UIBarScript : MonoBehaviour
{
    public float fill = 1;

    public void UpdateValue(int value, int maxValue)
    {
        fill = (float)value / maxValue;
    }
}
