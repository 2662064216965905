/*
 * Serializable holder for a set of Transform points, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class EnemyPoints {

    public Transform[] point;
}
