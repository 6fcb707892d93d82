using UnityEngine;

public class LogoScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// These only set Animator flags; the transitions live in the controller.
	/// </summary>
	public void StopAnim(){
		GetComponent<Animator> ().SetBool ("stop", true);
	}

	public void start(){
		GetComponent<Animator> ().SetBool ("start", true);

	}
}
