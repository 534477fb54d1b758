using UnityEngine;
using UnityEngine.UI;
public class LevelComplete : MonoBehaviour {
    // block the Level Menu for Next Levels
    public int num;
    private Button myButton;
    void Awake()
    {
        if (gameObject.GetComponent<Button>())
        {
            myButton = GetComponent<Button>();
            // The button's name must be its level number, or int.Parse throws.
            num = int.Parse(myButton.name);
        }
    }
    void Start()
    {

        if (myButton)
        {
            // Example: levelup 2 enables only button "1".
            if (num < PlayerPrefs.GetInt("levelup"))
            {
                myButton.interactable = true;
            }
            else
            {
                myButton.interactable = false;
            }
        }


    }
    void Update()
    {
       
	}
    // When Selected Level , Set level and Play game
    public void BtnControl(int level)
    {
        PlayerPrefs.SetInt("myLevel", level);
        Application.LoadLevel(3);
    }
    // For Back the Menu
    public void BtnBack(string btnback)
    {
        if (btnback == "back")
        {
            Application.LoadLevel(0);
        }
    }
}
