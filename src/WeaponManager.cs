/*
 * Switches the active weapon with the mouse wheel: scrolling up selects the previous entry and
 * down the next, wrapping at both ends, and only the selected GameObject stays active.
 */
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    [SerializeField] GameObject[] weapons;
    [SerializeField] private int currentWeaponIndex = 0;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float scrollInput = Input.GetAxis("Mouse ScrollWheel");
        if (scrollInput > 0f)
        {
            SwitchToPreviousWeapon();
        }
        else if (scrollInput < 0f)
        {
            SwitchToNextWeapon();
        }
    }

    private void SwitchToNextWeapon()
    {
        // Wraps forward with modulo, e.g. with 3 weapons index 2 becomes 0.
        currentWeaponIndex = (currentWeaponIndex + 1) % weapons.Length;
        SwitchToWeapon(currentWeaponIndex);
    }

    private void SwitchToPreviousWeapon()
    {
        // Wraps backward by hand because C# % keeps the sign, e.g. 0 goes to -1 and then to Length
        // - 1.
        currentWeaponIndex--;
        if (currentWeaponIndex < 0)
        {
            currentWeaponIndex = weapons.Length - 1;
        }
        SwitchToWeapon(currentWeaponIndex);
    }

    private void SwitchToWeapon(int weaponIndex)
    {
        for (int i = 0; i < weapons.Length; i++)
        {

            if (i == weaponIndex)
            {
                weapons[i].SetActive(true);
            }
            else
            {
                weapons[i].SetActive(false);
            }

        }
        currentWeaponIndex = weaponIndex;
    }

}
