using UnityEngine;

public class KeriScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Clears "isPlaying" so the Animator can leave its playing state.
	/// </summary>
	public void AnimFinished(){
		GetComponent<Animator> ().SetBool ("isPlaying", false);
	}
}
