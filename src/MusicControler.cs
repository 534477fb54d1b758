/*
 * Keeps the music and sound on/off settings in PlayerPrefs and mirrors them on two toggles; Awake
 * sets the toggles from saved values, and ToggleMusic saves the music toggle's state and enables
 * or disables the music source.
 */
using UnityEngine;
using UnityEngine.UI;
public class MusicControler : MonoBehaviour {
    // Music and Sound ON and OFF
    public Toggle musicTogle;
    public Toggle soundToggle;
    public AudioSource Musix;
    void Awake()
    {
        // An unset key reads 0, so both settings default to on only once, on first launch.
        if (PlayerPrefs.GetInt("Game Start First") == 0)
        {
            PlayerPrefs.SetInt("music", 1);
            PlayerPrefs.SetInt("sound", 1);
            PlayerPrefs.SetInt("Game Start First", 1);
        }
        // Any saved value other than 1 shows the toggle off.
        if (PlayerPrefs.GetInt("music") == 1)
        {
            musicTogle.isOn = true;
        }
        else
        {
            musicTogle.isOn = false;
        }
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            soundToggle.isOn = true;
        }
        else
        {
            soundToggle.isOn = false;
        }

    }
	void Start () {
       
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    // Music ON and OFF
    public void ToggleMusic()
    {
        if (musicTogle.isOn)
        {
            Debug.Log("True");
            PlayerPrefs.SetInt("music", 1);
            Musix.enabled = true;
        }
        else
        {
            Debug.Log("False");
            PlayerPrefs.SetInt("music", 0);
            Musix.enabled = false;
        }
    }
}
