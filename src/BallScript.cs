/*
 * Controls the ball: kinematic on each enable, a shared sound on collisions, and scene reloads on
 * entering triggers whose names contain "End" or "Target", the latter also saving progress through
 * InGameUi.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

public class BallScript : MonoBehaviour
{
    Rigidbody2D rgbd;
    private void OnEnable()
    {
       
       
        rgbd = GetComponent<Rigidbody2D>();
        // While kinematic, gravity and collision forces do not move the ball.
        rgbd.isKinematic = true;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
   
        // Skipping when the clip is already playing keeps rapid bounces from restarting it.
        if (!FindObjectOfType<InGameUi>().soundeffect.isPlaying)
            FindObjectOfType<InGameUi>().soundeffect.Play();
      
    }

  

    private void OnTriggerEnter2D(Collider2D incoming)
    {
        
        if (incoming.name.Contains("End"))
        {
            
          
            Initiate.Fade(SceneManager.GetActiveScene().name, Color.white, 1.0f);
        }

        if (incoming.name.Contains("Target"))
        {

            Advertisements.Instance.ShowInterstitial();

            // Runs before the reload so the reloaded scene reads the advanced CurrentLevel.
            FindObjectOfType<InGameUi>().LevelComplete();

            this.gameObject.SetActive(false);
           

            Initiate.Fade(SceneManager.GetActiveScene().name, Color.white, 1.0f);
        }
      
    }


   

}
