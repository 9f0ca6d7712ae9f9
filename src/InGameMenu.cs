/*
 * Pauses play while this component is enabled. Enabling it turns off the player's movement, camera
 * and weapon scripts, shows its first child and the pointer, and sets inMachine. Pushing up
 * selects Resume and pushing down selects Exit, and firing while the stick is held carries out
 * that choice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMenu : MonoBehaviour
{
    public StopZombies stopZombies;
    Inputs inputs;
    public GameObject player, resumeButton, exitButton;

    void Awake() {
    player = GameObject.FindGameObjectWithTag("Player"); 
    inputs =  player.GetComponent<Inputs>();
    
    }
    void Update() {
        // Selection follows the stick each frame, so Fire acts only while the stick is held up or
        // down.
        if(inputs.movementInput.y > 0 ){
            resumeButton.GetComponent<UnityEngine.UI.Button>().Select();
            if (inputs.Firing)
            {
                Resume();
            }
        }
        if(inputs.movementInput.y < 0){
            exitButton.GetComponent<UnityEngine.UI.Button>().Select();
            if (inputs.Firing)
            {
                LeaveGame();
            }
        }
        
    }
    void OnEnable()
    {
        stopZombies.inMachine = true;
        player.GetComponent<Movement>().enabled = false;
        player.GetComponent<CameraRotation>().enabled = false;
        player.GetComponent<WeaponModifiers>().enabled = false;
        transform.GetChild(0).gameObject.SetActive(true);
        Cursor.visible = true;
    }
    public void Resume()
    {
        player.GetComponent<Movement>().enabled = true;
        player.GetComponent<CameraRotation>().enabled = true;
        player.GetComponent<WeaponModifiers>().enabled = true;
        stopZombies.inMachine = false;
        transform.GetChild(0).gameObject.SetActive(false);
        // Disabling this component means the next enable runs the pause steps in OnEnable again.
        gameObject.GetComponent<InGameMenu>().enabled = false;
        Cursor.visible =false;
    }
    public void LeaveGame()
    {
        // Loads build index 0, the same scene StatsManager loads when HP runs out.
        SceneManager.LoadScene(0);
    }
}
