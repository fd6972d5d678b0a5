/*
 * Game-scene UI: applies the saved sound setting, enables the LevelParent child picked by the
 * saved CurrentLevel, and handles home, restart and level completion, where completion advances
 * CurrentLevel and raises LevelComplete to the highest index reached.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class InGameUi : MonoBehaviour
{
    public GameObject LevelParent;
    public int index;
    public AudioSource soundeffect;




    public bool test;

    // Use this for initialization

    private void OnEnable()
    {
        // A missing Sounds key reads as 0, so sound stays off until the menu saves 1.
        if (PlayerPrefs.GetInt("Sounds") > 0)
        {
            FindObjectOfType<AudioListener>().enabled = true;
            soundeffect.volume = .5f;
            Debug.Log("soundeffect on");
        }
        else
        {
            Debug.Log("soundeffect off");
            FindObjectOfType<AudioListener>().enabled = false;
            soundeffect.volume = 0f;
        }
    }
        void Start()
    {

        index = PlayerPrefs.GetInt("CurrentLevel");

		if (test) return;

        LevelParent.transform.GetChild(index).gameObject.SetActive(true);

    }



    public void HomeButton()
    {
        Advertisements.Instance.ShowInterstitial();
        Initiate.Fade("Menu", Color.white, 1.0f);
    }


    public void RestartButton()
    {
        Advertisements.Instance.ShowInterstitial();
        Initiate.Fade(SceneManager.GetActiveScene().name, Color.white, 1.0f);
    }

    public void LevelComplete()
    {
      
            // The index stops at the last child: with 5 levels, completing index 4 keeps 4, so
            // that level is replayed.
            if (index < LevelParent.transform.childCount - 1) index++;
            PlayerPrefs.SetInt("LevelComplete", Mathf.Max(index, PlayerPrefs.GetInt("LevelComplete")));
            PlayerPrefs.SetInt("CurrentLevel", index);

       

    }

}
