/*
 * Shows the end-of-game score screen with immediate-mode GUI. Start reads the current and high
 * scores, stored as strings, from PlayerPrefs. Each OnGUI either asks for a name when the current
 * score beats the stored one or none is stored, or shows that it was not beaten. Either Done
 * button loads StartMenu, and the first also saves the name and score first.
 */
using UnityEngine;

public class HighScoreLogic : MonoBehaviour {
	public GUISkin m_myGuiSkin;
	private int m_current_score = 0;
	private int m_high_score = 0;

	public GameObject m_letter_holder;

	private string m_input_username = string.Empty;

	/// <summary>
	/// When Screen.dpi reports 0, 300 is used. ActualToPixel then turns millimetres to pixels: 10
	/// mm at 300 dpi gives 118.
	/// </summary>
	private float m_displayDPI = 0f;

	private float mmToInch    = 25.4f;


	// Use this for initialization
	void Start () {
		if (Screen.dpi == 0) {
			Debug.Log("Could not find the dpi of this display.");
			m_displayDPI = 300;
		} else {
			m_displayDPI = Screen.dpi;
		}
		if (PlayerPrefs.HasKey ("high_score")) {
			// int.Parse throws if the stored string is not a whole number.
			m_high_score = int.Parse(PlayerPrefs.GetString("high_score"));
		}
		
		if (PlayerPrefs.HasKey ("current_score")) {
			m_current_score = int.Parse(PlayerPrefs.GetString("current_score"));
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	int ActualToPixel(float a_height)
	{
		return (int)(m_displayDPI * a_height / mmToInch);
	}
	void OnGUI(){
		m_myGuiSkin.label.fontSize =48;
		m_myGuiSkin.button.fontSize =48;
		GUI.skin = m_myGuiSkin;
		
		string l_high_score_name = "No one";
		if (PlayerPrefs.HasKey ("high_score_first")) {
			l_high_score_name = PlayerPrefs.GetString("high_score_first");
		}
		string l_message ;
		// A stored high score of zero or less makes any current score, even 0, a new record.
		if (m_current_score > m_high_score || m_high_score<=0) {
			l_message =  "Congrats, your score is: " + m_current_score + " is the new high score!!! You have beaten " + l_high_score_name + "'s arse who's score is: " + m_high_score +". Now enter your name ..." ;
			GUI.Label(ResizeGUI(new Rect(100, 10, Camera.main.pixelWidth-200, 200)), l_message);


			GUI.SetNextControlName("ScoreTextField");
			m_input_username = GUI.TextField(ResizeGUI(new Rect(100, 250, Camera.main.pixelWidth-200, 50)), m_input_username, 25);
			// Focus is reapplied on every GUI pass so typing always goes to the name field.
			GUI.FocusControl("ScoreTextField");

			if (GUI.Button (ResizeGUI(new Rect(100, 350, Camera.main.pixelWidth-200, 50)), "Done")) {
				//we finished point
				if(m_input_username == null || m_input_username.Trim() == string.Empty){
					m_input_username = "No one";
				}
				PlayerPrefs.SetString("high_score_first",m_input_username);
				PlayerPrefs.SetString("high_score",m_current_score.ToString());
				PlayerPrefs.Save();
				Resources.UnloadUnusedAssets();
				Application.LoadLevel("StartMenu");
			}
		} else {
			l_message =  "Your score is: " + m_current_score + ". You didn't beat " + l_high_score_name + " who's score is: " + m_high_score;
			GUI.Label(ResizeGUI(new Rect(100, 100, Camera.main.pixelWidth-100, 100)), l_message);
			if (GUI.Button (ResizeGUI(new Rect(100, 200, Camera.main.pixelWidth-200, 100)), "Done")) {
				Application.LoadLevel("StartMenu");
			}
		}
	}
	/// <summary>
	/// Returns the rectangle unchanged.
	/// </summary>
	Rect ResizeGUI(Rect _rect)
	{
		return _rect;
	}
}
