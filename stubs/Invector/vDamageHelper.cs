// Stand-in for Invector: takes a hit's damage off the controller on the object or a parent.
using Invector.CharacterController;
using UnityEngine;

namespace Invector.EventSystems
{
    public static class vDamageHelper
    {
        public static void ApplyDamage(GameObject receiver, vDamage damage)
        {
            vThirdPersonController controller = receiver.transform.GetComponentInParent<vThirdPersonController>();
            if (controller != null)
            {
                controller.currentHealth -= damage.damageValue;
            }
        }
    }
}
