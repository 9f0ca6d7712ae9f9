/*
 * Holds the inMachine flag, cleared on Awake, which the pause menu sets while open.
 */
using UnityEngine;

public class StopZombies : MonoBehaviour
{
    public bool inMachine;
    void Awake()
    {
        inMachine = false;
    }
}
