using UnityEngine;

/// <summary>
/// The frame update does nothing.
/// </summary>
public class BrightnessSlider : MonoBehaviour
{
    // Update is called once per frame
    private void Update()
    {

    }
}
