/*
 * Serializable record holding an enemy's damage, hit points and movement speed values.
 */
using UnityEngine;

[System.Serializable]
public class Enemy {

    public int damage;
    public int Hp;
    public float speed;
}
