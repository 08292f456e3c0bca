/*
 * Holds current and maximum health; the boss label reads them.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int health;

    public int max_health;
}
