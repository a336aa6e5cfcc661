// Stand-in for Malbers Animations: the lion's animal controller, holding its life.
using UnityEngine;

namespace MalbersAnimations
{
    public class Animal : MonoBehaviour
    {
        public bool Attack1;
        public float life = 100;
        public int groundSpeed;

        public void getDamaged(Vector3 hitPoint, Vector3 attackerPosition, float amount)
        {
            life -= amount;
        }
    }
}
