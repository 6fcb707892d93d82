/*
 * Plays game-wide effects on one shared AudioSource, so each new clip replaces the one playing.
 * Flags make the dying and explosion sounds play once, and the explosion also silences later
 * tremble requests.
 */
using UnityEngine;

public class SoundEngine : MonoBehaviour {
	public AudioClip m_sound_tremble;
	public AudioClip m_sound_santa_death;
	public AudioClip m_sound_explosion;
	private bool m_played_santa_is_dying = false;
	private bool m_stop_tremble = false;
	private bool m_played_explosion = false;
	public AudioClip[] m_ouches = new AudioClip[4];
	// Use this for initialization
	void Start () {
		audio.volume = 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void playTrembleSound(){
		if (m_stop_tremble) {
			return;
		}
		audio.clip = m_sound_tremble;
		audio.loop = true;
		audio.Play ();
	}

	/// <summary>
	/// Ouches stop once the dying sound has played. The integer Range excludes its maximum, so
	/// every array index is possible.
	/// </summary>
	public void PlayOuchSound(){
		if (!m_played_santa_is_dying) {
			int l_random_num = UnityEngine.Random.Range (0, m_ouches.Length);
			AudioClip l_random_clip = m_ouches [l_random_num];
			audio.clip = l_random_clip;
			audio.loop = false;
			audio.Play ();
		}
	}

	public void playSantaIsDyingSound(){
		if (!m_played_santa_is_dying) {
			m_played_santa_is_dying = true;
			audio.clip = m_sound_santa_death;
			audio.loop = false;
			audio.Play ();
		}
	}

	/// <summary>
	/// Setting m_stop_tremble here makes later playTrembleSound calls return without playing.
	/// </summary>
	public void playExplosion(){
		if (!m_played_explosion) {
			m_played_explosion = true;
			m_stop_tremble = true;
			audio.Stop ();
			audio.loop = false;
			audio.clip = m_sound_explosion;
			audio.Play ();
		}
	}
}
