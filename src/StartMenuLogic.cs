/*
 * Runs the start menu. On each GUI pass it shows the stored best player and score, and it turns a
 * tap into either starting the main game or a splash effect. A tap acts once per press, because
 * m_touch_was_handled blocks it until the touch ends or the mouse button is released.
 */
using UnityEngine;

public class StartMenuLogic : MonoBehaviour
{
    public GameObject m_splash;

    public GUISkin m_myGuiSkin;

    private float m_displayDPI;
    private bool m_touch_was_handled = false;
    private float mmToInch = 25.4f;

    void Start()
    {
        if (Screen.dpi == 0)
        {
            Debug.Log("Could not find the dpi of this display.");
            // Screen.dpi is 0 when unknown, so 300 is assumed.
            m_displayDPI = 300;
        }
        else
        {
            m_displayDPI = Screen.dpi;
        }
    }

    // Update is called once per frame
    void Update()
    {

        handleTouches();

    }

    void OnGUI()
    {
        fixHighScores();
    }

    private void fixHighScores()
    {
        m_myGuiSkin.label.fontSize = 48;
        GUI.skin = m_myGuiSkin;

        // Shown until a "high_score_first" entry exists in PlayerPrefs.
        string result = "No one yet...be the first one!";

        if (PlayerPrefs.HasKey("high_score_first"))
        {
            result = PlayerPrefs.GetString("high_score_first");
            result = result + "\t...\t" + PlayerPrefs.GetString("high_score") + " ";
        }

        GUI.Label(new Rect(10, 10, Screen.width, 500), "Best player ever: " + result);
    }

    private int ActualToPixel(float a_height)
    {
        return (int)(m_displayDPI * (a_height / mmToInch));
    }

    private void handleTouches()
    {
        int fingerCount = 0;
        RaycastHit2D hit = new RaycastHit2D();


        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
            {
                fingerCount++;

                // Raycasting with a zero direction tests only the colliders under the touch point.
                hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);
            }
            if (touch.phase == TouchPhase.Ended)
            {

                m_touch_was_handled = false;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            m_touch_was_handled = false;
        }


        // The raycast of the last active touch decides: the StartButton tag starts the game.
        if (fingerCount > 0)
        {
            if (!m_touch_was_handled)
            {

                if (hit.collider != null)
                {
                    if (hit.transform.tag == "StartButton")
                    {
                        StartMainGame();
                    }
                }
                else
                {
                    // The splash is placed at Input.mousePosition, not at the touch position.
                    Vector2 temp_vect = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    Instantiate(m_splash, temp_vect, Quaternion.identity);
                }
                m_touch_was_handled = true;
            }
        }
    }

    private void StartMainGame()
    {
        // Frees unreferenced assets before loading the MainGame scene.
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("MainGame");
    }
}
