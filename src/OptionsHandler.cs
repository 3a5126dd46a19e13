/*
 * Shows the stored sound and music flags as On or Off labels and lets the player flip them. Each
 * toggle reads its label to find the current state, then writes the new 0 or 1 into PlayerPrefs
 * and updates the label. The OK button and Escape both load scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsHandler : MonoBehaviour {

	public AudioClip select;
	public Button SoundsButton;
	public Button MusicButton;
	public Button OKButton;
	public Text soundsText;
	public Text musicText;
	private int index;

	// Use this for initialization
	void Start () {
	


		SoundsButton.onClick.AddListener( () =>  { this.SoundsClicked(); } );
		MusicButton.onClick.AddListener( () =>  { this.MusicClicked(); } );
		OKButton.onClick.AddListener( () =>  { Application.LoadLevel(0) ; } );
		initButtons();

	}
	private void initButtons()
	{
		// A missing key reads as 0, so it shows as Off.
		if (PlayerPrefs.GetInt("MusicEnabled") == 0)
		{
			musicText.text="Off";


		}
		else
		{
			musicText.text="On";
		}
		if (PlayerPrefs.GetInt("SoundEnabled") == 0)
		{
			soundsText.text="Off";

		}
		else
		{
			soundsText.text = "On";
		}
	}
		

	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
	}
	//buttons to turn sound/music on an off
	private void MusicClicked()
	{
		
		// The label text holds the state: "On" switches music off; any other text switches it on.
		if (musicText.text.CompareTo("On")==0)
		{
			PlayerPrefs.SetInt ("MusicEnabled",0);
			musicText.text="Off";
			
		}
		else
		{
	
			PlayerPrefs.SetInt ("MusicEnabled",1);
			musicText.text="On";
		}
		if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
	}
	private void SoundsClicked()
	{
		
		if (soundsText.text.CompareTo("On")==0)
		{
			PlayerPrefs.SetInt ("SoundEnabled",0);

			soundsText.text = "Off";
		}
		else
		{
			// Sound is being switched on here, so the click plays without checking the flag;
			// switching it off plays nothing.
			AudioSource.PlayClipAtPoint(select, this.transform.position);

			PlayerPrefs.SetInt ("SoundEnabled",1);
		
			soundsText.text = "On";
		}
	}
}
