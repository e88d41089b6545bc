using UnityEngine;

/// <summary>
/// The cars that the main menu shows and sells.
/// </summary>
public class PlayerCars : MonoBehaviour
{
    static PlayerCars _instance;
    public Car[] cars;

    [System.Serializable]
    public class Car
    {
        public GameObject playerCarShowcase;
        public int price;
        public bool unlocked;
    }

    public static PlayerCars Instance{
        get{
            if(_instance == null){
                _instance = FindObjectOfType<PlayerCars>();
            }
            return _instance;
        }
    }
}
