/*
 * Runs the main game round. Each frame, Update may spawn enemies and a present, raise the
 * difficulty, animate the face and turn taps into kills. Spawned enemies are kept in m_enemy_list
 * and counted in m_current_enemy_count. A player kill (killEnemyTheRightWay) removes one and adds
 * a point, and an enemy reaching a life door (enemyHittedLifeDoor) removes one and costs a life.
 * When m_life reaches zero the death animation starts. showFinishedLayer, finishGame and
 * showHighScoreScreen then tear down the round, set m_is_santa_dead to stop spawning and input,
 * and pass the score to the HighScore scene through PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public partial class SpawnEnemies : MonoBehaviour
{
    public GameObject m_head;
    public GameObject m_fadeInAnim;
    public GameObject m_finished;
    public GameObject m_keri_right;
    public GameObject m_keri_left;
    public GameObject m_face;
    public GameObject m_salio;
    public GameObject m_enemy;
    public GameObject m_present_type;
    public GameObject m_left_boundary;
    public GameObject m_right_boundary;
    public GameObject m_ground;
    public GameObject m_celling;
    public GameObject m_left_top_spawn;
    public GameObject m_left_bottom_spawn;
    
    public GameObject m_right_top_spawn;
    public GameObject m_right_bottom_spawn;
    
    public GameObject m_middle_top_spawn;

    // Sound clips
    public AudioClip[] m_laughs = new AudioClip[3];
    /// <summary>
    /// Raised by one in handleDifficulty every m_max_diffulty_timer calls. Presents can appear only
    /// once it is above 5, and it also feeds the gift threshold in handlePresentGeneration.
    /// </summary>
    public int DifficultyLevel = 0;
    public AudioClip m_sound_santa_drop_elf;
    public AudioClip m_sound_present_pressed;
   

    private SoundEngine m_sound_engine;
    
    // Gui skin
    public GUISkin m_myGuiSkin;

    // Display density
    private float m_displayDPI;
    /// <summary>
    /// Millimetres per inch, used by ActualToPixel to turn a physical length into pixels.
    /// </summary>
    private float mmToInch = 25.4f;

    // General fields
    private bool m_is_debug = false;
    /// <summary>
    /// Live enemies counted against the spawn cap. spawn_new_enemy raises it, and it drops when an
    /// enemy is killed by the player or reaches a life door.
    /// </summary>
    private int m_current_enemy_count = 0;
    /// <summary>
    /// Current spawn cap. handleDifficulty raises it by one per level up to m_max_ever_enemy_count,
    /// and its first timed call already lifts it to 2.
    /// </summary>
    private int m_current_max_enemy_count = 1;
    private int m_max_ever_enemy_count = 9;
    /// <summary>
    /// Lives left; it never goes below 0. Values 7 to 10, 4 to 6 and 0 to 3 map to LifeState First,
    /// Second and Third.
    /// </summary>
    private int m_life = 10;

    private int m_score = 0;

    /// <summary>
    /// Counts calls to handleDifficulty. A level-up happens when it is a multiple of
    /// m_max_diffulty_timer, including the first call at 0, so play begins at level 1.
    /// </summary>
    private int m_diffulty_timer = 0;
    private int m_max_diffulty_timer = 500;
   
    /// <summary>
    /// Counts calls to handlePresentGeneration. A gift roll happens at 0, 250, 500 and so on, but
    /// only while DifficultyLevel is above 5.
    /// </summary>
    private int m_present_timer = 0;
    private int m_max_present_timer = 250;

    private int m_min_speed_x = 1;
    private int m_max_speed_x = 5;

    private int m_min_speed_y = 1;
    private int m_max_speed_y = 5;

    /// <summary>
    /// Holds each spawned enemy until killEnemyTheRightWay or enemyHittedLifeDoor removes it. The
    /// kill-all loops walk it from the end.
    /// </summary>
    private ArrayList m_enemy_list = new ArrayList();
    /// <summary>
    /// The single live present. spawn_new_present does nothing while this is non-null, and after
    /// Destroy it compares equal to null again, allowing a new one.
    /// </summary>
    private GameObject m_present_obj = null;

    /// <summary>
    /// Set once a tap has acted, so a held finger acts only once. It is cleared when a touch ends
    /// or the mouse button is released.
    /// </summary>
    private bool m_touch_was_handled = false;

    
    /// <summary>
    /// Blink counter driven by getEyesAreClosed: negative values mean the eyes are closed, and at
    /// -15 it resets to a random open duration.
    /// </summary>
    private int m_eyes_closed_counter = 0;

    /// <summary>
    /// Stays true for m_is_penned_counter_default calls to getIsPenetrated after an enemy reaches a
    /// door, and selects the hurt face animations.
    /// </summary>
    private bool m_is_penetrated = false;
    private int m_is_penned_counter = 0;

    // Santa
    private bool m_is_pen_anim = false;
    /// <summary>
    /// These flags remember which face animation was last started, so handleEyesState plays each
    /// one once per change instead of restarting it every frame.
    /// </summary>
    private bool m_is_close_anim = false;
    private bool m_is_salio_played = false;
    /// <summary>
    /// Set by showFinishedLayer; it stops spawning, touch handling and laugh sounds.
    /// </summary>
    private bool m_is_santa_dead = false;
    /// <summary>
    /// Set when life reaches 0 so that handleEyesState stops overriding the death animation.
    /// </summary>
    private bool m_is_santa_is_about_to_die = false;
    
    /// <summary>
    /// Base gift threshold: a roll from 0 to 99 must exceed the larger of (this minus
    /// DifficultyLevel) and 50 for a present to spawn.
    /// </summary>
    private int m_precent_to_spawn_gift = 50;
    private int m_is_penned_counter_default = 25;

    /// <summary>
    /// Starts true so that no opening animation plays before the first blink.
    /// </summary>
    private bool m_is_open_anim = true;

    /// <summary>
    /// Three face stages, picked from m_life by getCurrentLifeState.
    /// </summary>
    enum LifeState { First, Second, Third };


    /// <summary>
    /// Starts the door animation on the side that was hit, unless it is already playing, then
    /// applies the hit through enemyHittedLifeDoor.
    /// </summary>
    public void enemyHittedLifeDoorFromOutSide(GameObject a_enemy, bool a_is_right)
    {
        if (a_is_right && m_keri_right != null)
        {
            if (!m_keri_right.GetComponent<Animator>().GetBool("isPlaying"))
            {
                m_keri_right.GetComponent<Animator>().SetBool("isPlaying", true);
            }
        }
        else if (m_keri_left != null && !m_keri_left.GetComponent<Animator>().GetBool("isPlaying"))
        {
            m_keri_left.GetComponent<Animator>().SetBool("isPlaying", true);
        }
       
        enemyHittedLifeDoor(a_enemy);
        
    }

    /// <summary>
    /// Costs one life for an enemy that reached a door and removes that enemy without scoring.
    /// Unlisting it and decrementing the count frees a spawn slot, so handleEnemyGeneration can
    /// replace it.
    /// </summary>
    private void enemyHittedLifeDoor(GameObject a_enemy)
    {
        // Santa's life force
        if (!getIsPenetrated())
        {
            // This only starts a new hurt period. If one is already running, the getIsPenetrated
            // call above just advances its counter, so repeated hits do not lengthen it.
            m_is_penetrated = true;
        }
        
       
        playSantaSound();
        
        // Life is floored at 0. Later hits still reach the check below and replay the death
        // animation and sound.
        if(m_life > 0) 
        {
            m_life--;
        }

        

        m_current_enemy_count--;
        if (m_enemy_list.Contains(a_enemy))
        {
            m_enemy_list.Remove(a_enemy);
        }
        Destroy(a_enemy);
        
        if (m_life <= 0)
        {
            m_is_santa_is_about_to_die = true;
            m_face.GetComponent<Animator>().Play("AnimSantaDeath");
            getSoundEngine().playSantaIsDyingSound();
        }
       

      
    }

    /// <summary>
    /// Switches from the gameplay music to the end music, both found by tag, then starts the
    /// fade-in animation with a tremble sound.
    /// </summary>
    public void StartFadeInAnim()
    {
        m_fadeInAnim.GetComponent<Animator>().Play("AnimFadeIn");
        GameObject.FindGameObjectWithTag("CarpetMusic").audio.Stop();
        GameObject.FindGameObjectWithTag("EndMusic").audio.Play();
        
        getSoundEngine().playTrembleSound();
    }

    /// <summary>
    /// Handles an enemy the player killed: it unlists the enemy, adds one point and frees a spawn
    /// slot before destroying it.
    /// </summary>
    public void killEnemyTheRightWay(GameObject a_enemy)
    {
        
        if (m_enemy_list.Contains(a_enemy))
        {
            m_enemy_list.Remove(a_enemy);
        }

        m_score++;
        
        m_current_enemy_count--;
        
        Destroy(a_enemy);
    }
    
    // Use this for initialization
    void Start()
    {
        Debug.Log("Starting game engine!!");

        // The finished overlay stays hidden until showFinishedLayer activates it.
        hideFinishedLayer();
  

         // set display density
        if (Screen.dpi == 0)
        {
            Debug.Log("Could not find the dpi of this display.");
            // Screen.dpi reports 0 when the platform cannot measure it, so 300 is assumed for
            // ActualToPixel.
            m_displayDPI = 300;
        }
        else
        {
            m_displayDPI = Screen.dpi;
        }
        
    }

    private void hideFinishedLayer()
    {
        m_finished.SetActive(false);
    }

    /// <summary>
    /// Tears down the round after death by removing the face, the salio object and any present, and
    /// telling each listed enemy SantaIsDead. Setting m_is_santa_dead also blocks further spawns
    /// and taps.
    /// </summary>
    public void showFinishedLayer()
    {
        Destroy(m_face.gameObject);

        m_is_santa_dead = true;


        if (m_salio != null)
        {
            Destroy(m_salio.gameObject);
        }

        if (m_present_obj != null)
        {
            Destroy(m_present_obj);
        }

        // Kill all enemies
        if (m_enemy_list != null && m_enemy_list.Count > 0)
        {
            // Walking from the end keeps the remaining indices valid if an enemy removes itself
            // from m_enemy_list during the call.
            for (int i = m_enemy_list.Count - 1; i >= 0; i--)
            {
                GameObject temp = (GameObject)m_enemy_list[i];
                BoyEnemyScript enemy = temp.GetComponent<BoyEnemyScript>();

                enemy.SantaIsDead();
            }
        }

        m_finished.SetActive(true);
    }

    /// <summary>
    /// Sends each listed enemy the kill message, plays an explosion and starts the finish animation
    /// on the fade object.
    /// </summary>
    public void finishGame() 
    {
        if (m_enemy_list != null && m_enemy_list.Count > 0)
        {
            for (int i = m_enemy_list.Count - 1; i >= 0; i--)
            {
                GameObject temp = (GameObject)m_enemy_list[i];

                killEnemy(temp);
            }
        }

        getSoundEngine().playExplosion();
        
       
        m_fadeInAnim.GetComponent<Animator>().Play("AnimFinishGame");
    }

    public void showHighScoreScreen() 
    {
        // Stores the score as a string under "current_score", and Save writes it out before the
        // HighScore scene loads.
        PlayerPrefs.SetString("current_score", m_score.ToString());
        PlayerPrefs.Save();
        Application.LoadLevel("HighScore");
    }
    

    void OnGUI()
    {
        fixScore();
        fixSpawnersPositions();
    }

    // Update is called once per frame
    void Update()
    {
        // Whole seconds of the last frame, modulo 100. Any frame shorter than a second truncates
        // to 0, so the handlers below run on it; for example, a deltaTime of 0.016 gives 0.
        int time_from_game_start_in_milli_seconds = (int)Time.deltaTime % 100;


           if (time_from_game_start_in_milli_seconds == 0)
           {
               handlePresentGeneration();
               handleEnemyGeneration();
               
               handleDifficulty();
           }
 

        // Face animation and input run every frame, whatever the check above decides.
        handleEyesState();

        handleTouches();
    }

    /// <summary>
    /// At most one enemy is spawned per call, so the count climbs toward the cap one frame at a
    /// time.
    /// </summary>
    private void handleEnemyGeneration()
    {
       
        if (m_current_enemy_count < m_current_max_enemy_count)
        {
           
            spawn_new_enemy();
        }
    }

    private void handlePresentGeneration()
    {
        // Example: at DifficultyLevel 6, 50 - 6 = 44 is not above 50, so the threshold is 50.
        // Rolls of 51 to 99 then spawn a present, 49 chances in 100.
        if (m_present_timer % m_max_present_timer == 0 && DifficultyLevel > 5 /*  start only at level 6 */)
        {
            int probability = Random.Range(0, 100);
            int calced_precentage = m_precent_to_spawn_gift - DifficultyLevel > 50 ? m_precent_to_spawn_gift - DifficultyLevel  : 50;
            if (probability > calced_precentage)
            {
                spawn_new_present();
            }
        }

        // The timer advances on every call, including calls before level 6.
        m_present_timer++;
    }


    /// <summary>
    /// These getters read the spawn anchors placed in the scene and drop the z coordinate.
    /// </summary>
    private Vector2 getTopLeftPosition()
    {
        return m_left_top_spawn.transform.position;
       
    }
    
    private Vector2 getBottomLeftPosition()
    {
        return m_left_bottom_spawn.transform.position;

    }

    private Vector2 getTopRightPosition()
    {
        return m_right_top_spawn.transform.position;

    }

    private Vector2 getBottomRightPosition()
    {
        return m_right_bottom_spawn.transform.position;

    }

    private Vector2 getMiddleTopPosition()
    {
        return m_middle_top_spawn.transform.position;
       
    }


    /// <summary>
    /// Reserves a slot in m_current_enemy_count before creating the enemy, and gets its start point
    /// and velocity through out parameters. The new enemy is given the shared head object and added
    /// to m_enemy_list.
    /// </summary>
    private void spawn_new_enemy()
    {
        if(m_is_santa_dead)
        {
            return;
        }

        m_current_enemy_count++;

        // Create the enemy sprite
        GameObject enemy;
        


        // Get enemy starting position and speed
        Vector2 position = Vector2.zero; // positions on game world
        Vector2 speed = Vector2.zero;
        getEnemyPositionAndSpeed(out position, out speed);
       
       
        enemy = Instantiate(m_enemy, position, Quaternion.identity) as GameObject;
        enemy.GetComponent<BoyEnemyScript>().m_head = m_head;
         // Add it to the list of enemies
         m_enemy_list.Add(enemy);
         enemy.rigidbody2D.velocity = speed;
    }

    private void spawn_new_present()
    {
        // Only one present at a time, and none after death.
        if (m_present_obj == null && !m_is_santa_dead)
        {

            Vector2 position = Vector2.zero, speed = Vector2.zero;

            getPresentPositionAndSpeed(out position, out speed);

            m_present_obj = Instantiate(m_present_type, position, Quaternion.identity) as GameObject;
            m_present_obj.rigidbody2D.velocity = speed;

        }
    }

    /// <summary>
    /// Asks the enemy to run its own startKillProcedure instead of destroying it here, and skips
    /// null entries.
    /// </summary>
    private void killEnemy(GameObject a_enemy)
    {
        if (a_enemy != null)
        {
            a_enemy.SendMessage("startKillProcedure");
        }
    }

    /// <summary>
    /// Example: calls 0, 500 and 1000 each level up. Each level-up also tries a laugh and raises
    /// the spawn cap until it reaches 9.
    /// </summary>
    private void handleDifficulty()
    {
        if (m_diffulty_timer % m_max_diffulty_timer == 0)
        {
                if (m_is_debug)
                {
                    Debug.LogWarning("DIFFICULTY LEVEL UP!");
                }

                DifficultyLevel++;
                playLaughSound();

                if (m_current_max_enemy_count < m_max_ever_enemy_count)
                {
                    m_current_max_enemy_count++;
                }
        
        }

        m_diffulty_timer++;
    }

    /// <summary>
    /// Chooses the face animation from three cases checked in order: hurt, eyes closed, eyes open.
    /// The variant in each case follows the LifeState. Nothing runs once the face is destroyed or
    /// while dying.
    /// </summary>
    private void handleEyesState()
    {
        if (m_face != null && !m_is_santa_is_about_to_die)
        {
            if (getIsPenetrated())
            {
                if (!m_is_pen_anim)
                {
                    m_is_pen_anim = true;

                    if (getCurrentLifeState().Equals(LifeState.First))
                    {
                        m_face.GetComponent<Animator>().Play("AnimFaceFirstPen");
                    }
                    else if (getCurrentLifeState().Equals(LifeState.Second))
                    {

                        // The salio animation plays only for the first hit that lands in the
                        // Second stage.
                        if (!m_is_salio_played)
                        {
                            m_is_salio_played = true;
                            m_salio.GetComponent<Animator>().Play("AnimSalio");



                        }
                        // Random.Range with int arguments excludes the upper bound, so this yields
                        // 1 or 2, while (1, 1) and (1, 2) below always yield 1.
                        int number = Random.Range(1, 3);
                        m_face.GetComponent<Animator>().Play("AnimFaceSecondPen" + number);

                    }
                    else if (getCurrentLifeState().Equals(LifeState.Third))
                    {
                        int number = Random.Range(1, 1);
                        m_face.GetComponent<Animator>().Play("AnimFaceThirdPen" + number);

                    }
                }
                
            }
            else
            {
                m_is_pen_anim = false;

                // The closed animation starts once per blink; later closed frames return early.
                if (getEyesAreClosed())
                {
                    m_is_open_anim = false;
                    if (m_is_close_anim)
                    {
                        return;
                    }

                    m_is_close_anim = true;

                    if (getCurrentLifeState().Equals(LifeState.First) || getCurrentLifeState().Equals(LifeState.Second))
                    {
                        m_face.GetComponent<Animator>().Play("AnimFaceFirstClosed");
                    }
                    else if (getCurrentLifeState().Equals(LifeState.Third))
                    {
                        m_face.GetComponent<Animator>().Play("AnimFaceThirdClosed");
                    }

                }
                else
                {
                    m_is_close_anim = false;

                    // The open animation starts once after each blink or hurt period.
                    if (m_is_open_anim)
                    {
                        return;
                    }

                    m_is_open_anim = true;
                    if (getCurrentLifeState().Equals(LifeState.First))
                    {
                        m_face.GetComponent<Animator>().Play("AnimFaceFirstOpen");
                    }
                    else if (getCurrentLifeState().Equals(LifeState.Second))
                    {
                        m_face.GetComponent<Animator>().Play("AnimFaceSecondOpen");
                    }
                    else if (getCurrentLifeState().Equals(LifeState.Third))
                    {
                        int number = Random.Range(1, 2);
                        m_face.GetComponent<Animator>().Play("AnimFaceThirdOpen" + number);
                    }

                }
            }
        }
    }

    /// <summary>
    /// Counter-based blink. From 0, the first call is open and the next 14 (counter -1 to -14) are
    /// closed. At -15 the counter resets to 50 to 499 and counts down, giving that many plus one
    /// open calls before the next blink.
    /// </summary>
    private bool getEyesAreClosed()
    {
        bool result = false;

        if (m_eyes_closed_counter <= -15)
        {
            m_eyes_closed_counter = Random.Range(50, 500);
        }
        if (m_eyes_closed_counter < 0)
        {
            result = true;
        }
        m_eyes_closed_counter--;
        return result;
    }

    /// <summary>
    /// Example: m_life 7 gives First, 4 gives Second and 3 gives Third.
    /// </summary>
    private LifeState getCurrentLifeState()
    {
        if (m_life > 6)
        {
            return LifeState.First;
        }
        if (m_life > 3)
        {
            return LifeState.Second;
        }
        return LifeState.Third;
    }

    /// <summary>
    /// Has a side effect: each call while hurt advances m_is_penned_counter, and the 25th call
    /// clears the state but still returns true. handleEyesState calls it every frame, so a hurt
    /// period lasts about 25 frames.
    /// </summary>
    private bool getIsPenetrated()
    {
        bool result = false;
       
        if (m_is_penetrated)
        {
            m_is_penned_counter++;

            if (m_is_penned_counter >= m_is_penned_counter_default)
            {
                m_is_penetrated = false;
                m_is_penned_counter = 0;
              
            }
            result = true;
        }

        return result;
    }

    private void handleTouches()
    {
        if (m_is_santa_dead)
        {
            return;
        }
          int fingerCount = 0;
        Collider2D touchedCollider = null;

        foreach (Touch touch in Input.touches)
        {
            // Acts only when exactly one finger is down. The first such touch is tested and the
            // loop stops.
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && Input.touchCount == 1)
            {
               
                fingerCount++;

                touchedCollider = checkTouch(Input.GetTouch(0).position);

                break;
            }
            if (touch.phase == TouchPhase.Ended)
            {

                m_touch_was_handled = false;
            }
        }

        // A mouse release also clears the flag, so mouse input can act again.
        if (Input.GetMouseButtonUp(0))
        {
            m_touch_was_handled = false;
        }

        if (fingerCount > 0)
        {
            if (m_is_debug)
            {
                Debug.Log("FingerCount is : " + fingerCount);
            }

            // An enemy tap kills that enemy. A present tap sends the kill message to every listed
            // enemy, plays a sound and destroys the present.
            if (touchedCollider != null && !m_touch_was_handled)
            {
                if (touchedCollider.transform.tag == "Enemy")
                {
                    killEnemy(touchedCollider.transform.gameObject);
                }
                else if (touchedCollider.transform.tag == "Present")
                {
                    // Kill all enemies
                    if (m_enemy_list != null && m_enemy_list.Count > 0)
                    {
                        for (int i = m_enemy_list.Count - 1; i >= 0; i--)
                        {
                            GameObject temp = (GameObject)m_enemy_list[i];

                            killEnemy(temp);
                        }
                    }

                    playSPresentPressedSound();
                    // Destroying the present lets spawn_new_present create another one later.
                    Destroy(m_present_obj);
                }
                m_touch_was_handled = true;
            }
        }
    }

    /// <summary>
    /// Converts the screen point to world space and returns a 2D collider covering that point, or
    /// null.
    /// </summary>
    private Collider2D checkTouch(Vector3 a_position)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(a_position);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        Collider2D hit = Physics2D.OverlapPoint(touchPos);

        return hit;
    }

    private void fixScore()
    {
        // The font size is set on every GUI pass before the skin is applied.
        m_myGuiSkin.label.fontSize = 52;
        GUI.skin = m_myGuiSkin;
        GUI.Label(new Rect(10, 10, 300, 100), "Score: " + getScore());

        // Life is drawn 150 pixels in from the right edge.
        GUI.Label(new Rect(Screen.width - 150, 10, 200, 100), "Life: " + getLifeLeft());
       
        if (m_is_debug)
        {
            GUI.Box(new Rect(Screen.width - 320, 100, 300, 25), "Difficulty: " + DifficultyLevel);
        

        }
    }

    /// <summary>
    /// Example: 10 mm at 300 DPI gives 300 × 10 / 25.4 ≈ 118.1, truncated to 118.
    /// </summary>
    private int ActualToPixel(float a_height)
    {
        return (int)(m_displayDPI * (a_height / mmToInch));
    }
    private void fixSpawnersPositions()
    {
    }

    private string getScore()
    {
         return m_score.ToString();
    }

   

    private string getLifeLeft()
    {
         return m_life.ToString();
    }
    

    private void playSPresentPressedSound()
    {
        // Uses this object's AudioSource, replacing whatever clip it held.
        audio.clip = m_sound_present_pressed;
        audio.Play();
    }

    /// <summary>
    /// Plays the drop clip on the local source and the ouch through SoundEngine, so the two can
    /// sound together.
    /// </summary>
    private void playSantaSound()
    {
       
        audio.clip = m_sound_santa_drop_elf;
        audio.Play();
       
        
       
        playOuchSound();
    }

    /// <summary>
    /// Laughs only when the local AudioSource is idle, Santa is alive and enemies are listed. The
    /// int Random.Range picks an index from 0 to Length - 1.
    /// </summary>
    private void playLaughSound()
    {
        if (!audio.isPlaying)
        {
            if (!m_is_santa_dead)
            {
                if (m_enemy_list != null && m_enemy_list.Count > 0)
                {
                    int index = Random.Range(0, m_laughs.Length);
                    AudioClip clip = m_laughs[index];

                    audio.clip = clip;
                    audio.Play();
                }
            }
        }
    }

    private void playOuchSound()
    {
        getSoundEngine().PlayOuchSound();
    }

    /// <summary>
    /// Finds the SoundEngine by tag on first use and caches it for later calls.
    /// </summary>
    private SoundEngine getSoundEngine()
    {
        if (m_sound_engine == null)
        {
            m_sound_engine = GameObject.FindGameObjectWithTag("SoundEngine").GetComponent<SoundEngine>();
        }
        return m_sound_engine;
    }
    
}
