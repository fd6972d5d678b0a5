// Small replacement for the fade asset: with no screen to fade, it loads the scene.
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Initiate
{
    public static void Fade(string scene, Color color, float multiplier)
    {
        SceneManager.LoadScene(scene);
    }
}
