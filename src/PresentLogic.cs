using UnityEngine;

public class PresentLogic : MonoBehaviour {
	private bool m_is_dead = false;
	private int m_destroy_counter = 0;
	private Animator m_my_animator;
	// Use this for initialization
	void Start () {
		m_my_animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (m_is_dead) {
			m_my_animator.SetBool("isDead", true);
			// This counts frames, not time. The object is destroyed on the 102nd frame after
			// PresentDestroy, so the delay depends on frame rate.
			if(m_destroy_counter > 100){// wait 1 second before we destroy
				Destroy (gameObject);
			}
			m_destroy_counter +=1;
		}
	}

	public void PresentDestroy(){
		// The guard makes repeat calls harmless; the sound plays only once.
		if (!m_is_dead) {
			m_is_dead = true;
			audio.Play ();
			transform.rigidbody2D.velocity = Vector2.zero;
			transform.rigidbody2D.isKinematic = true;
			// don't destroy imidiatly
		}
	}
	
}
