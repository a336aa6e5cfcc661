/*
 * Steers a Rigidbody missile toward a target Transform and handles its trigger hits. SetTarget
 * supplies the Rigidbody and the target; until it runs, FixedUpdate does nothing. A hit on a plane
 * during a cut scene, or on a bomb target, spawns an explosion that is destroyed after two
 * seconds.
 */
using UnityEngine;

public class MessileScript : MonoBehaviour
{

		public GameObject explossionPrefab;
		public float missileVelocity = 100f;
		public float turn = 20f;

		private Rigidbody homingMissile;
		Transform target;
		private Vector3 targetPosition;
		private Transform missileParent;
	
		public void SetTarget (Transform t)
		{
		target = t;
				missileParent = transform.parent;
				homingMissile = GetComponent<Rigidbody> (); 
				targetPosition = target.position;
		}


		void FixedUpdate ()
		{
		if (target == null || homingMissile == null) {
					return;
		}
				targetPosition = target.position;
				// Speed is reapplied each step along the nose, so only the rotation below curves
				// the path.
				homingMissile.velocity = transform.forward * missileVelocity;
	
				Quaternion missilerotation = Quaternion.LookRotation (targetPosition - transform.position);
				// Turning is capped at turn degrees per physics step, so a lower value widens the
				// arc.
				homingMissile.MoveRotation (Quaternion.RotateTowards (transform.rotation, missilerotation, turn));
		}

		void OnEnable ()
		{

		}

		void OnDisable ()
		{

		}


		void MissileHitFun ()
		{
			
		}

		void OnTriggerEnter (Collider other)
		{
				if (other.gameObject.transform.parent != null && other.gameObject.transform.parent.CompareTag ("Plane") && CutSceneManager.Instance.isCutScene) {
					// The collider's grandparent has its child 0 hidden, its child 1 shown and its
					// Rigidbody removed, and the missile is destroyed after 10 seconds.
					GameObject o = other.gameObject.transform.parent.parent.gameObject;
					o.transform.GetChild (0).gameObject.SetActive (false);
					Destroy (o.GetComponent<Rigidbody> ());
					o.transform.GetChild (1).gameObject.SetActive (true);
					GameObject s = Instantiate (explossionPrefab, transform.position, Quaternion.identity);
					Destroy (s, 2f);
					Destroy (other.GetComponentInParent<CameraMover> ());
					CutSceneManager.Instance.isCutScene = false;
					target = null;
					CutSceneManager.Instance.ChangeCamera (0, 1);
					Destroy (gameObject, 10);
				}
		if (other.gameObject.CompareTag ("BombTarget")) {
			GameObject s = Instantiate (explossionPrefab, transform.position, Quaternion.identity);
			Destroy (s, 2f);
			Destroy(gameObject);
		}
		}
	
}
