/*
 * Runs the main menu. It builds one showcase copy of every car in PlayerCars and shows the
 * selected one at the spawn point. It handles buying and selecting cars using the "Currency" value
 * and "<name>Owned" flags in PlayerPrefs. It also switches between menu panels, stores level,
 * track and mode choices, and loads the race scene. Awake must call CreateCars before SpawnCar,
 * because SpawnCar indexes createdCars.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuHandler : MonoBehaviour
{
    static MainMenuHandler _instance;

    [Header("Spawn Location Of The Cars")]
    public Transform carSpawnLocation;

    internal GameObject[] createdCars;
    public 	GameObject currentCar;
    internal int carIndex;
    internal int modeIndex;

    [Header("UI Menus")]
    public GameObject[] Menus;


    [Header("UI Loading Section")]
    AsyncOperation async;
    public GameObject loadingScreen;
    internal GameObject[] currentCarControllers;

	[Header("Other UIs")]
    public Text currency;
    public GameObject buyCarButton;
    public GameObject selectCarButton;
    public GameObject unlockCarsBtn;
    public GameObject unlockLevelsBtn;

    AudioSource mainMenuSoundtrack;


    /// <summary>
    /// Finds the scene's handler with FindObjectOfType on first use and keeps it.
    /// </summary>
    public static MainMenuHandler Instance{
    	get{
        	if(_instance == null){
            	_instance = FindObjectOfType<MainMenuHandler>();
            }
            return _instance;
        }
    }

    void Awake(){
        SoundsManager.Instance.Init();

        // Puts time scale and audio back to normal in case an earlier scene left them paused or
        // muted.
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        AudioListener.pause = false;
        Application.targetFrameRate = 60;

        carIndex = PlayerPrefs.GetInt("SelectedPlayerCarIndex", 0);
        CreateCars();
        SpawnCar();

        unlockCarsBtn.SetActive(false);
        // The unlock-cars button shows if any car is still locked.
        for (int i = 0; i < PlayerCars.Instance.cars.Length; i++)
        {
            if (PlayerCars.Instance.cars[i].unlocked == false)
            {
                unlockCarsBtn.SetActive(true);
            }
        }

        unlockLevelsBtn.SetActive(true);
        // 9 is the same value UnlockAllLevels writes, so after that call the button stays hidden.
        if (PlayerPrefs.GetInt("UnlockedLevels", 0) >= 9)
            unlockLevelsBtn.SetActive(false);

        // One-shot flag: it is reset to 0 before Menus[3] opens, so it only takes effect on the
        // next menu load after it is set.
        if(PlayerPrefs.GetInt("CalledByNext",0)==1)
        {
            PlayerPrefs.SetInt("CalledByNext", 0);
            EnableMenu(Menus[3]);
        }

    }

    void Update()
    {
        // "F0" prints the whole-number currency without decimals; the text is refreshed every
        // frame.
        currency.text = PlayerPrefs.GetInt("Currency", 0).ToString("F0");
    }

    void CreateCars()
    {
		createdCars = new GameObject[PlayerCars.Instance.cars.Length];
        currentCarControllers = new GameObject[createdCars.Length];
        for (int i = 0; i < createdCars.Length; i++)
        {
            createdCars[i] = Instantiate(PlayerCars.Instance.cars[i].playerCarShowcase);
            createdCars[i].SetActive(false);
        }
    }



    public void SpawnCar()
    {
        // Out-of-range indices return before any button or showcase changes.
        if (PlayerCars.Instance.cars.Length <= 0 || carIndex >= PlayerCars.Instance.cars.Length)
            return;

        if (PlayerCars.Instance.cars[carIndex].price <= 0 || PlayerCars.Instance.cars[carIndex].unlocked == true)
        {
            PlayerPrefs.SetInt(createdCars[carIndex].name + "Owned", 1); // free cars not to unlock
        }

        // The key is built from the instance name, which Instantiate gives a "(Clone)" suffix; for
        // example, a prefab named Jeep gives the key "Jeep(Clone)Owned".
        if (PlayerPrefs.GetInt(createdCars[carIndex].name + "Owned") == 1)
        {
            PlayerCars.Instance.cars[carIndex].unlocked = true;

            if(buyCarButton.GetComponentInChildren<Text>())
				buyCarButton.GetComponentInChildren<Text>().text = string.Empty;
            
            buyCarButton.SetActive(false);
            selectCarButton.SetActive(true);
        }
        else
        {
            selectCarButton.SetActive(false);
            buyCarButton.SetActive(true);

            if(buyCarButton.GetComponentInChildren<Text>())
                buyCarButton.GetComponentInChildren<Text>().text = "BUY FOR\n" + PlayerCars.Instance.cars[carIndex].price.ToString("F0");
        }

        // Hides every showcase car and resets it to the spawn pose, so only the selected car is
        // visible.
        for (int i = 0; i < createdCars.Length; i++)
        {
            createdCars[i].SetActive(false);
			createdCars[i].transform.position = carSpawnLocation.position;
			createdCars[i].transform.rotation = carSpawnLocation.rotation;
        }

		createdCars[carIndex].SetActive(true);
        currentCar = createdCars[carIndex];
    }



    public void BuyCar()
    {
        // With currency 500 and price 300, the balance drops to 200 and the car is marked owned.
        // If money is short, nothing changes.
        if (PlayerPrefs.GetInt("Currency") >= PlayerCars.Instance.cars[carIndex].price)
        {
            PlayerPrefs.SetInt("Currency", PlayerPrefs.GetInt("Currency") - PlayerCars.Instance.cars[carIndex].price);
        }
        else
        {
            return;
        }

        PlayerPrefs.SetInt(createdCars[carIndex].name + "Owned", 1);
        // Redraws the showcase so the buy button gives way to the select button.
        SpawnCar();
    }

    public void SelectCar()
    {
        PlayerPrefs.SetInt("SelectedPlayerCarIndex", carIndex);
    }


    /// <summary>
    /// Moves through the cars and wraps around; with 4 cars, index 3 goes to 0 here and 0 goes to 3
    /// in NegativeCarIndex.
    /// </summary>
    public void PositiveCarIndex()
    {
        carIndex++;
        if (carIndex >= createdCars.Length)
        {
            carIndex = 0;
        }
        SpawnCar();
    }

    public void NegativeCarIndex()
    {
        carIndex--;
        if (carIndex < 0)
        {
            carIndex = createdCars.Length - 1;
        }
        SpawnCar();
    }








    /// <summary>
    /// Acts as a toggle: an open panel is closed. Otherwise every menu and the loading screen are
    /// hidden first, so only one panel shows at a time.
    /// </summary>
    public void EnableMenu(GameObject activeMenu)
    {
        if (activeMenu.activeSelf == true)
        {
            activeMenu.SetActive(false);
        }
        else
        {
            for (int i = 0; i < Menus.Length; i++)
            {
                Menus[i].SetActive(false);
            }
            loadingScreen.SetActive(false);
            activeMenu.SetActive(true);
        }
    }



    public void SelectCarAndGo()
    {
        SelectCar();
        EnableMenu(loadingScreen);
        // Saves the selected car, shows the loading screen and loads the scene by name.
        SceneManager.LoadScene("FirstFinalTrack_RGK");
    }


    /// <summary>
    /// These only write the choice to PlayerPrefs; nothing in this class reads it back.
    /// </summary>
    public void SelectLevel(int LevelIndex)
    {
        PlayerPrefs.SetInt("SelectedLevelIndex", LevelIndex);
    }

    public void SelectTrack(int TrackIndex)
    {
        PlayerPrefs.SetInt("SelectedTrackIndex", TrackIndex);
    }

    public void SelectMode(int _modeIndex)
    {
        PlayerPrefs.SetInt("SelectedModeIndex", _modeIndex);
    }


    public void BestScores()
    {
        
    }



    public void QuitGame()
    {
        Application.Quit();
    }


    public void ButtonClip()
    {
        SoundsManager.Instance.PlayButtonSound();
    }

    public void ButtonClip(AudioClip clip)
    {
        SoundsManager.Instance.PlaySound(clip);
    }

    public void StartButtonClip()
    {
        
    }


    public void UnlockAllLevels()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 9);
    }

    /// <summary>
    /// Only writes the ownership flags; the buttons update the next time SpawnCar runs.
    /// </summary>
    public void UnLockAllCars()
    {
        for (int i = 0; i < createdCars.Length; i++)
        {
            PlayerPrefs.SetInt(createdCars[i].name + "Owned", 1);
        }
    }

    

}
