/*
 * Steps through three about screens with forward and back buttons, showing one screen at a time.
 * The index field is the only state: the button listeners change it and SetActive then applies it
 * to the buttons and screens. Going back from the first screen, or pressing Escape, loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AboutHandler : MonoBehaviour
{


    public AudioClip select;
    public Button back;
    public Button forward;
    public GameObject screenOne;
    public GameObject screenTwo;
    public GameObject screenThree;
    private int index;

    // Use this for initialization
    void Start()
    {
        back.interactable = true;
        index = 0;
        // Each listener updates index before calling SetActive, which reads it. Forward is
        // disabled on the third screen, so forward clicks never push index past 2.
        forward.onClick.AddListener(()=>
        {
            index++;
            SetActive();
        });
        back.onClick.AddListener(()=> {
            if (index == 0)
            {
                Application.LoadLevel(0);
            }
            index--;
            SetActive();
        });
       
        
        SetActive();
        
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
    }

    public void SetActive() 
    {
        // Index values other than 0, 1 and 2 match no case and leave the buttons and screens
        // unchanged.
        switch (index)
        {
            case 0:
                back.interactable = true;
                forward.interactable = true;
                screenOne.SetActive(true);
                screenTwo.SetActive(false);
                screenThree.SetActive(false);
                break;
            case 1:
                back.interactable = true;
                forward.interactable = true;
                screenOne.SetActive(false);
                screenTwo.SetActive(true);
                screenThree.SetActive(false);
                break;
            case 2:
                Debug.Log("baf");
                back.interactable = true;
                forward.interactable = false;
                screenOne.SetActive(false);
                screenTwo.SetActive(false);
                screenThree.SetActive(true);
                break;
        }
    }
}
