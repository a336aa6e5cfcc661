// Stand-in for HWR Weapon System: fires the launcher of one of its weapons.
using UnityEngine;

namespace HWRWeaponSystem
{
    public class WeaponController : MonoBehaviour
    {
        public GameObject[] WeaponLists;

        public void LaunchWeapon(int index)
        {
            WeaponLists[index].GetComponent<WeaponLauncher>().Shoot();
        }
    }
}
