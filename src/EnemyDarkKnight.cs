/*
 * Drives a boss enemy that walks toward the player at its own fixed height whenever the player
 * stands between the first two markers in pozisyonlar, with its health shown on a slider held by
 * GameManager. Hits come in through CoroutineBaslat, which runs CanAzalt. CanAzalt lowers health,
 * flashes the sprite red, and then either plays the death sequence or, the first time health
 * reaches 40 in phase 0, moves to phase 1. Phase 1 shows two health pickups, sets the pray
 * animator flag and starts Praying, and Update holds the enemy still until that clip ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyDarkKnight : MonoBehaviour
{
    public Transform[] pozisyonlar;
    public Animator animator;
    Transform player;
    /// <summary>
    /// Awake sets this to the instance that woke; if several instances exist, the last one to wake
    /// is the one stored.
    /// </summary>
    public static EnemyDarkKnight enemyDarkKnight;
    SpriteRenderer sr;
    public PolygonCollider2D polygonCollider;

    public GameObject health_collectible_extra1;
    public GameObject health_collectible_extra2;

    public int portalkontrol;
    int kacinciPoz;
    /// <summary>
    /// Phase number: 0 at start and 1 after the health threshold in CanAzalt; Update derives the
    /// chase speed from it.
    /// </summary>
    public int kacinciAsama;
    public float speed, beklemeSuresi;
    float beklemeSayac;
    float EnemyYekseni;
    public float health;
    public bool yonSagMi;
    bool saldiriyorMu;

    private void Awake()
    {
        // Detaching the markers fixes their world positions, so the chase band does not move along
        // with the enemy.
        foreach (Transform r in pozisyonlar) r.parent = null;
        health = 100;
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").transform;
        // This height is put back after every move, so MoveTowards only ever shifts the enemy
        // along x.
        EnemyYekseni = transform.position.y;
        enemyDarkKnight = this;
    }
    private void Update()
    {
        AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (health <= 0)
        {
            portalkontrol = 1;
            speed = 0f;
            CanAzalt(0);
            // Dead, it no longer chases; the phase speed below would undo speed 0.
            return;
        }
        if(stateInfo.IsName("pray") && stateInfo.normalizedTime < 1.0f)
        {
            speed = 0f;
            return;
        }
        // Any state other than an unfinished pray clip reaches the chase logic; this class has no
        // patrol, so outside the band the enemy just stands.
        if (stateInfo.IsName("pray") && stateInfo.normalizedTime >= 1.0f || !stateInfo.IsName("pray"))
        {
            if (kacinciAsama == 0)
                speed = 3;
            else if (kacinciAsama == 1)
                speed = 4;
            if ((player.position.x > pozisyonlar[0].position.x && player.position.x < pozisyonlar[1].position.x))
            {
                animator.SetBool("hareketEtsinMi", true);
                if (transform.position.x > player.position.x)
                {
                    transform.localScale = new Vector3(5.3f, 4.6f, 1);
                    yonSagMi = false;
                }
                else if (transform.position.x < player.position.x)
                {
                    transform.localScale = new Vector3(-5.3f, 4.6f, 1);
                    yonSagMi = true;
                }
                // The step follows the phase: at 60 frames per second, phase 0 moves 3/60 = 0.05
                // units per frame and phase 1 moves about 0.067.
                if (speed == 3)
                {
                    transform.position = Vector3.MoveTowards(transform.position, player.position, 3 * Time.deltaTime);
                    transform.position = new Vector2(transform.position.x, EnemyYekseni);
                }
                else if (speed != 3)
                {
                    transform.position = Vector3.MoveTowards(transform.position, player.position, 4 * Time.deltaTime);
                    transform.position = new Vector2(transform.position.x, EnemyYekseni);
                }
            }
        }
    }
    public void CoroutineBaslat(float DarbeGucu)
    {
        StartCoroutine(CanAzalt(DarbeGucu));
    }
    public IEnumerator Praying()
    {
        for (int i = 0; i< 4;i++)
        {
            // Four steps of 11, a quarter second apart, add 44 health in about one second; from
            // 40, health climbs back to 84.
            health += 11;
            GameManager.gameManager.darkKnightHealthSlider.value = health;
            yield return new WaitForSeconds(0.25f);
        }
        yield return null;
    }
    public IEnumerator CanAzalt(float DarbeGucu)
    {
        health -= DarbeGucu;
        sr.color = new Color32(194, 10, 10, 255);
        GameManager.gameManager.darkKnightHealthSlider.value = health;
        PlayerControl.playerControl.arrowHitMuzik.Play();
        if (health <= 0)
        {
            portalkontrol = 1;
            // Turning the collider off before the waits means no further hits land on the enemy
            // while it plays its death.
            GetComponent<Collider2D>().enabled = false;
            yield return new WaitForSeconds(0.3f);
            GameManager.gameManager.HealthSliderControl(0);
            sr.color = new Color(255, 255, 255, 255);
            animator.SetTrigger("olduMu");
            yield return new WaitForSeconds(1.36f);
            gameObject.SetActive(false);
        }
        else if(health > 0)
        {
            // The phase check lets this switch run only once, because kacinciAsama stays 1
            // afterwards.
            if (kacinciAsama == 0 && health <= 40)
            {
                health_collectible_extra1.GetComponent<Renderer>().enabled = true;
                health_collectible_extra1.GetComponent<PolygonCollider2D>().enabled = true;
                health_collectible_extra2.GetComponent<Renderer>().enabled = true;
                health_collectible_extra2.GetComponent<PolygonCollider2D>().enabled = true;
                speed = 4;
                kacinciAsama = 1;
                animator.SetBool("prayeMi", true);
                StartCoroutine(Praying());
                yield return new WaitForSeconds(1.0f);
                animator.SetBool("prayeMi", false);
            }
            yield return new WaitForSeconds(0.7f);
            sr.color = new Color(255, 255, 255, 255);
        }
        yield return null;
    }
}
