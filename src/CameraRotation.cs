/*
 * Turns the body by yaw and the first child camera by pitch, using the look axes from Inputs.
 * Pitch is held within 60 degrees up or down.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    Inputs inputs;
    public Transform Cam;
    public float yRot, xRot, sense = 1;
    void Awake()
    {
        inputs = gameObject.GetComponent<Inputs>();
        Cam = transform.GetChild(0);
    }

    // Update is called once per frame
    void Update()
    {
        yRot += inputs.horizontalInp * Time.deltaTime * 60f * sense;
        xRot -= inputs.verticalInp * Time.deltaTime * 60f * sense;
        if(xRot > 60)
        {
            xRot = 60;
        }
        if(xRot < -60)
        {
            xRot = -60;
        }
        transform.localRotation = Quaternion.Euler(0, yRot, 0);
        Cam.localRotation = Quaternion.Euler(xRot, 0, 0);
        // Sensitivity is picked after rotating, so it applies from the next frame: 4 on a
        // controller and 0.2 otherwise.
        if(inputs.controller)
        {
            sense = 4;
        }
        else
        {
            sense = 0.2f;
        }        
    }
}
