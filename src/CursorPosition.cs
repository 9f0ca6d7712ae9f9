/*
 * Moves an arcade cursor inside a square that reaches 0.4 local units from the centre on each
 * side. Each frame it maps the pointer position from ArcadeInputs to local units and adds the
 * JoystickX and JoystickY offsets, which build up from stick input. It then clamps x and then y.
 * An axis that is clamped takes no stick input that frame, and its offset is eased back by 0.001.
 */
using UnityEngine;

public class CursorPosition : MonoBehaviour
{
    /// <summary>
    /// Awake finds this through the ArcadePlayer tag, so a tagged object with ArcadeInputs must
    /// exist when this wakes.
    /// </summary>
    ArcadeInputs arcadeInputs;
    public Vector3 MousePosition;
    public float JoystickX;
    public float JoystickY;
    
    void Awake()
    {
        arcadeInputs = GameObject.FindGameObjectWithTag("ArcadePlayer").GetComponent<ArcadeInputs>();
        // Sets the starting position until the first Update overwrites it, and hides the system
        // pointer so only this cursor shows.
        transform.localPosition = new Vector3(-0.5f, 0f, -0.025f);
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Maps pixels on a 1920 by 1080 screen to local units. For example, x 1440 gives
        // (480/1920)*1.78 = 0.445 and y 1080 gives 0.5; the 1.78 factor follows the 16:9 width.
        MousePosition = new Vector3(((arcadeInputs.CursorPosition.x - 960f) / 1920f) * 1.78f, (arcadeInputs.CursorPosition.y - 540f) / 1080f ,-0.025f);
        transform.localPosition = new Vector3(JoystickX + MousePosition.x, JoystickY + MousePosition.y, -0.025f);
        // Past the right edge, x is pinned to 0.4 and JoystickX shrinks so the sum drifts back.
        // The y checks below read the y that was just written.
        if(transform.localPosition.x > 0.4f){
            transform.localPosition = new Vector3(0.4f, JoystickY + MousePosition.y, -0.025f);
            JoystickX -= 0.001f;
            if(transform.localPosition.y > 0.4f)
            {
                transform.localPosition = new Vector3(0.4f, 0.4f, -0.025f);
                JoystickY -= 0.001f;
            }
            else if(transform.localPosition.y < -0.4f)
            {
                transform.localPosition = new Vector3(0.4f, -0.4f, -0.025f);
                JoystickY += 0.001f;
                if(transform.localPosition.y > 0.4f){
                    transform.localPosition = new Vector3(0.4f, 0.4f, -0.025f);
                    JoystickY -= 0.001f;
                }
                else if(transform.localPosition.y < -0.4f){
                    transform.localPosition = new Vector3(0.4f, -0.4f, -0.025f);
                    JoystickY += 0.001f;
                }
                else{
                    JoystickY += arcadeInputs.JoystickPosition.y * Time.deltaTime;
                }  
            }
            else
            {
                JoystickY += arcadeInputs.JoystickPosition.y * Time.deltaTime;
            }    
        }
        else if(transform.localPosition.x < -0.4f){
            transform.localPosition = new Vector3(-0.4f, JoystickY + MousePosition.y, -0.025f);
            JoystickX += 0.001f;
        }
        else if(transform.localPosition.y <= 0.4f && transform.localPosition.y >= -0.4f){
            JoystickX += arcadeInputs.JoystickPosition.x * Time.deltaTime;
        }
        // A second pass clamps y the same way. It recomputes x and pins it again if x is still out
        // of range, so a cursor in a corner holds both limits; else x takes its stick input here.
        if(transform.localPosition.y > 0.4f){
            transform.localPosition = new Vector3(JoystickX + MousePosition.x, 0.4f, -0.025f);
            JoystickY -= 0.001f;
            if(transform.localPosition.x > 0.4f){
                transform.localPosition = new Vector3(0.4f, 0.4f, -0.025f);
                JoystickX -= 0.001f;
            }
            else if(transform.localPosition.x < -0.4f){
                transform.localPosition = new Vector3(-0.4f, 0.4f, -0.025f);
                JoystickX += 0.001f;
            }
            else{
                JoystickX += arcadeInputs.JoystickPosition.x * Time.deltaTime;
            }
        }
        else if(transform.localPosition.y < -0.4f){
            transform.localPosition = new Vector3(JoystickX + MousePosition.x, -0.4f, -0.025f);
            JoystickY += 0.001f;
            if(transform.localPosition.x > 0.4f){
                transform.localPosition = new Vector3(0.4f, -0.4f, -0.025f);
                JoystickX -= 0.001f;
            }
            else if(transform.localPosition.x < -0.4f){
                transform.localPosition = new Vector3(-0.4f, -0.4f, -0.025f);
                JoystickX += 0.001f;
            }
            else{
                JoystickX += arcadeInputs.JoystickPosition.x * Time.deltaTime;
            }
        }
        else{
            JoystickY += arcadeInputs.JoystickPosition.y * Time.deltaTime;
        }
    }
}
