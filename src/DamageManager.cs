/*
 * Hit points of a damageable object, with an optional health bar.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour
{
    public int HP = 100;
    public int hp = 100;
    public GameObject HealthBar;
}
