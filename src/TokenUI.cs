/*
 * Shows the player's token count as icons. Each frame it reads the StatsManager on the same
 * object, activates the first min(tokens, 5) entries of tokens and hides the rest.
 */
using UnityEngine;

public class TokenUI : MonoBehaviour
{
    public GameObject[] tokens;
    void LateUpdate()
    {
        // Each case sets all five icons, so tokens needs at least five entries and the result
        // never depends on the previous frame.
        if(GetComponent<StatsManager>().tokens == 0)
        {
            for(int i = 0; i < 5; i++)
            {
                tokens[i].SetActive(false);
            }
        }
        if(GetComponent<StatsManager>().tokens == 1)
        {
            tokens[0].SetActive(true);
            for(int i = 1; i < 5; i++)
            {
                tokens[i].SetActive(false);
            }
        }
        if(GetComponent<StatsManager>().tokens == 2)
        {
            tokens[0].SetActive(true);
            tokens[1].SetActive(true);  
            for(int i = 2; i < 5; i++)
            {
                tokens[i].SetActive(false);
            }
        }
        if(GetComponent<StatsManager>().tokens == 3)
        {
            tokens[0].SetActive(true);
            tokens[1].SetActive(true);
            tokens[2].SetActive(true);  
            for(int i = 3; i < 5; i++)
            {
                tokens[i].SetActive(false);
            }
        }
        if(GetComponent<StatsManager>().tokens == 4)
        {
            tokens[0].SetActive(true);
            tokens[1].SetActive(true);
            tokens[2].SetActive(true);
            tokens[3].SetActive(true);  
            for(int i = 4; i < 5; i++)
            {
                tokens[i].SetActive(false);
            }
        }
        // Counts above five show all five icons. A negative count matches no case and leaves the
        // icons as they were.
        if(GetComponent<StatsManager>().tokens >= 5)
        {
            tokens[0].SetActive(true);
            tokens[1].SetActive(true);
            tokens[2].SetActive(true);
            tokens[3].SetActive(true);
            tokens[4].SetActive(true);
        }
    }
}
