/*
 * Relays animation-event calls to the SpawnEnemies script, which Update finds by tag, so those
 * calls need at least one Update to have run first.
 */
using UnityEngine;

public class FadeInSCript : MonoBehaviour {

	public AudioClip m_sound_evil_laugh;
	private SpawnEnemies m_spawner_script;
	private SoundEngine m_sound_engine;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_spawner_script == null) {
			m_spawner_script = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<SpawnEnemies>();
		}

	}

	public void showFinishedLayer(){
		m_spawner_script.showFinishedLayer ();
	}

	/// <summary>
	/// Switches the Animator straight to the finishing state.
	/// </summary>
	public void FadeInStopped(){
		GetComponent<Animator> ().Play ("AnimStartToFinishGame");
	}

	public void FinishGame(){
		m_spawner_script.finishGame ();
	}

	public void showHighScoreScreen(){
		m_spawner_script.showHighScoreScreen ();
	}

	public void playEvilLaugh(){
		audio.clip = m_sound_evil_laugh;
		audio.Play ();
	}
}
