using UnityEngine;

/// <summary>
/// Collectible token that spins and bobs and adds one to the player's tokens when touched.
/// </summary>
public class TokenBehaviour : MonoBehaviour
{
    bool up; //Hight or low in orbit
    float timer; //Time spent in orbit
    float yRot;//Speed object rotates

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player") //If the collider is player, add score and delete instance
        {
            other.GetComponent<StatsManager>().tokens++;
            Destroy(gameObject);
        }
    }
    private void Update()
    {
        // Spins at 60 degrees per second regardless of frame rate.
        yRot += Time.deltaTime * 60;
        transform.rotation = Quaternion.Euler(0, yRot, 0); //Rotates item in pace with time

        if (up) //upwards orbit
        {
            transform.position = transform.position + new Vector3(0, Time.deltaTime / 8, 0);
        }
        if(!up) //downwards position
        {
            transform.position = transform.position + new Vector3(0, -Time.deltaTime / 8, 0);
        }
        timer += Time.deltaTime;
        //Timer changing direction of object
        if (timer <= 1)
        {
            up = true;
        }
        if (timer > 1)
        {
            up = false;
        }
        if (timer >= 2)
        {
            timer = 0;
        }
    }
}
