/*
 * Main menu: Start applies the saved sound setting, selects the highest completed level, and
 * either initialises ads or shows the consent panel. Next and previous move the selection between
 * 0 and LevelComplete, and PlayButton animates, hides the menu after 1.5 seconds, then calls Sc to
 * fade to Game with the selection stored as CurrentLevel.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{

    public Animator ButtonAnimatio;

    public GameObject Levelnos;





    // for next and previous buttons

    public GameObject nexts;

    public GameObject previouss;

    public Text currentLevelText;

    public GameObject Gdprobject;


    public int currentSelected;


    
     public Image SoundImg;
    public Sprite on;
    public Sprite off;

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Sounds") > 0)
        {
            FindObjectOfType<AudioListener>().enabled = true;
            SoundImg.sprite = on;
        }
        else
        {

            SoundImg.sprite = off;
            FindObjectOfType<AudioListener>().enabled = false;
        }

        // LevelComplete holds the highest level index reached, as saved by InGameUi, so the menu
        // opens on the furthest unlocked level.
        currentSelected = PlayerPrefs.GetInt("LevelComplete");

        // Ads are initialised only once a consent choice exists; otherwise pERSONAL or Random
        // records one and initialises them.
        if (Advertisements.Instance.UserConsentWasSet())
        {
            Gdprobject.SetActive(false);
            Advertisements.Instance.Initialize();
        }
        else
        {
            Gdprobject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Shown one-based, so a selection of 0 displays 1.
        currentLevelText.text = (currentSelected + 1) + "";
    }



    public void PlayButton()    
    {
        ButtonAnimatio.SetTrigger("Play");

        previouss.SetActive(false);
        nexts.SetActive(false);
        StartCoroutine(GameEvents.stateafterdelay(ButtonAnimatio.gameObject, 1.5f, false));
        StartCoroutine(GameEvents.stateafterdelay(Levelnos, 1.5f, false));

        // Invoke finds Sc by its name string, so renaming the method stops the scene change; the
        // delay matches the 1.5 second hides.
        Invoke("Sc", 1.5f);
    }



    void Sc()
    {
        Initiate.Fade("Game", Color.white, 1.0f);
        PlayerPrefs.SetInt("CurrentLevel", currentSelected);
    }


    public void NextButton()
    {
        // Caps the selection at the highest completed index, so levels beyond it cannot be chosen.
        if (currentSelected < PlayerPrefs.GetInt("LevelComplete"))




        {

            currentSelected++;


        }
    }


    public void PreviousButton()
    {




        if (currentSelected > 0)
        {

            currentSelected--;


        }


    }

    public void RatingButton()                                                         
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }



    public void SoundOnOff()
    {
        // The toggle flips the listener and saves Sounds as 0 or 1, which both scenes read on
        // load.
        if (FindObjectOfType<AudioListener>())
        {
            if (FindObjectOfType<AudioListener>().enabled == true)
            {
                FindObjectOfType<AudioListener>().enabled = false;


                SoundImg.sprite = off;
                PlayerPrefs.SetInt("Sounds", 0);
            }
            else
            if (FindObjectOfType<AudioListener>().enabled == false)
            {
                FindObjectOfType<AudioListener>().enabled = true;
                PlayerPrefs.SetInt("Sounds", 1);
                SoundImg.sprite = on;
            }


        }

    }

    public void pERSONAL()
    {
        Advertisements.Instance.SetUserConsent(true);
        Advertisements.Instance.Initialize();
        Gdprobject.SetActive(false);
    }
    public void Random()
    {
        Advertisements.Instance.SetUserConsent(false);
        Advertisements.Instance.Initialize();
        Gdprobject.SetActive(false);
    }

    public void Privacypolicy()
    {
        Application.OpenURL("https://dalrovel.blogspot.com/2018/10/your-data-is-protected-against.html");
    }
}
