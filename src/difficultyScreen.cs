/*
 * Difficulty picker. Each button plays the click, stores its level on the persistent Manager and
 * loads the Gameplay scene, where PlayEnemyTurn reads the level. The menu button returns to
 * MainMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class difficultyScreen : MonoBehaviour
{
    public void OnMenuClick()
    {
        Manager.instance.PlayClickSound();
        SceneManager.LoadScene("MainMenu");
    }

    public void OnEasyClick()
    {
        Manager.instance.PlayClickSound();
        // Set before the scene load so GameplayScript finds the level on Manager.instance, which
        // survives the scene change.
        Manager.instance.difficultyLevel = Manager.DifficultyLevel.easy;
        SceneManager.LoadScene("Gameplay");
    }

    public void OnMediumClick()
    {
        Manager.instance.PlayClickSound();
        Manager.instance.difficultyLevel = Manager.DifficultyLevel.medium;
        SceneManager.LoadScene("Gameplay");
    }

    public void OnHardClick()
    {
        Manager.instance.PlayClickSound();
        Manager.instance.difficultyLevel = Manager.DifficultyLevel.hard;
        SceneManager.LoadScene("Gameplay");
    }
}
