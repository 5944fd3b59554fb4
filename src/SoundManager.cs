/*
 * Settings screen that flips the "sfx" and "music" PlayerPrefs flags between 0 (on) and 1 (off).
 * It updates the button sprites to match and starts or stops background music through
 * Manager.instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour
{
    public Image soundButton;
    public Image musicButton;
    public Slider soundSlider;
    public Slider musicSlider;

    public Sprite soundOnSprite;
    public Sprite soundOffSprite;
    public Sprite musicOnSprite;
    public Sprite musicOffSprite;


    // Start is called before the first frame update
    void Start()
    {
        SetButtons();
    }

    public void OnBackClick()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void SetButtons()
    {
		// The null checks let a scene omit either button.
		if(soundButton != null)
			soundButton.sprite = IsSoundOn () ? soundOnSprite : soundOffSprite; //if sound on else off
		if(musicButton != null)
			musicButton.sprite = IsMusicOn () ? musicOnSprite : musicOffSprite;
    }

    //button functions
    public void OnSoundButtonClick()
    {
        // The click plays before the flag flips. Turning sound off still clicks, and turning it on
        // is silent.
        Manager.instance.PlayClickSound();
        PlayerPrefs.SetInt("sfx", PlayerPrefs.GetInt("sfx") == 0 ? 1 : 0);
        SetButtons();
    }

    public void OnMusicButtonClick()
    {
        Manager.instance.PlayClickSound();
        PlayerPrefs.SetInt("music", PlayerPrefs.GetInt("music") == 0 ? 1 : 0);
        SetButtons();
        // Reads the flag just written, so 0 here means music was turned on.
        if (PlayerPrefs.GetInt("music") == 0)
            Manager.instance.PlayBackgroundMusic();
        else
            Manager.instance.StopBackgroundMusic();
    }

    bool IsSoundOn()
    {
        return PlayerPrefs.GetInt("sfx") == 0 ? true : false;
    }

    bool IsMusicOn()
    {
        return PlayerPrefs.GetInt("music") == 0 ? true : false;
    }

}
