/*
 * Shows the player's health as a row of heart icons, one per max hitpoint. Until a player exists,
 * Update retries findPlayer every frame. Once hearts are spawned, Update sets each heart to full,
 * half or empty from current hitpoints every frame. UpdateHp rebuilds the row after the maximum
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarHandler : MonoBehaviour
{
    public GameObject heartPrefab;

    Hitpoints playerHP;

    Image hpImgs;

    HealthBarHeart[] hearts;

    int hp;

    /// <summary>
    /// Does nothing while there is no player, which leaves hearts null so Update tries again next
    /// frame. Max hitpoints are truncated to int, so 3.5 gives three hearts.
    /// </summary>
    void findPlayer()
    {
        if (PFGameHandler.instance.player)
        {
            playerHP = PFGameHandler.instance.player.GetComponent<Hitpoints>();
            hp = (int)playerHP.maxHitpoints;
            hearts = new HealthBarHeart[hp];
            for (int i = 0; i < hp; i++)
            {
                GameObject go = Instantiate(heartPrefab, transform, false);
                hearts[i] = go.GetComponent<HealthBarHeart>();
            }
        }
    }

    /// <summary>
    /// Has no effect before the first row is built. The old hearts are destroyed and a fresh row is
    /// sized from the current maximum.
    /// </summary>
    public void UpdateHp()
    {
        if (hearts != null)
        {
            foreach (HealthBarHeart go in hearts)
            {
                Destroy(go.gameObject);
            }
            hp = (int)playerHP.maxHitpoints;
            hearts = new HealthBarHeart[hp];
            for (int i = 0; i < hp; i++)
            {
                GameObject go = Instantiate(heartPrefab, transform, false);
                hearts[i] = go.GetComponent<HealthBarHeart>();
            }
        }
    }

	// Update is called once per frame
	void Update () {
	    if(hearts == null)
        {
            findPlayer();
        }
        else
        {
            for(int i = 0; i < hearts.Length; i++)
            {
                // Heart i covers hitpoints from i to i + 1: a remainder of 0.5 or less shows half,
                // and more shows full. Example: 2.5 hitpoints over three hearts gives full, full,
                // half.
                if(playerHP.hitpoints > i)
                {
                    if (playerHP.hitpoints - i <= 0.5f)
                    {
                        hearts[i].setHeart(1);
                    }
                    else
                    {
                        hearts[i].setHeart(2);
                    }
                }
                else
                {
                    hearts[i].setHeart(0);
                }
            }
        }
	}
}
