/*
 * Keeps one ControlGame alive across scene loads and reaches it through the static Instance. The
 * first Awake creates the data managers, loads or creates player data, and starts or stops the
 * AudioSource from the sound setting. It also flags narrower screens for scaling and sets adsAllow
 * from two StartAds checks. Pausing the app saves user data and PlayerPrefs through StopGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlGame : MonoBehaviour {

    [HideInInspector]
    public UserDataManager userDataManager;
    [HideInInspector]
    public PlayerData playerData;
    [HideInInspector]
    public ConfigDataManager configDataManager;
    [HideInInspector]
    public LanguageText languageText;
    [HideInInspector]
    public AudioSource audioSource;

    public GoogleAnalytics googleAnalytics;

    [HideInInspector]
    public bool needScaleGamePole;

    [HideInInspector] public static ControlGame Instance = null;
    [HideInInspector] public bool adsAllow = true;


    void Awake() {
        // The first Awake claims Instance. Copies that wake later in newly loaded scenes destroy
        // their own GameObject.
        if (Instance == null) {
            Instance = this;

            DontDestroyOnLoad(gameObject);

            userDataManager = new UserDataManager();
            configDataManager = new ConfigDataManager();
            languageText = new LanguageText();

            // If loading fails, new player data is built from the device's system language.
            if (!userDataManager.Load()) {
                userDataManager.playerData = new PlayerData(UnityEngine.Application.systemLanguage);
            }

            playerData = userDataManager.playerData;

            audioSource = gameObject.GetComponent<AudioSource>();

            // SoundControl reads Instance.playerData, so it must run after Instance and playerData
            // are set above.
            SoundControl();

            // For example, 1024x768 gives 1.33, which is below 1.5, so needScaleGamePole is set.
            // 1920x1080 gives 1.78 and leaves it false.
            float ratio = (float)Screen.width / (float)Screen.height;

            if (ratio < 1.5f) {
                needScaleGamePole = true;
                Debug.Log(Screen.width + "/" + Screen.height + "=" + ratio);
            }

            // An analytics object assigned in the Inspector logs the current scene. Otherwise one
            // is fetched, and nothing is logged on this pass.
            if (googleAnalytics != null) {
                googleAnalytics.LogScreen(Application.loadedLevelName);
            }
            else {
                googleAnalytics = CommonFunctional.GetAnalyticObj();
            }



            bool sendAllowLvl = CommonFunctional.StartAds(0);
            bool sendAllowGameEnd = CommonFunctional.StartAds(1);

            // Ads are allowed when either StartAds(0) or StartAds(1) returns true.
            adsAllow = sendAllowLvl || sendAllowGameEnd;

        }
        else if (Instance != this) {
            Destroy(gameObject);
        }
    }

    void OnApplicationPause(bool PauseState) {
        if (PauseState == true) {
            StopGame();
        }
    }

    public void StopGame() {
        userDataManager.Save();
        PlayerPrefs.Save();
        Debug.Log("save config");
    }

    public void SoundControl() {
        // Works on the singleton's AudioSource, so a call from any ControlGame affects the
        // surviving instance.
        if (Instance != null) {
            if (Instance.playerData.soundOn) {
                AudioSource audioSource = Instance.GetComponent<AudioSource>();
                if (audioSource != null) {
                    audioSource.Play();
                }
            }
            else {
                AudioSource audioSource = Instance.GetComponent<AudioSource>();
                if (audioSource != null) {
                    audioSource.Stop();
                }
            }
        }
    }
}
