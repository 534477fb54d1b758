using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Runs one level: tracks player health and kills against a per-level target, and opens menues by
/// index (2 game over, 3 level complete). The level comes from PlayerPrefs "myLevel" and the
/// highest unlocked level from "levelup".
/// </summary>
public class GameManager : MonoBehaviour {

    private int enemyCount;
    private int total_enemy;
    public GameObject player;
    public GameObject[] PlayerPoints;
    public GameObject[] Levels;
    public Slider PlayerHealth;
    public Slider EnemyHealth;
    public GameObject[] menues;
    private int target_enemy ;
    public float health = 100f;
    
	
    void Awake()
    {
       

    }

    void Start()
    {
        enemyCount = 0;

         
        // GetInt returns 0 for a missing key, so 0 means first run. Seeding "levelup" with 2
        // unlocks only level 1, because level buttons are enabled when their number is below
        // "levelup".
        if (PlayerPrefs.GetInt("levelup") != 0)
        {
          
        }
        else
        {
            // set first unlocked level 
            PlayerPrefs.SetInt("levelup", 2);
        }
        // Levels is indexed by the level number itself, so it needs an entry at every index up to
        // the highest level.
        if (Application.loadedLevelName == "1")
        {
        // Set Active Selected Level 
        Levels[PlayerPrefs.GetInt("myLevel")].SetActive(true);
        // Set Position Of Levels
        playerPosition();
        
        }
        
        // Add Ad fo Unity
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        
       
    }

