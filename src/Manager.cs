/*
 * Persistent singleton that survives scene loads and holds the audio sources, the chosen
 * difficulty and a CreditManager. On the first launch it grants 5000 coins of currency 0. It then
 * starts the music and, unless dontGo is set, loads the main menu. Sound and music settings are
 * read from PlayerPrefs, where 0 means on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Manager : MonoBehaviour
{
    public static Manager instance;
    public CreditManager creditManager;
    public AudioSource musicAud;
    public AudioSource sfxAud;

    public AudioClip click;
    public AudioClip win;
    public AudioClip lose;
    public AudioClip cardSound;

    public enum DifficultyLevel { easy , medium , hard}
    public DifficultyLevel difficultyLevel;

    public bool reset;
    public bool dontGo;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
        Advertisement.Initialize("YOUR_GAME_ID");
        // With reset set, every PlayerPrefs key is wiped before Start's first-play check, so the
        // coin grant and the default on settings apply again.
        if(reset)
            PlayerPrefs.DeleteAll();

        creditManager = new CreditManager();
        creditManager.Initialise();
    }

    private void Start()
    {
        // The "firstplay" key reads 0 until set here, so the grant happens once per fresh
        // PlayerPrefs.
        if(PlayerPrefs.GetInt("firstplay") == 0)
        {
            PlayerPrefs.SetInt("firstplay", 1);
            creditManager.addBalance(0,5000);
        }
        PlayBackgroundMusic();
        if(!dontGo)
            Invoke("GotoMenu",0.2f);
    }

    void GotoMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void PlayBackgroundMusic()
    {
        // The isPlaying check keeps a repeat call from restarting a track that is already playing.
        if(PlayerPrefs.GetInt("music") == 0 && !musicAud.isPlaying)
            musicAud.Play();
    }

    public void StopBackgroundMusic()
    {
        musicAud.Stop();
    }

    public void PlayClickSound()
    {
        if (PlayerPrefs.GetInt("sfx") == 0)
            sfxAud.PlayOneShot(click);
    }

    public void PlayWinSound()
    {
        if (PlayerPrefs.GetInt("sfx") == 0)
            sfxAud.PlayOneShot(win);
    }

    public void PlayLoseSound()
    {
        if (PlayerPrefs.GetInt("sfx") == 0)
            sfxAud.PlayOneShot(lose);
    }

    public void PlayCardSound()
    {
        if (PlayerPrefs.GetInt("sfx") == 0)
            sfxAud.PlayOneShot(cardSound);
    }
}
