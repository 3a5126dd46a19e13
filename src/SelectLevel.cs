/*
 * Builds the level list for the player count chosen in the menu. Start first disables all six
 * buttons, then enables the ones for that count, and each button loads the scene whose build index
 * is its own number.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLevel : MonoBehaviour {
	public AudioClip select;
	public Button b1;
	public Button b2;
	public Button b3;
	public Button b4;
	public Button b5;
	public Button b6;


	// Use this for initialization
	void Start () {
		int numberOfPlayers = PlayerPrefs.GetInt ("NumberOfPlayers");
		b1.interactable=false;
		b2.interactable=false;
		b3.interactable=false;
		b4.interactable=false;
		b5.interactable=false;
		b6.interactable=false;


		// A count with no case, such as 0 when no count was stored, leaves every button disabled.
		// Example: 3 enables b3, b4 and b6, and pressing b4 loads build index 4.
		switch (numberOfPlayers) {
			case 2:
				b1.interactable=true;
				b2.interactable=true;
				b4.interactable=true;
				b5.interactable=true;
				b6.interactable=true;
				break;

			case 3:
				b3.interactable=true;
				b4.interactable=true;
				b6.interactable=true;
				break;
			case 4:
				b2.interactable=true;
				b5.interactable=true;
				break;
		}

	

		b1.onClick.AddListener( () =>  { this.StartGame(1); } );
		b2.onClick.AddListener( () =>  { this.StartGame(2); } );
		b3.onClick.AddListener( () =>  { this.StartGame(3); } );
		b4.onClick.AddListener( () =>  { this.StartGame(4); } );
		b5.onClick.AddListener( () =>  { this.StartGame(5); } );
		b6.onClick.AddListener( () =>  { this.StartGame(6); } );
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(0);
		}
		
	}
	//Loads the level and plays the sound
	public void StartGame( int level ) {
		if (PlayerPrefs.GetInt("SoundEnabled") ==1)
			AudioSource.PlayClipAtPoint(select, this.transform.position);
		// The number is a scene build index, so levels 1 to 6 must sit at those slots in the build
		// list.
		Application.LoadLevel(level);
	}
}
