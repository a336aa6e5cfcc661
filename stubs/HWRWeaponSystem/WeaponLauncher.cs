// Stand-in for HWR Weapon System: a weapon that logs its firing.
using UnityEngine;

namespace HWRWeaponSystem
{
    public class WeaponLauncher : MonoBehaviour
    {
        public bool ShowHUD;

        public void Shoot()
        {
            Debug.Log("WeaponLauncher.Shoot " + name);
        }
    }
}
