using UnityEngine;
using TMPro;

public class RoomUnlock : MonoBehaviour
{
    Inputs inputs;
    public Transform[] spawners;
    public int pointReq;
    public TextMeshProUGUI buyPrompt;
    StatsManager statsManager;

    void Start()
    {
        statsManager = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsManager>();
        inputs = GameObject.FindGameObjectWithTag("Player").GetComponent<Inputs>();
        buyPrompt.text = null;
    }

    void OnTriggerStay(Collider other)
    {
        if(other.tag == "Player")
        {
            buyPrompt.text = pointReq.ToString() + " points to open";
            // Interacting is polled every physics step while inside the trigger; the Kills count
            // serves as points.
            if(inputs.Interacting && pointReq <= statsManager.Kills)
            {
                foreach (Transform spawner in spawners)
                {
                    spawner.gameObject.SetActive(true);
                    // Unparenting keeps the spawners alive after this lock is destroyed.
                    spawner.parent = null;
                }
                other.GetComponent<PlayerAudio>().Purchase();
                buyPrompt.text = null;
                Destroy(gameObject);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.tag == "Player")
        {
            buyPrompt.text = null;
        }
    }

    /// <summary>
    /// Points are spent here rather than at purchase, so the cost is deducted whenever this object
    /// is destroyed while its scene is loaded, not on scene unload.
    /// </summary>
    void OnDestroy()
    {
        if (!gameObject.scene.isLoaded) return;
        statsManager.Kills -= pointReq;
    }
}
