/*
 * When an Enemy enters this trigger, it randomly decides whether that enemy starts climbing the
 * assigned path, with the odds rising with difficulty.
 */
using UnityEngine;

public class PathTrigger : MonoBehaviour {

	public GameObject m_path;
	private SpawnEnemies m_spawner_script;

	private int m_percent_that_follow_path = 80;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_spawner_script == null) {
			m_spawner_script = GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<SpawnEnemies>();
		}
	}

	void OnTriggerEnter2D(Collider2D a_other){
		// Errors such as a missing component are logged rather than thrown.
		try{
		GameObject l_game_object = a_other.gameObject;
		if(l_game_object.tag == "Enemy"){
			int l_random_number = UnityEngine.Random.Range(0, 100);
			int l_threshold = m_percent_that_follow_path;
			if(m_spawner_script != null){
				// make it more difficult when level increases
				l_threshold = l_threshold - m_spawner_script.DifficultyLevel;
			}
			// Range(0,100) yields 0 to 99 and the threshold is 80 minus difficulty. Difficulty 0
			// gives a 20% chance and difficulty 30 gives 50%.
			if(l_random_number >= l_threshold){
				BoyEnemyScript l_script = (BoyEnemyScript)a_other.gameObject.GetComponent("BoyEnemyScript");
				PathDefinition l_path_script = (PathDefinition)m_path.GetComponent("PathDefinition");
				l_script.StartFollowingPath(l_path_script);
			}
		}
		}catch(System.Exception l_e){
			Debug.LogError("ON TRIGGER LADDER -> ERROR -> " + l_e.Message);
		}
	}
}
