/*
 * Controls a ground enemy that patrols through the markers in pozisyonlar and chases the player
 * instead when the player is within three units past the first two markers horizontally and below
 * y -2.7. Touching its trigger sets the attack flag, calls the player's knockback and takes 10
 * from GameManager health. Hits arrive through CoroutineBaslat, which runs CanAzalt to lower
 * health, flash the sprite and show its own health canvas. On death it plays the death animation,
 * deactivates itself and sets the player's yonKontrolSayaci to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyDeer : MonoBehaviour
{
    public Transform[] pozisyonlar;
    Animator animator;
    Transform player;
    public static EnemyDeer enemyDeer;
    SpriteRenderer sr;
    public BoxCollider2D boxCollider;
    public Slider healthSlider;
    public GameObject enemyCanvas;

    int kacinciPoz;
    public float speed, beklemeSuresi;
    float beklemeSayac, EnemyYekseni, health;
    public bool yonSagMi;
    bool saldiriyorMu, deerOlduMu;

    private void Awake()
    {
        // Unparenting the markers keeps the patrol points and the chase band fixed in the world
        // while the deer moves.
        foreach (Transform r in pozisyonlar) r.parent = null;
        health = 30;
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").transform;
        // Saved height that is restored after each chase step, so the deer never drifts toward the
        // player's y.
        EnemyYekseni = transform.position.y;
        enemyDeer = this;
        
    }
    
    // Update is called once per frame
    void Update()
    {
        if(health <= 0)
        {
            speed = 0f;
            CanAzalt(0);
            // Dead, it neither chases nor patrols; speed alone does not stop the chase.
            return;
        }
        // With markers at x 0 and 10, the chase band runs from -3 to 13, both ends exclusive.
        if ((player.position.x > (pozisyonlar[0].position.x-3) && player.position.x < (pozisyonlar[1].position.x+3)) && player.position.y < -2.7)
        {
            animator.SetBool("hareketEtsinMi", true);
            if (transform.position.x > player.position.x)
            {
                transform.localScale = new Vector3(10f, 10f, 1);
                yonSagMi = false;
            }
            else
            {
                transform.localScale = new Vector3(-10f, 10f, 1);
                yonSagMi = true;
            }
            // The chase always moves at 3 units a second; the speed field only sets the patrol
            // pace.
            transform.position = Vector3.MoveTowards(transform.position, player.position, 3 * Time.deltaTime);
            transform.position = new Vector2(transform.position.x, EnemyYekseni);
        }
        else
        {
            // Pausing at a marker counts the wait down and shows the idle animation until it
            // reaches zero.
            if (beklemeSayac > 0)
            {
                beklemeSayac -= Time.deltaTime;
                animator.SetBool("hareketEtsinMi", false);
            }
            else
            {
                animator.SetBool("hareketEtsinMi", true);
                if (transform.position.x > pozisyonlar[kacinciPoz].position.x)
                {
                    transform.localScale = new Vector3(10f, 10f, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-10f, 10f, 1);
                }
                transform.position = Vector3.MoveTowards(transform.position, pozisyonlar[kacinciPoz].position, speed * Time.deltaTime);
                // Reaching within 0.1 units counts as arrival; the index then advances and wraps,
                // so three markers are visited 0, 1, 2, 0.
                if (Vector3.Distance(transform.position, pozisyonlar[kacinciPoz].position) < 0.1f)
                {
                    beklemeSayac = beklemeSuresi;
                    kacinciPoz++;
                    if (kacinciPoz > pozisyonlar.Length - 1)
                    {
                        kacinciPoz = 0;
                    }
                }
            }
        }
    }
    public void CoroutineBaslat(float DarbeGucu)
    {
        StartCoroutine(CanAzalt(DarbeGucu));
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // This runs once per entry, so each contact costs 10 health, not 10 per frame.
        if (other.CompareTag("Player"))
        {
            animator.SetBool("saldiriyorMu", true);
            PlayerControl.playerControl.GeriTepki(1);
            GameManager.gameManager.CanAzalt(10);
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            animator.SetBool("saldiriyorMu", false);
        }
    }
    public IEnumerator CanAzalt(float DarbeGucu)
    {
        health -= DarbeGucu;
        sr.color = new Color32(194, 10, 10, 255);
        enemyCanvas.SetActive(true);
        healthSlider.value = health;
        PlayerControl.playerControl.arrowHitMuzik.Play();
        if (health <= 0)
        {
            // With the collider off, no new hits or contacts register while the death animation
            // plays.
            GetComponent<Collider2D>().enabled = false;
            yield return new WaitForSeconds(0.3f);
            enemyCanvas.SetActive(false);
            sr.color = new Color(255, 255, 255, 255);
                animator.SetBool("olduMu", true);
                yield return new WaitForSeconds(1.2f);
                gameObject.SetActive(false);
                // No yield comes between the deactivation and this assignment, so the assignment
                // still runs.
                PlayerControl.playerControl.yonKontrolSayaci = 1;
        }
        else if (health > 0)
        {
            yield return new WaitForSeconds(0.7f);
            sr.color = new Color(255, 255, 255, 255);
        }
        yield return null;
    }
}
