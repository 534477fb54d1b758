/*
 * Drives menu and in-game buttons and keeps the music and sound choices as 0/1 ints in
 * PlayerPrefs. Awake copies the saved flags onto the toggles in scene 0 and starts the music, and
 * Start resets time and preloads an interstitial in scene "1". BtnControl picks its branch by
 * which menu object can currently be found. Pause sets Time.timeScale to 0, and Start sets it back
 * to 1 whenever a scene with this component loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
	public Toggle Tmusic;
	public AudioSource Musix;
	public Toggle Sounds;
	public AudioSource btnSound;
	public GameObject Btn_swap;
	void Awake()
	{
		if (Application.loadedLevelName == "1")
		{
			// The swap button shows only for saved levels 2, 4, 5, 6 and 7. A missing "myLevel"
			// key reads as 0, so the button is hidden.
			if (PlayerPrefs.GetInt("myLevel") == 2 ||PlayerPrefs.GetInt("myLevel") == 4 || PlayerPrefs.GetInt("myLevel") == 5 || PlayerPrefs.GetInt("myLevel") == 6 || PlayerPrefs.GetInt("myLevel") == 7)
			{
				Btn_swap.SetActive(true);
			}
			else
			{
				Btn_swap.SetActive(false);
			}

				
		}
		CheckSoundToggle();
		if(PlayerPrefs.GetInt("music") == 1){
			// The toggles are synced only in build index 0. Music still starts in any scene when
			// the flag is 1, and a missing key reads as 0, so music stays off.
			if(Application.loadedLevel == 0){
			Tmusic.isOn = true;
			}
			Musix.Play();
		}else{
			if(Application.loadedLevel == 0){
			Tmusic.isOn = false;
			}
		}
	}
  	/// <summary>
  	/// Copies the saved sound flag onto the toggle, again only in scene 0.
  	/// </summary>
  	void CheckSoundToggle(){
		if(PlayerPrefs.GetInt("sound") == 1){
			if(Application.loadedLevel == 0){
			Sounds.isOn = true;
			}
		}else{
			if(Application.loadedLevel == 0){
			Sounds.isOn = false;
			}
		}
	}
	void Start()
	{
		// Time.timeScale carries over scene loads, so a scene left from the paused state would
		// otherwise stay frozen.
		Time.timeScale = 1;
		if (Application.loadedLevelName == "1")
		{
			// Requests the interstitial ahead of time so the Pause branch can show it.
			GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().RequestInterstitial();
		}
	}
    public void BtnControl(string btnName)
    {
		// Find returns only active objects, and the first name found wins. If MainMenu and
		// PauseMenu were both active, only the MainMenu buttons would respond.
		if(GameObject.Find("MainMenu")){
			if(btnName == "Play"){
				if(PlayerPrefs.GetInt("sound") == 1){
      				btnSound.Play();
				}
				Application.LoadLevel("LevelCompleteLoader");
			}else if(btnName == "Rate"){
				if(PlayerPrefs.GetInt("sound") == 1){
      				btnSound.Play();
				}
			    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			}else if(btnName == "More"){
				if(PlayerPrefs.GetInt("sound") == 1){
      				btnSound.Play();
				}
				Application.OpenURL("https://play.google.com/store/apps/developer?id=ExampleStudio");

			}
		}else if(GameObject.Find("PauseMenu")){
					if(btnName == "Resume"){
						if(PlayerPrefs.GetInt("sound") == 1){
							btnSound.Play();
						}
								// GameManager closes overlay 1 before time resumes.
								GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
								Time.timeScale = 1;
						}else if(btnName == "Retry"){
							if(PlayerPrefs.GetInt("sound") == 1){
								btnSound.Play();
							}
							Time.timeScale = 1;
							GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
							// Reloads the current scene by index, so Retry restarts the same
							// level.
							Application.LoadLevelAsync(Application.loadedLevel);

						}else if(btnName == "Main"){
							if(PlayerPrefs.GetInt("sound") == 1){
						        btnSound.Play();
							}
							Time.timeScale = 1;
							GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
							Application.LoadLevelAsync(0);

						}
		}else if(GameObject.Find("GameOver")){
			if(btnName == "Retry"){
				if(PlayerPrefs.GetInt("sound") == 1){
      				btnSound.Play();
				}
					Time.timeScale = 1;
					GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
					 Application.LoadLevelAsync(Application.loadedLevel);
			}else if(btnName == "Main"){
				if(PlayerPrefs.GetInt("sound") == 1){
      				btnSound.Play();
				}
				Application.LoadLevel("MainMenu");
			}
				}else if(GameObject.Find("LevelUp")){
					Debug.Log("Level complete");
					if(btnName == "Next"){
									if(PlayerPrefs.GetInt("sound") == 1){
										btnSound.Play();
									}
									// Level 7 is the last one, so Next goes back to scene 0.
									// Otherwise a saved 3 becomes 4 and GameManager receives
									// ChangeLevel(4).
									if(PlayerPrefs.GetInt("myLevel") == 7){
										Application.LoadLevel(0);
									}else{
										GameObject.Find("GameManager").SendMessage("UnLoadMenu", 3);
										PlayerPrefs.SetInt("myLevel", PlayerPrefs.GetInt("myLevel")+1);
										GameObject.Find("GameManager").SendMessage("ChangeLevel", PlayerPrefs.GetInt("myLevel"));
									}
									
							}else if(btnName == "Main"){
								if(PlayerPrefs.GetInt("sound") == 1){
      								btnSound.Play();
								}
								Debug.Log("main button press");
								Application.LoadLevel("MainMenu");
							}else if(btnName == "Retrys"){
								if(PlayerPrefs.GetInt("sound") == 1){
									btnSound.Play();
								}
								Time.timeScale = 1;
							GameObject.Find("GameManager").SendMessage("UnLoadMenu", 1);
								Application.LoadLevelAsync(Application.loadedLevel);
				
							}
			}else{
					// With no overlay open this is the HUD. The click sound plays here before the
					// button name is checked.
					if(PlayerPrefs.GetInt("sound") == 1){
      				btnSound.Play();
				}
					if(btnName == "Pause"){
						// Pause does nothing while an overlay is already up.
						if(GameObject.Find("PauseMenu") || GameObject.Find("LevelUp") || GameObject.Find("GameOver"))
							return;
						GameObject.Find("GameManager").SendMessage("LoadMenu", 1);
						GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().ShowInterstitial();
						// With time frozen, movement scaled by Time.deltaTime stops until a menu
						// button restores 1.
						Time.timeScale = 0;
					}else if(btnName == "swap"){
						if(PlayerPrefs.GetInt("sound") == 1){
      						btnSound.Play();
						}
					GameObject.FindWithTag("WeaponManager").SendMessage("swapGun");
					}
				}
    }
	/// <summary>
	/// Called when the music toggle changes. Pause, not Stop, so turning the music back on
	/// continues from the same place.
	/// </summary>
	public void ToggleMusic(){
		if(Tmusic.isOn){
			PlayerPrefs.SetInt("music",1);
			Musix.Play();
		}else{
			PlayerPrefs.SetInt("music",0);
			Musix.Pause();
		}
	}
	/// <summary>
	/// Only stores the flag; each button reads it before playing its click.
	/// </summary>
	public void ToggleSound(){
		if(Sounds.isOn){
			PlayerPrefs.SetInt("sound",1);
		}else{
			PlayerPrefs.SetInt("sound",0);
		}
	}
}
