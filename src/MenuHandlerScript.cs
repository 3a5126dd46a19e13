/*
 * Runs the main menu and carries settings and the player count to later scenes through
 * PlayerPrefs. Start wires every button, turns the stored sound and music flags into exactly 0 or
 * 1, shows each flag as the colour of its button, and hides all objects tagged GameOver. The start
 * button shows those objects again so a player count can be picked; each count button stores
 * NumberOfPlayers and loads LevelSelect. Escape hides the shown objects or quits. Click sounds
 * play only while SoundEnabled is 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuHandlerScript : MonoBehaviour {


	public AudioClip select;
	public Button StartGameButton;
	public Button OptionsButton;
	public Button AboutButton;
	public Button SoundsButton;
	public Button MusicButton;
	public Button twoPlayers;
	public Button threePlayers;
	public Button fourPlayers;
	/// <summary>
	/// Objects tagged GameOver, found once in Start; StartGame shows them and Update hides them.
	/// </summary>
	private GameObject[] gameOver;
	
	private void Start ()
	{
			
		StartGameButton.onClick.AddListener( () =>  { this.StartGame(1); } );
		OptionsButton.onClick.AddListener( () =>  { this.OptionsClicked(); } );
		AboutButton.onClick.AddListener( () =>  { this.AboutClicked(); } );
		SoundsButton.onClick.AddListener( () =>  { this.SoundsClicked(); } );
		MusicButton.onClick.AddListener( () =>  { this.MusicClicked(); } );
		
		// Each count button stores its count under NumberOfPlayers before loading LevelSelect,
		// which reads it in its own Start.
		twoPlayers.onClick.AddListener ( () => { 
			if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
			PlayerPrefs.SetInt("NumberOfPlayers", 2); 
			Application.LoadLevel("LevelSelect");
		}
		);
		threePlayers.onClick.AddListener ( () => { 
			if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
			PlayerPrefs.SetInt("NumberOfPlayers", 3); 
			Application.LoadLevel("LevelSelect");
		}
		);
		fourPlayers.onClick.AddListener ( () => { 
			if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
			PlayerPrefs.SetInt("NumberOfPlayers", 4); 
			Application.LoadLevel("LevelSelect"); 
		}
		);
		
		
		

		
		
		// GetInt gives 0 for a key never stored, so on a first run sound and music both start off.
		// Any nonzero value is rewritten as 1, because the click checks test for exactly 1.
		if (PlayerPrefs.GetInt("SoundEnabled") != 0)
		{
			PlayerPrefs.SetInt ("SoundEnabled",1);
			// White means on and red means off. The toggle methods read this colour rather than
			// the stored value, so colour and pref must stay in step.
			SoundsButton.image.color = Color.white;
		}
		else
		{
			PlayerPrefs.SetInt ("SoundEnabled",0);
			SoundsButton.image.color  = Color.red;
		}
		if (PlayerPrefs.GetInt ("MusicEnabled") != 0)
		{
			PlayerPrefs.SetInt ("MusicEnabled",1);
			MusicButton.image.color = Color.white;
		}
		else
		{
			MusicButton.image.color  = Color.red;
			PlayerPrefs.SetInt ("MusicEnabled",  0);
				}
		// Must run after the lookup so the count choice stays hidden until StartGame shows it.
		gameOver =GameObject.FindGameObjectsWithTag("GameOver");
		foreach(GameObject go in gameOver){
			go.SetActive(false);
		}
	}

	//Button to toggle on/off music
	private void MusicClicked()
	{
		
		// Reads the current state from the button colour, then flips both the colour and
		// MusicEnabled.
		if (MusicButton.image.color == Color.white)
		{
			PlayerPrefs.SetInt ("MusicEnabled",0);
			MusicButton.image.color  = Color.red;
		}
		else
		{
			PlayerPrefs.SetInt ("MusicEnabled",1);
			MusicButton.image.color = Color.white;
		}
		if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
	}
	//Button to toggle on/off sounds
	private void SoundsClicked()
	{

		if (SoundsButton.image.color == Color.white)
		{
			PlayerPrefs.SetInt ("SoundEnabled",0);
			
			SoundsButton.image.color  = Color.red;
		}
		else
		{
			PlayerPrefs.SetInt ("SoundEnabled",1);
			SoundsButton.image.color = Color.white;
		}
		// Checked after the flip, so turning sound on plays the click and turning it off stays
		// silent.
		if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
	}
	//Buttons to navigate
	private void AboutClicked()
	{
		if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
		Application.LoadLevel("About");
	}
	private void OptionsClicked()
	{
		if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
		Application.LoadLevel("Options");
	}
	
	
	//escape in this class will quit or hide the player selection
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// Decides on the first object only: if it is shown, all of them are hidden; otherwise
			// the app quits.
			if(gameOver[0].active){
				foreach(GameObject go in gameOver){
					go.SetActive(false);
				}
			}else{
				Application.Quit ();
			}
		}
	}
	//Function to start games
	public void StartGame( int level ) {
		if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
		foreach(GameObject go in gameOver){
			go.SetActive(true);
		}
	}
}
