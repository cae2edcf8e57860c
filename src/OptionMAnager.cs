/*
 * Toggles global audio through AudioListener.volume, keeps both sound buttons' materials in step
 * and saves the choice under AudioPlayer, where 1 means on.
 */
using UnityEngine;

public class OptionMAnager : MonoBehaviour
{
    public static OptionMAnager instance;
    public GameObject btnSound_HomeScreen;
    public GameObject btnSound_OptionScreen;
    public Material matOff;
    public Material matOn;
    /// <summary>
    /// Holds the state the next toggle will apply, the opposite of the current one: after sound is
    /// switched on, this is 0.
    /// </summary>
    private int sound;

    private void Awake()
    {
        instance = this;
    }

    private void checkSoundstatus()
    {
        if (this.sound == 1)
        {
            AudioListener.volume = 1f;
            this.btnSound_HomeScreen.GetComponent<Renderer>().material = this.matOn;
            this.btnSound_OptionScreen.GetComponent<Renderer>().material = this.matOn;
            this.sound = 0;
        }
        else
        {
            AudioListener.volume = 0f;
            this.btnSound_HomeScreen.GetComponent<Renderer>().material = this.matOff;
            this.btnSound_OptionScreen.GetComponent<Renderer>().material = this.matOff;
            this.sound = 1;
        }
    }

    public void SetSoundOnOff()
    {
        if (this.sound == 1)
        {
            AudioListener.volume = 1f;
            this.btnSound_HomeScreen.GetComponent<Renderer>().material = this.matOn;
            this.btnSound_OptionScreen.GetComponent<Renderer>().material = this.matOn;
            PlayerPrefs.SetInt("AudioPlayer", 1);
            this.sound = 0;
        }
        else
        {
            AudioListener.volume = 0f;
            this.btnSound_HomeScreen.GetComponent<Renderer>().material = this.matOff;
            this.btnSound_OptionScreen.GetComponent<Renderer>().material = this.matOff;
            PlayerPrefs.SetInt("AudioPlayer", 0);
            this.sound = 1;
        }
    }

    private void Start()
    {
        if (PlayerPrefs.HasKey("AudioPlayer"))
        {
            this.sound = PlayerPrefs.GetInt("AudioPlayer");
        }
        else
        {
            // With no saved choice, sound starts on.
            this.sound = 1;
        }
        // Applies the loaded value: a saved 1 turns audio on and leaves sound at 0, so the first
        // press of SetSoundOnOff turns it off and saves 0.
        this.checkSoundstatus();
    }
}
