/*
 * Drives one enemy each frame, in one of two exclusive modes: climbing a PathDefinition, where the
 * body is kinematic and the transform is stepped along path points, or physics movement, where an
 * enemy stopped too long picks the nearer spawner boundary and waits for ForceJump to launch it.
 * The SpawnEnemies script is looked up lazily in Update, and the path, jump and animator code
 * dereference it without a check. After movement, each frame updates the facing and the Animator
 * flags. Once startKillProcedure marks the enemy dead, frames are counted before the spawner is
 * asked to remove it. SantaIsDead freezes all behaviour.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoyEnemyScript : MonoBehaviour {
	private bool m_is_debug = false;
	/// <summary>
	/// handleMovement raises m_stopped_frames_count while velocity is exactly zero, and only
	/// ForceJump resets it. From 0 it reaches 11 after eleven stopped frames, so
	/// gotoTowardsNearestEar first runs on the twelfth.
	/// </summary>
	private int m_max_stopped_frames_count = 10;
	private int m_stopped_frames_count = 0;
	private SpawnEnemies m_spawner_script;
	private FollowPath m_follow_path;
	private Animator m_my_animator;
	
	/// <summary>
	/// None means no horizontal change since the last frame, and such frames keep the current
	/// facing.
	/// </summary>
	private enum FacingDirection{
		None,
		Left,
		Right
	}
	
	public GameObject m_head;
	public AudioClip m_sound_dead;
	public AudioClip m_sound_jump;
	public AudioClip m_sound_climb;
	
	
	public float Speed = 1f;
	public float MaxDistanceToGoal = .1f;
	public FollowType Type = FollowType.MoveTowards;
	public PathDefinition Path;
	
	IEnumerator<Transform> m_currentPoint;
	private bool m_is_following_path = false;
	private bool m_is_dead = false;
	/// <summary>
	/// Removal is requested on each frame once this counter passes 100, which is the 102nd dead
	/// frame, so the delay depends on frame rate.
	/// </summary>
	private int m_is_dead_counter = 0;
	private bool m_played_dead_sound = false;
	private Vector2 m_previous_position = Vector2.zero;
	private FacingDirection m_current_direction = FacingDirection.Left;
	
	private bool m_is_preparing_to_jump = false;
	private bool m_is_about_to_jump_to_the_right = false;
	/// <summary>
	/// handleShouldStop compares this against squared speed, so 2 means a speed below about 1.41.
	/// </summary>
	private float m_lowest_speed_x = 2.0f;
	private  bool m_is_santa_dead = false;
	
	private bool m_has_set_deathAnim_type = false;
	private bool m_is_second_anim = false;
	
	// Use this for initialization
	void Start () {
		audio.volume = 0.5f;
		m_my_animator = GetComponent<Animator> ();
		audio.enabled = true;
	}
	// Update is called once per frame
	void Update () {
		
		// The lookup repeats every frame until the spawner is found. It must come before
		// followPath and fixAnimationState, which use the spawner.
		if (m_spawner_script == null) {
			m_spawner_script = GameObject.FindGameObjectWithTag ("EnemySpawner").GetComponent<SpawnEnemies> ();
		}
		
		
		
		if (m_is_following_path) {
			followPath ();
		} else {
			handleMovement ();
		}
		// Facing and animator run after movement so they see this frame's position.
		determineFacingDirectionAndFixIfNeeded ();
		fixAnimationState ();
		
		if (m_is_dead) {
			m_is_following_path = false;
			// A dead enemy is held still every frame, whichever movement branch ran above.
			stop ();
			if (m_is_dead_counter > 100){ // wait 1 second before we destroy
				m_spawner_script.killEnemyTheRightWay(gameObject);
			}
			m_is_dead_counter += 1;
		}
	}

	
	void OnGUI(){
	}
	
	void jumpLeftOrRight(bool a_jumpRight){
		m_is_about_to_jump_to_the_right = a_jumpRight;
	}
	/// <summary>
	/// Uses the side stored by gotoTowardsNearestEar, clears the preparing flag the animator reads,
	/// and resets the stop counter so counting starts again.
	/// </summary>
	public void ForceJump(){
		m_is_preparing_to_jump = false;
		playJumpSound ();
		rigidbody2D.AddForce (getJumpForceDirection(m_is_about_to_jump_to_the_right), ForceMode2D.Impulse);
		m_stopped_frames_count = 0;
	}
	
	private void stop(){
		rigidbody2D.velocity = Vector2.zero;
		rigidbody2D.rotation = 0;
	}
	
	/// <summary>
	/// Compares squared distances to the spawner's two boundary objects, and a tie picks the left.
	/// This runs on every stopped frame past the limit until ForceJump fires.
	/// </summary>
	private void gotoTowardsNearestEar(){
		// go jump towards the nearest ear
		if (m_spawner_script != null) {
			GameObject l_left_ear = m_spawner_script.m_left_boundary;
			GameObject l_right_ear = m_spawner_script.m_right_boundary;
			float l_left_dist = (this.transform.position - l_left_ear.transform.position).sqrMagnitude;
			float l_right_dist = (this.transform.position - l_right_ear.transform.position).sqrMagnitude;
			// now determine which ear we are closer to
			m_is_preparing_to_jump = true;
			if(l_left_dist > l_right_dist){
				// right ear is closer
				jumpLeftOrRight(true);
			}else{
				jumpLeftOrRight(false);
			}
		}
	}
	
	/// <summary>
	/// Uses exact equality, so any residual drift counts as moving until handleShouldStop zeroes
	/// it.
	/// </summary>
	private bool isStopped(){
		Vector2 l_velocity = rigidbody2D.velocity;
		if (l_velocity == Vector2.zero) {
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// The force is min(7, 3 + difficulty) on both axes, so the jump is always at 45 degrees. At
	/// difficulty 2 it is (5,5) or (-5,5); from difficulty 4 upward it is capped at 7.
	/// </summary>
	private Vector2 getJumpForceDirection(bool a_is_right){
		int l_jumpforce = Mathf.Min(7, (3 + m_spawner_script.DifficultyLevel));
		int l_dir_x = (a_is_right ? 1 : -1) * l_jumpforce;
		int l_dir_y = l_jumpforce;
		Vector2 l_dir = new Vector2(l_dir_x, l_dir_y);
		return l_dir;
	}
	
	/// <summary>
	/// Acts only when vertical velocity is exactly zero. For example, velocity (1.2, 0) has squared
	/// speed 1.44, below 2, so the body is stopped.
	/// </summary>
	private void handleShouldStop(){
		if (rigidbody2D.velocity.y == 0) {
			if (rigidbody2D.velocity.sqrMagnitude < m_lowest_speed_x) {
				if (m_is_debug)
					Debug.LogWarning ("Stopping ENEMY!!!");
				stop ();
			}
		}
	}
	
	private void handleMovement(){
		if (!m_is_santa_dead) {
			if (isStopped ()) {
				// we are stopped!
				if (m_stopped_frames_count > m_max_stopped_frames_count) {
					if (m_is_debug) {
						Debug.Log ("Enemy stopped for more than " + m_max_stopped_frames_count + " frames-> calling gotoTowardsNearestEar");
					}
					gotoTowardsNearestEar ();
				} else {
					if (m_is_debug) {
						Debug.Log ("Enemy stopped for frames: " + m_stopped_frames_count);
					}
					m_stopped_frames_count += 1;
				}
			} else {
				handleShouldStop ();
			}
		}
	}
	
	/// <summary>
	/// Reports a LifeDoor hit only while climbing. An object named exactly "LeftEar" counts as the
	/// left side and any other name as the right.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other){
		if (m_is_debug) {
			Debug.LogWarning("ON TRIGGER ENEMY");
		}
		if (m_is_santa_dead) {
			return; // once santa is dead he will not do anything
		}
		GameObject l_game_object = other.gameObject;
		if (l_game_object.tag == "LifeDoor"
			&& m_spawner_script != null
			&& m_is_following_path) {
			// we have reached our goal!
			
			bool l_is_right = true;
			if(l_game_object.name.Equals("LeftEar")){
				l_is_right = false;
			}
			m_spawner_script.enemyHittedLifeDoorFromOutSide(gameObject, l_is_right);
		}
	}
	
	/// <summary>
	/// m_is_dead makes repeat calls do nothing. Making the body kinematic and trigger keeps physics
	/// from moving the enemy while it waits for removal.
	/// </summary>
	public void startKillProcedure(){
		// this will be called by Holder script
		// we will spawn head -> death sound -> and destroy the object
		if (!m_is_dead) {
			playDeadSound ();
			m_is_dead = true;
			m_is_following_path = false;
			transform.rigidbody2D.isKinematic = true;
			transform.rigidbody2D.collider2D.isTrigger = true;
			GetComponent<BoxCollider2D>().isTrigger = true;
			spawn_new_head();
		}
	}
	
	private void playDeadSound (){
		if (!m_is_santa_dead 
			&& !m_played_dead_sound) {
			m_played_dead_sound = true;
			audio.loop = false;
			audio.clip = m_sound_dead;
			audio.Play ();
		}
	}
	
	private void playJumpSound (){
		audio.clip = m_sound_jump;
		audio.Play ();
	}
	
	// following path
	public void StartFollowingPath(PathDefinition a_path){
		if (m_is_santa_dead) {
			return;
		}
		Path = a_path;
		initializeFollowPath ();
	}
	
	/// <summary>
	/// Kinematic plus trigger lets followPath set the position directly without collisions pushing
	/// back.
	/// </summary>
	private void initializeFollowPath(){
		if(Path == null){
			Debug.LogError("Path cannot be null!", gameObject);
			return;
		}
		m_is_following_path = true;
		
		// play sound
		playClimbSound();
		
		rigidbody2D.isKinematic = true;
		GetComponent<BoxCollider2D>().isTrigger = true;
		transform.rigidbody2D.collider2D.isTrigger = true;
	}
	
	/// <summary>
	/// The first call only creates the enumerator and snaps to the first point, so movement starts
	/// on the next frame. With an empty path Current stays null and every later call returns early.
	/// </summary>
	private void followPath(){
		if (m_currentPoint == null) {
			m_currentPoint = Path.GetPathEnumerator();
			m_currentPoint.MoveNext();
			if(m_currentPoint.Current != null)
				transform.position = m_currentPoint.Current.position;
			return;
		}
		
		if (m_currentPoint == null || m_currentPoint.Current == null) {
			return;
		}
		if (Type == FollowType.MoveTowards) {
			var distance = GetMaxDistance();
			transform.position = Vector3.MoveTowards (transform.position, m_currentPoint.Current.position, distance);
		} else if (Type == FollowType.MoveBackwards) {
			var distance = GetMaxDistance();
			transform.position = Vector3.Lerp (transform.position, m_currentPoint.Current.position, distance);
			
		}
		
		// With the default 0.1 the squared distance must fall below 0.01 before advancing to the
		// next point.
		var distanceSquared = (transform.position - m_currentPoint.Current.position).sqrMagnitude;
		if (distanceSquared < MaxDistanceToGoal * MaxDistanceToGoal)
			m_currentPoint.MoveNext ();
	}
	
	/// <summary>
	/// For example, Speed 1 at difficulty 10 gives 3 units per second, while difficulty 30 would
	/// give 7 and is capped at 6.
	/// </summary>
	private float GetMaxDistance(){
		float l_dist = (Speed + m_spawner_script.DifficultyLevel / 5f) * Time.deltaTime;
		return Mathf.Min (6f * Time.deltaTime , l_dist);
	}
	
	private float getClimbingAnimationSpeed(){
		return 200f + m_spawner_script.DifficultyLevel*10;
	}
	
	private void fixAnimationState(){
		if (m_my_animator != null) {
			m_my_animator.SetBool("isSantaDead", m_is_santa_dead);
			if(!isDead()){
				// While climbing only isClimbing is set, so the other flags keep their last
				// values.
				if(isClimbing()){
					m_my_animator.SetBool("isClimbing", true);
				}else{
					m_my_animator.SetBool("isPreparingToJump", m_is_preparing_to_jump);
					m_my_animator.SetBool("isWalking", isWalking());
					
					m_my_animator.SetBool("isJumping", isJumping());
				}
			}else{
				// The variant is fixed once. Range(0,100) yields 0 to 99, and the values 51 to 99
				// (49 of 100) select the second animation.
				if(!m_has_set_deathAnim_type){
					m_has_set_deathAnim_type = true;
					int l_random_int = UnityEngine.Random.Range(0, 100);
					m_is_second_anim = l_random_int > 50;
				}
				m_my_animator.SetBool("isDead", true);
				m_my_animator.SetBool("isSecondAnim", m_is_second_anim);
			}
		}
	}
	
	private bool isWalking(){
		return !isStopped ();
	}
	/// <summary>
	/// Offsets the position by the sprite's bounds maximum, adding it above y = 0 and subtracting
	/// it otherwise. The enemy counts as jumping when that point is above the ground object and it
	/// is not climbing.
	/// </summary>
	private bool isJumping(){
		Sprite l_current_sprit = GetComponent<SpriteRenderer> ().sprite;
		Vector3 l_position = transform.position;
		if (l_position.y > 0) {
			l_position += l_current_sprit.bounds.max;
		} else {
			l_position -= l_current_sprit.bounds.max;
		}
		
		Vector3 l_ground_pos = m_spawner_script.m_ground.transform.position;
		if (m_is_following_path || l_position.y <= l_ground_pos.y) {
			return false;
		} else {
			return true;
		}
	}
	public bool isClimbing(){
		return m_is_following_path;
	}
	
	private bool isDead(){
		return m_is_dead;
	}
	
	private void determineFacingDirectionAndFixIfNeeded(){
		FacingDirection l_new_direction = determineDirection (m_previous_position, transform.position);
		if (m_current_direction != l_new_direction
			&& l_new_direction != FacingDirection.None) {
			m_current_direction = l_new_direction;
			// do something
			fixDirection ();
		}
		// Stored every frame, so direction reflects only the latest frame's horizontal change.
		m_previous_position = transform.position;
	}
	
	private FacingDirection determineDirection(Vector2 a_previous, Vector2 a_current){
		FacingDirection l_direction = FacingDirection.Left;
		if (a_current.x > a_previous.x) {
			l_direction = FacingDirection.Right;
		} else if (a_current.x == a_previous.x) {
			l_direction = FacingDirection.None;
		} else if (a_current.x < a_previous.x) {
			l_direction = FacingDirection.Left;
		}
		return l_direction;
	}
	
	private void fixDirection(){
		// Facing Right gives a negative x scale and Left a positive one, keeping its magnitude.
		int l_direction = m_current_direction == FacingDirection.Right ? -1 : 1;
		Vector3 l_new_scale = transform.localScale;
		l_new_scale.x = l_direction * Mathf.Abs (l_new_scale.x);
		transform.localScale = l_new_scale;
	}
	/// <summary>
	/// Clears path following, so Update falls through to handleMovement, which does nothing while
	/// m_is_santa_dead is set.
	/// </summary>
	public void SantaIsDead(){
		// this will be called by the spawn script -> end game
		m_is_santa_dead = true;
		m_is_following_path = false;
		audio.Stop ();
		m_follow_path = null;
		rigidbody2D.isKinematic = false;
		transform.rigidbody2D.collider2D.isTrigger = false;
		rigidbody2D.velocity = Vector2.zero;
	}
	
	private void spawn_new_head(){ // end of the game -> destory all enemies and spawn head
		// Spawning only happens after SantaIsDead. The head instance gets the same random left or
		// right impulse formula as a jump.
		if (!m_is_santa_dead) {
			return;
		}
		audio.Stop ();
		GameObject.FindGameObjectWithTag("SoundEngine").GetComponent<SoundEngine>().audio.Stop();
		Vector2 l_spawn_position = transform.position;
		var l_obj = Instantiate (m_head, l_spawn_position , Quaternion.identity) as GameObject;
		
		// random direction to jump
		int l_random_int = UnityEngine.Random.Range (0, 100);
		bool l_is_right = l_random_int > 50;
		
		l_obj.rigidbody2D.AddForce (getJumpForceDirection (l_is_right), ForceMode2D.Impulse);
	}
	/// <summary>
	/// The climb clip loops until another clip replaces it on the same source.
	/// </summary>
	private void playClimbSound (){
		audio.clip = m_sound_climb;
		audio.loop = true;
		audio.Play ();
	}
	
	public enum FollowType
	{
		MoveTowards,
		MoveBackwards
	}
}
