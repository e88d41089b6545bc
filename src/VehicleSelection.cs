using UnityEngine;

public class VehicleSelection
{
    /// <summary>
    /// The car chosen in the menu (MainMenuHandler.SelectCar).
    /// </summary>
    public static int activeObjectIdx { get { return PlayerPrefs.GetInt("SelectedPlayerCarIndex"); } }
}
