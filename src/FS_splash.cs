using UnityEngine;

public class FS_splash : MonoBehaviour {
	private bool m_is_second = false;
	private Animator m_my_animator;
	// Use this for initialization
	void Start () {
		// One of the two splash variants is picked once per object, "second" about 49% of the
		// time.
		m_is_second = Random.Range (0, 100) > 50;
	}
	
	// Update is called once per frame
	void Update () {
		// The Animator is fetched lazily, and the flag is re-sent every frame.
		if (m_my_animator == null) {
			m_my_animator = GetComponent<Animator>();
		}
		m_my_animator.SetBool ("isSecond", m_is_second);
	}

	public void KillMe(){
		Destroy (gameObject);
	}
}
