/*
 * Drives the main menu and the sounds manager through button presses and checks the saved
 * settings, shown buttons and playing audio they leave behind. OpenMenu clears every saved
 * setting, writes the given integers and opens the menu, so each test begins from known saved
 * state; the track tests reuse it. Saved settings and the sounds manager outlive a single test,
 * and the assembly attribute here stops xUnit from running any tests in parallel.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    internal static MainMenuHandler OpenMenu(params (string key, int value)[] saved)
    {
        PlayerPrefs.DeleteAll();
        foreach (var (key, value) in saved)
            PlayerPrefs.SetInt(key, value);
        Host.OpenMenu();
        return Object.FindObjectOfType<MainMenuHandler>();
    }

    /// <summary>
    /// Looked up on each use rather than stored, so a replaced manager is picked up.
    /// </summary>
    static SoundsManager Sounds => SoundsManager.Instance;

    [Fact]
    public void OpeningTheMenuShowsTheSavedCarItsPriceTheCurrencyAndMusic()
    {
        // Floats are written by hand because OpenMenu only takes integers.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetFloat("SoundsVolume", 0.3f);
        PlayerPrefs.SetFloat("MusicVolume", 0.6f);
        PlayerPrefs.SetInt("SelectedPlayerCarIndex", 2);
        PlayerPrefs.SetInt("CalledByNext", 1);
        PlayerPrefs.SetInt("Currency", 150);
        Host.OpenMenu();
        var menu = Object.FindObjectOfType<MainMenuHandler>();

        Assert.Equal(3, menu.createdCars.Length);
        Assert.Same(menu.createdCars[2], menu.currentCar);
        // Only the car at the saved index 2 is shown.
        Assert.Equal(new[] { false, false, true }, menu.createdCars.Select(c => c.activeSelf));
        Assert.Equal(5, menu.currentCar.transform.position.z);
        // Car 2 is not owned, so the buy button shows its price of 2000 and the select button is
        // hidden.
        Assert.True(menu.buyCarButton.activeSelf);
        Assert.False(menu.selectCarButton.activeSelf);
        Assert.Equal("BUY FOR\n2000", menu.buyCarButton.GetComponentInChildren<Text>().text);
        Assert.True(menu.unlockCarsBtn.activeSelf);
        Assert.True(menu.unlockLevelsBtn.activeSelf);
        // With CalledByNext saved as 1, the menu at index 3 opens and the flag is written back as
        // 0.
        Assert.True(menu.Menus[3].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("CalledByNext"));
        Assert.Equal("150", menu.currency.text);
        Assert.True(Sounds.SourceAudio_music.isPlaying);
        Assert.Contains(Sounds.SourceAudio_music.clip, Sounds.MainMenuBGs);
        Assert.Equal((0.3f, 0.6f), (Sounds.SourceAudio_sounds.volume, Sounds.SourceAudio_music.volume));
    }

    [Fact]
    public void AFreeCarIsOwnedAndUnlockingEverythingHidesTheUnlockButtons()
    {
        var menu = OpenMenu();
        Assert.True(menu.selectCarButton.activeSelf);
        Assert.False(menu.buyCarButton.activeSelf);
        // With nothing saved, the car at index 0 counts as owned; its key is built from the
        // clone's name, which carries the '(Clone)' suffix that Instantiate adds.
        Assert.Equal(1, PlayerPrefs.GetInt("Runner(Clone)Owned"));

        Host.Press("UnlockAllLevels");
        Host.Press("UnLockAllCars");
        // From car 0 this wraps to car 2, which after unlocking all cars offers select rather than
        // buy.
        Host.Press("NegativeCarIndex");
        Assert.True(menu.selectCarButton.activeSelf);
        Assert.True(PlayerCars.Instance.cars[2].unlocked);
        Host.OpenMenu();
        menu = Object.FindObjectOfType<MainMenuHandler>();
        Assert.False(menu.unlockLevelsBtn.activeSelf);
    }

    [Fact]
    public void BrowsingWrapsAtBothEnds()
    {
        var menu = OpenMenu();
        Host.Press("NegativeCarIndex");
        Assert.Equal(2, menu.carIndex);
        Assert.Same(menu.createdCars[2], menu.currentCar);
        Host.Press("PositiveCarIndex");
        Assert.Equal(0, menu.carIndex);
        Assert.True(menu.createdCars[0].activeSelf);
        Assert.False(menu.createdCars[2].activeSelf);
    }

    [Fact]
    public void BuyingTakesThePriceOnlyWhenThereIsEnoughCurrency()
    {
        // 1999 is one short of car 2's price of 2000, so the first purchase changes nothing.
        var menu = OpenMenu(("SelectedPlayerCarIndex", 2), ("Currency", 1999));
        Host.Press("BuyCar");
        Assert.Equal(1999, PlayerPrefs.GetInt("Currency"));
        Assert.True(menu.buyCarButton.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Titan(Clone)Owned"));

        // Currency is read from saved settings at press time: 2500 - 2000 leaves 500, which the
        // label then shows.
        PlayerPrefs.SetInt("Currency", 2500);
        Host.Press("BuyCar");
        Assert.Equal(500, PlayerPrefs.GetInt("Currency"));
        Assert.Equal(1, PlayerPrefs.GetInt("Titan(Clone)Owned"));
        Assert.True(menu.selectCarButton.activeSelf);
        Assert.False(menu.buyCarButton.activeSelf);
        Assert.Equal("500", menu.currency.text);
    }

    [Fact]
    public void SelectingACarStoresItAndGoLoadsTheTrack()
    {
        var menu = OpenMenu();
        Host.Press("PositiveCarIndex");
        Host.Press("SelectCar");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedPlayerCarIndex"));

        Host.Press("NegativeCarIndex");
        // Saves index 0 and loads the track: the old menu's loading screen is shown, no menu
        // handler remains, and the track's Transformation and a SoundsManager are found.
        Host.Press("SelectCarAndGo");
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedPlayerCarIndex"));
        Assert.True(menu.loadingScreen.activeSelf);
        Assert.Null(Object.FindObjectOfType<MainMenuHandler>());
        Assert.NotNull(Object.FindObjectOfType<Transformation>());
        Assert.NotNull(Object.FindObjectOfType<SoundsManager>());
    }

    [Fact]
    public void MenusToggleChoicesAreStoredAndQuitAsksTheApplication()
    {
        var menu = OpenMenu();
        menu.EnableMenu(menu.Menus[1]);
        Assert.Equal(new[] { false, true, false, false }, menu.Menus.Select(m => m.activeSelf));
        // A second call on a menu that is already shown hides it again.
        menu.EnableMenu(menu.Menus[1]);
        Assert.False(menu.Menus[1].activeSelf);

        // The integer after the colon goes to the handler; the level is also copied into
        // GlobalScripts.CurrLevelIndex.
        Host.Press("SelectLevel:7");
        Host.Press("SelectTrack:2");
        Host.Press("SelectMode:1");
        Assert.Equal((7, 2, 1), (PlayerPrefs.GetInt("SelectedLevelIndex"), PlayerPrefs.GetInt("SelectedTrackIndex"), PlayerPrefs.GetInt("SelectedModeIndex")));
        Assert.Equal(7, GlobalScripts.CurrLevelIndex);

        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Host.Press("QuitGame");
        // Unsubscribed before asserting so the event keeps no handler from this test.
        Application.quitting -= onQuit;
        Assert.True(quit);

        Host.Press("ButtonClip");
        Assert.Same(Sounds.ButtonClip, Sounds.SourceAudio_sounds.clip);
        // When a clip is given, that clip plays in place of the button sound.
        menu.ButtonClip(Sounds.NITRO);
        Assert.Same(Sounds.NITRO, Sounds.SourceAudio_sounds.clip);
        Assert.True(Sounds.SourceAudio_sounds.isPlaying);
    }

    [Fact]
    public void SoundsSwitchMusicStopOnlyNitroAndRememberVolumes()
    {
        OpenMenu();
        Host.Press("ToGamePlay");
        Assert.Contains(Sounds.SourceAudio_music.clip, Sounds.InGameBGs);
        Host.Press("ToMainMenu");
        Assert.Contains(Sounds.SourceAudio_music.clip, Sounds.MainMenuBGs);

        Host.Press("PlayNitroSound");
        Assert.Same(Sounds.NITRO, Sounds.SourceAudio_sounds.clip);
        // StopNitroSound stops the sound source only while it holds the nitro clip: once
        // PlayButtonSound has replaced the clip, the source keeps playing.
        Host.Press("StopNitroSound");
        Assert.False(Sounds.SourceAudio_sounds.isPlaying);
        Sounds.PlayNitroSound();
        Host.Press("PlayButtonSound");
        Host.Press("StopNitroSound");
        Assert.True(Sounds.SourceAudio_sounds.isPlaying);

        Sounds.SoundsVolume(0.2f);
        Sounds.MusicVolume(0.4f);
        // Reopening the menu brings back the volumes set through the manager, so the setters must
        // save them.
        Host.OpenMenu();
        Assert.Equal((0.2f, 0.4f), (Sounds.SourceAudio_sounds.volume, Sounds.SourceAudio_music.volume));
    }

    [Fact]
    public void WithoutASoundsManagerInTheSceneOneIsMadeFromTheResourcesPrefab()
    {
        OpenMenu();
        Object.Destroy(Object.FindObjectOfType<SoundsManager>().gameObject);
        // A frame is run so the Destroy takes effect; Instance then finds no manager and makes one
        // from the prefab, whose music source is its own child.
        Engine.Frame();
        var made = SoundsManager.Instance;
        Assert.Equal("SoundsManager(Clone)", made.gameObject.name);
        Assert.Same(made.transform, made.SourceAudio_music.transform.parent);
        made.Init();
        Assert.True(made.SourceAudio_music.isPlaying);
    }
}
