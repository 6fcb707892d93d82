using UnityEngine;

public class FS_Start : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only sets the Animator's "stop" flag; the controller's transitions decide what happens.
	/// </summary>
	public void stop(){
		GetComponent<Animator> ().SetBool ("stop", true);
	}
}
