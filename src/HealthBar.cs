/*
 * Wraps a UI slider: SetMaxHealth sets the range and fills it, SetHealth only moves the value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    public Slider slider;

    public void SetMaxHealth(float health)
    {
        slider.maxValue = health;
        slider.value = health;

    }

    public void SetHealth(float health)
    {
        slider.value = health;
    }
}
