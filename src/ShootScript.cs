/*
 * Switches a weapon controller between two firing modes and shows the matching sprite. While the
 * isshoot flag is set, Update fires every frame in the current mode.
 */
using UnityEngine;
using UnityEngine.UI;
using HWRWeaponSystem;

public class ShootScript : MonoBehaviour {
    public WeaponController weapon;
    public Sprite[] gunSprites;
    public Image gunChangeImage;
    bool missileSHoot;
    public bool isshoot;

    /// <summary>
    /// missileSHoot starts false, so this first toggle selects missile mode and sprite 0.
    /// </summary>
    void Start()
    {
        //changeGun
        SwitchWeapon();
    }

    public void SwitchWeapon()
    {
        // Each call flips the mode, and gunSprites needs at least two entries.
        missileSHoot = !missileSHoot;
        if (missileSHoot)
        {

            gunChangeImage.sprite = gunSprites[0];
        }
        else
        {
            gunChangeImage.sprite = gunSprites[1];
        }
    }

    void Update()
    {
        if (isshoot)
        {
            Shoot();
        }
    }

    public void Shoot()
    {
        // Missile mode launches slot 0; the other mode launches slots 1 and 2 together in the same
        // frame.
        if (missileSHoot)
        {
            weapon.LaunchWeapon(0);
        }
        else if (!missileSHoot)
        {
            weapon.LaunchWeapon(1);
            weapon.LaunchWeapon(2);
        }
    }

    /// <summary>
    /// Sets the flag that Update reads each frame; firing continues until it is set false.
    /// </summary>
    public void DoShoot(bool value)
    {
        isshoot = value;
    }
}
