/*
 * Tracks the player's HP, kills and tokens. Each frame it writes the points text, returns to scene
 * 0 at zero HP unless godMode is set, and fades in the blood overlay as HP falls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StatsManager : MonoBehaviour
{
    public float HP = 6;
    public float Kills;
    public float MaxHP;
    public int tokens;
    public TextMeshProUGUI Points;
    public Image BloodImage;
    public bool IFrames, godMode;
    void Awake()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        IFrames = false;
        // MaxHP is the starting HP, 6 by default.
        MaxHP = HP;
    }

    // Update is called once per frame
    void Update()
    {
        Points.text = "Points - " + Kills.ToString();
        if(HP <= 0 && !godMode)
        {
            SceneManager.LoadScene(0);
        }
        // Overlay alpha is 1 - HP/MaxHP, so HP 3 of 6 gives 0.5 and full HP gives 0.
        BloodImage.color = new Color(1, 1, 1, 1 - (HP / MaxHP));
        
    }

    public void playerHit()
    {
        HP -= 1;
    }

    IEnumerator IF()
    {
        HP -= 1f;
        yield return new WaitForSeconds(1f);
        IFrames = false;
    }
}
