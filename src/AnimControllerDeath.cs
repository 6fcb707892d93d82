using UnityEngine;

/// <summary>
/// Only forwards the fade-in request to the SpawnEnemies on the object tagged "EnemySpawner".
/// </summary>
public class AnimControllerDeath : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void StartFadeInAnim(){
		GameObject.FindGameObjectWithTag ("EnemySpawner").GetComponent<SpawnEnemies> ().StartFadeInAnim ();
	}
}
