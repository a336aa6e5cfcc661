/*
 * A public hook that deactivates the GameObject this component is attached to.
 */
using UnityEngine;

public class GameObjectSetActiveFalse : MonoBehaviour {

	public void DisableThis(){
		gameObject.SetActive (false);	
	}
}
