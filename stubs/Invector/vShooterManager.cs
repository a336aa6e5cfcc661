// Stand-in for Invector: the robot's shooter, holding the weapon in its right hand.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vShooterManager : MonoBehaviour
    {
        public GameObject rightWeapon;

        public void SetRightWeapon(GameObject weapon)
        {
            rightWeapon = weapon;
        }

        public void Unequip()
        {
            rightWeapon = null;
        }
    }
}
