/*
 * Main menu scene that sends play and settings clicks to their scenes. It hides the purchase and
 * restore buttons once the "ads" preference is 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject buyButton;
    public GameObject restoreButton;

    // Start is called before the first frame update
    public void Start(){
        CheckForAdButtons(); //if bought
    }

    void CheckForAdButtons()
    {
        if (PlayerPrefs.GetInt("ads") == 1){
            buyButton.SetActive(false);
            restoreButton.SetActive(false);
        }
    }

    public void OnPlayClick()
    {
        Manager.instance.PlayClickSound();
        SceneManager.LoadScene("Difficulty");
    }
    public void OnSettingsClick()
    {
        Manager.instance.PlayClickSound();
        SceneManager.LoadScene("Settings");
    }

    public void OnAdsBought()
    {
        PlayerPrefs.SetInt("ads", 1);
        // Invoke finds the method by its name string and re-checks the buttons half a second
        // later.
        Invoke("CheckForAdButtons",0.5f);
    }

}
