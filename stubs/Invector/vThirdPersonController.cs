// Stand-in for Invector: the robot's controller, holding its health.
using UnityEngine;

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public float currentHealth = 100;
        public float maxHealth = 100;
    }
}
