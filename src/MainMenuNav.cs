/*
 * Drives the main menu from Inputs. On a controller, up and down step buttonInt through three
 * buttons and wrap around. The chosen button is selected, and firing runs Play, Options or Exit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuNav : MonoBehaviour
{
    Inputs inputs;
    public GameObject player;
    public int buttonInt;
    public GameObject[] button;
    float lastY;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        inputs = player.GetComponent<Inputs>();
    }

    void LateUpdate() {
        Cursor.visible = true;
        // Steps only as the stick leaves the centre, so holding it moves the selection one button.
        if(inputs.movementInput.y > 0 && lastY <= 0 && inputs.controller ){
           buttonInt--;
        }
        if(inputs.movementInput.y < 0 && lastY >= 0 && inputs.controller){
            buttonInt ++;
        }
        lastY = inputs.movementInput.y;
        // Wraps -1 to 2 and 3 to 0, so button needs at least three entries.
        if(buttonInt <= -1){
            buttonInt = 2;
        }
        if(buttonInt >= 3){
            buttonInt = 0;
        }
        button[buttonInt].GetComponent<UnityEngine.UI.Button>().Select();
        if(buttonInt == 0 && inputs.Firing){
            Play();
        }
        if(buttonInt == 1 && inputs.Firing){
            Options();
        }
        if(buttonInt == 2 && inputs.Firing){
            Exit();
        }
    }
    public void Play()
    {
        SceneManager.LoadScene(1);
    }

    public void Options()
    {

    }

    public void Exit()
    {
        Application.Quit();
    }
}
