/*
 * Handles a fired arrow. It is switched off once it strays more than 5.3 units from the player.
 * When it touches a tagged enemy, it starts that enemy's damage coroutine and switches itself off.
 * Switching off is how an arrow returns to ArrowPool, which only reuses inactive arrows. Each
 * enemy is reached through its static instance field, so the hit lands on whichever instance last
 * set that field in its Awake, not on the collider that was touched.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour
{

    /// <summary>
    /// Found once by tag in Awake, so a Player-tagged object must exist when the arrow wakes. Range
    /// is measured from the player, not from where the arrow was fired.
    /// </summary>
    Transform parent;

    private void Awake()
    {
        parent = GameObject.FindWithTag("Player").transform;
    }

    private void Update()
    {
        if (Vector3.Distance(transform.position, parent.position) > 5.3f)
        {
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {



        // These are separate ifs, but a collider has one tag, so at most one branch runs per
        // contact. Damage is 15 for the deer, 12 for the boar and 10 for the rest.
        if (other.CompareTag("EnemyDeer"))
        {

            EnemyDeer.enemyDeer.CoroutineBaslat(15);

            gameObject.SetActive(false);
        }

        if (other.CompareTag("EnemyBoar"))
        {
            EnemyBoar.enemyBoar.CoroutineBaslat(12);

            gameObject.SetActive(false);
        }

        if (other.CompareTag("EnemyWolf"))
        {
            EnemyWolf.enemyWolf.CoroutineBaslat(10);

            gameObject.SetActive(false);
        }

        if (other.CompareTag("EnemyBear"))
        {
            EnemyBear.enemyBear.CoroutineBaslat(10);

            gameObject.SetActive(false);
        }
        if (other.CompareTag("EnemyGhost"))
        {
            EnemyGhost.enemyGhost.CoroutineBaslat(10);

            gameObject.SetActive(false);
        }

        if (other.CompareTag("EnemySkeleton"))
        {
            EnemySkeleton.enemySkeleton.CoroutineBaslat(10);

            gameObject.SetActive(false);
        }
        if (other.CompareTag("EnemyTroll"))
        {
            EnemyTroll.enemyTroll.CoroutineBaslat(10);

            gameObject.SetActive(false);
        }

        if (other.CompareTag("EnemyDarkKnight"))
        {
            // While the knight is in its pray state on animator layer 0, the arrow is spent for 0
            // damage.
            if (EnemyDarkKnight.enemyDarkKnight.animator.GetCurrentAnimatorStateInfo(0).IsName("pray"))
            {
                EnemyDarkKnight.enemyDarkKnight.CoroutineBaslat(0);
                gameObject.SetActive(false);
                return;
            }

            if (!EnemyDarkKnight.enemyDarkKnight.animator.GetCurrentAnimatorStateInfo(0).IsName("pray"))
            {

                // Damage depends on health and phase. Each band returns at once, so only the first
                // match applies. Phase 0 at health 80: 80 fails the 86 to 100 band, passes the >=
                // 75 test, and the hit deals 6.
                if (EnemyDarkKnight.enemyDarkKnight.kacinciAsama == 0)
                {
                    if (EnemyDarkKnight.enemyDarkKnight.health <= 100 && EnemyDarkKnight.enemyDarkKnight.health >= 86)
                    {
                        EnemyDarkKnight.enemyDarkKnight.CoroutineBaslat(5);

                        gameObject.SetActive(false);
                        return;
                    }

                    if (EnemyDarkKnight.enemyDarkKnight.health >= 75)
                    {
                        EnemyDarkKnight.enemyDarkKnight.CoroutineBaslat(6);

                        gameObject.SetActive(false);
                        return;
                    }

                    // Together the two halves cover any health under 75, so in phase 0 every hit
                    // that reaches this test deals 7.
                    if ((EnemyDarkKnight.enemyDarkKnight.health >= 50 && EnemyDarkKnight.enemyDarkKnight.health < 75) ||
                        EnemyDarkKnight.enemyDarkKnight.health < 50)
                    {
                        EnemyDarkKnight.enemyDarkKnight.CoroutineBaslat(7);

                        gameObject.SetActive(false);
                        return;
                    }



                }

                else if (EnemyDarkKnight.enemyDarkKnight.kacinciAsama == 1)
                {

                    // Phase 1 deals more in each band: 6, 7, 8, then 10 below 50. Health above 100
                    // fails this test and lands in the >= 75 band for 7.
                    if (EnemyDarkKnight.enemyDarkKnight.health <= 100 && EnemyDarkKnight.enemyDarkKnight.health >= 86)
                    {
                        EnemyDarkKnight.enemyDarkKnight.CoroutineBaslat(6);

                        gameObject.SetActive(false);
                        return;
                    }

                    if (EnemyDarkKnight.enemyDarkKnight.health >= 75)
                    {
                        EnemyDarkKnight.enemyDarkKnight.CoroutineBaslat(7);

                        gameObject.SetActive(false);
                        return;
                    }

                    if (EnemyDarkKnight.enemyDarkKnight.health >= 50 && EnemyDarkKnight.enemyDarkKnight.health < 75)
                    {
                        EnemyDarkKnight.enemyDarkKnight.CoroutineBaslat(8);

                        gameObject.SetActive(false);
                        return;
                    }

                    if (EnemyDarkKnight.enemyDarkKnight.health < 50)
                    {
                        EnemyDarkKnight.enemyDarkKnight.CoroutineBaslat(10);

                        gameObject.SetActive(false);
                        return;
                    }
                }
            }

        }

    }
}