    void Update()
    {
        // if you press back in the Main Menu, the Game is closing   
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Find returns null when no active object has that name, which tests as false here.
            if ((GameObject.Find("MainMenu") || (Application.loadedLevelName == "MainMenu")))
            {
               
                Application.Quit();
            }
           
        }
    }

   
    /// <summary>
    /// The game ends only when health drops below zero, not at zero. Example: from 100 with hits of
    /// 50, two hits leave 0 and the third gives -50. Health and the slider start at 100 and are
    /// reset per level.
    /// </summary>
    private void CalculatePlayerHealth( float hp) { 
                health -= hp;
                PlayerHealth.value -= hp;
      
              if (health < 0) {
                  // The GameOver check keeps later hits from reopening the menu and replaying the
                  // ad. The pause below still applies every time.
                  if (!GameObject.Find("GameOver"))
                  {
                      // if player is dead load Game Over Menu , And set timeScale is zero for stoping the Game
                      GameObject.Find("GameManager").SendMessage("LoadMenu", 2);
                      // Show Ad
                      UnityEngine.Advertisements.Advertisement.Show();
                      Debug.Log("Player dead");
                  }
                  Time.timeScale = 0;

                }
       
    }
   
    // for Loading the Menu 
    public void LoadMenu(int index)
    {
        menues[index].SetActiveRecursively(true);
    }
    // for UnLoading the Menus
    public void UnLoadMenu(int index)
    {
        menues[index].SetActiveRecursively(false);
        // Undoes the timeScale = 0 set by game over and level complete.
        Time.timeScale = 1;
    }
    // when Player Killed the Enemy , Call this method 
    private void TotalKill(int enemy_kill) {
        enemyCount += enemy_kill;
        EnemyHealth.value  -= enemy_kill;
        Debug.Log(enemy_kill);  
        
        // and for Every Kill , set the Total Kill in PlayerPrefs
        PlayerPrefs.SetInt("TotalKills", PlayerPrefs.GetInt("TotalKills")+ enemy_kill);

        // if all enemies are diead , do process
        if (PlayerPrefs.GetInt("myLevel") == 1)
        { if (enemyCount == 6)
            {
                StartCoroutine(Menu());
            }
        }
        else if( PlayerPrefs.GetInt("myLevel") == 2)
        {
            if (enemyCount == 8)
            {
                StartCoroutine(Menu());
            }
        }
        else if(PlayerPrefs.GetInt("myLevel") == 3)
        {
            if (enemyCount == 14)
            {
                StartCoroutine(Menu());
            }
        }
        else if(PlayerPrefs.GetInt("myLevel")== 4)
        {
            if (enemyCount == 15)
            {
                StartCoroutine(Menu());
            }
        }
        else if(PlayerPrefs.GetInt("myLevel") == 5)
        {
            if (enemyCount == 16)
            {
                StartCoroutine(Menu());
            }
        }
        else if( PlayerPrefs.GetInt("myLevel") == 6)
        {
            if (enemyCount == 15)
            {
                StartCoroutine(Menu());
            }
        }
        else if (PlayerPrefs.GetInt("myLevel") == 7 && enemyCount == 7)
        {
                StartCoroutine(Menu());
            
        }
        }
    // if Player finish the lavel , Set Next Level
    private void PlayerPrefSet() {
        // Only clearing the highest unlocked level raises "levelup". Example: with levelup 4,
        // clearing level 3 gives 5, and replaying level 2 changes nothing.
        if (PlayerPrefs.GetInt("myLevel") < PlayerPrefs.GetInt("levelup")) {
            if ((PlayerPrefs.GetInt("levelup") - PlayerPrefs.GetInt("myLevel")) == 1) {
                PlayerPrefs.SetInt("levelup", PlayerPrefs.GetInt("levelup") + 1);
            }
        }
    }
    // When the Player Clear the Enemies , This Coroutine Start 
    IEnumerator Menu() {
        // Show interstitial ad
        UnityEngine.Advertisements.Advertisement.Show();
        // Set New next Level 
        PlayerPrefSet();
        // WaitForSeconds runs on scaled time, so the pause must come after it. Set first, the
        // coroutine would never resume.
        yield return new WaitForSeconds(3f);
        // Load that the Level Complete Menu
        LoadMenu(3);
        enemyCount = 0;
        Time.timeScale = 0;

    }
    // Next in the Level Up Menu : hide the cleared level, show the next one and set its position
    private void ChangeLevel(int level)
    {
        Levels[level - 1].SetActive(false);
        Levels[level].SetActive(true);
        health = 100f;
        playerPosition();
    }
    // Set Everylevels position 
    public void playerPosition()
    {
        // Level 1 , 100 health , Level Enemy is 6 
        if (PlayerPrefs.GetInt("myLevel") == 1)
        {
            target_enemy = 6;
            this.PlayerHealth.maxValue = 100;
            PlayerHealth.value = 100;
           
            this.target_enemy = 6;
            this.EnemyHealth.maxValue = target_enemy;
            this.EnemyHealth.value = target_enemy;
            
        }
        // Level 2 , 100 health , Level Enemy is 8 , PlayerPosition is In PlayerPoints
        if (PlayerPrefs.GetInt("myLevel") == 2)
        {
            this.PlayerHealth.maxValue = 100;
            this.PlayerHealth.value = 100;
            
            this.target_enemy = 8;
            this.EnemyHealth.maxValue = target_enemy;
            this.EnemyHealth.value = target_enemy;
            player.transform.position = new Vector3(PlayerPoints[0].transform.position.x, PlayerPoints[0].transform.position.y, PlayerPoints[0].transform.position.z);  
        }
        // Level 3 , 100 health , Level Enemy is 14 , PlayerPosition is In PlayerPoints
        else if (PlayerPrefs.GetInt("myLevel") == 3)
        {
            this.PlayerHealth.maxValue = 100;
            this.PlayerHealth.value = 100;
           
            this.target_enemy = 14;
            this.EnemyHealth.maxValue = target_enemy;
            this.EnemyHealth.value = target_enemy;
            player.transform.position = new Vector3(PlayerPoints[1].transform.position.x, PlayerPoints[1].transform.position.y, PlayerPoints[1].transform.position.z); 
        }
        //Level 4 , 100 health , Level Enemy is 15 , PlayerPosition is In PlayerPoints
        else if(PlayerPrefs.GetInt("myLevel") == 4)
        {
            this.PlayerHealth.maxValue = 100;
            this.PlayerHealth.value = 100;
           
            this.target_enemy = 15;
            this.EnemyHealth.maxValue = target_enemy;
            this.EnemyHealth.value = target_enemy;
            player.transform.position = new Vector3(PlayerPoints[2].transform.position.x, PlayerPoints[2].transform.position.y, PlayerPoints[2].transform.position.z); 
        }
        // Level 5 , 100 health , Level Enemy is 16 , PlayerPosition is In PlayerPoints
        else if(PlayerPrefs.GetInt("myLevel") == 5)
        {
            this.PlayerHealth.maxValue = 100;
            this.PlayerHealth.value = 100;

            this.target_enemy = 16;
            this.EnemyHealth.maxValue = target_enemy;
            this.EnemyHealth.value = target_enemy;
            player.transform.position = new Vector3(PlayerPoints[3].transform.position.x, PlayerPoints[3].transform.position.y, PlayerPoints[3].transform.position.z); 
        }
        // Level 6 , 100 health , Level Enemy is 15 , PlayerPosition is In PlayerPoints
        else if(PlayerPrefs.GetInt("myLevel") == 6)
        {
            this.PlayerHealth.maxValue = 100;
            this.PlayerHealth.value = 100;
            
            this.target_enemy = 15;
            this.EnemyHealth.maxValue = target_enemy;
            this.EnemyHealth.value = target_enemy;
            player.transform.position = new Vector3(PlayerPoints[4].transform.position.x, PlayerPoints[4].transform.position.y, PlayerPoints[4].transform.position.z); 
        }
        // Level 7 , 100 health , Level Enemy is 7 , PlayerPosition is In PlayerPoints
        else if(PlayerPrefs.GetInt("myLevel") == 7)
        {
            this.PlayerHealth.maxValue = 100;
            this.PlayerHealth.value = 100;
            
            this.target_enemy = 7;
            this.EnemyHealth.maxValue = target_enemy;
            this.EnemyHealth.value = target_enemy;
            player.transform.position = new Vector3(PlayerPoints[5].transform.position.x, PlayerPoints[5].transform.position.y, PlayerPoints[5].transform.position.z); 
        }
    }

}
