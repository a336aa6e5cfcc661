/*
 * Camera follow run in LateUpdate, after targets have moved. Each frame it eases its yaw toward
 * the target's yaw, and its height toward the target's height plus height. Its horizontal position
 * is not smoothed: it is placed exactly distance units behind the target along the eased yaw, and
 * then it looks at the target.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {

        [SerializeField] private Transform target;

        /// <summary>
        /// Both dampings default to 0, which freezes yaw and height until they are set in the
        /// inspector.
        /// </summary>
        [SerializeField] private float rotationDamping;

        [SerializeField] private float heightDamping;

        [SerializeField] private float distance = 10.0f;

        [SerializeField] private float height = 5.0f;

        private void Start()
        {
        }

        private void LateUpdate()
        {
            if (!target)
            {
                return;
            }

            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;


            // Damping times deltaTime is the lerp fraction; with rotationDamping 3 at 60 fps,
            // about 5% of the remaining angle closes each frame. LerpAngle turns the short way
            // across 360.
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);


            transform.position = target.position;
            transform.position -= currentRotation * Vector3.forward * distance;


            transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
            transform.LookAt(target);
        }
    }
}
