/*
 * Controls a ground enemy that patrols through the markers in pozisyonlar and chases the player at
 * a fixed 4 units a second when the player is within three units past the first two markers
 * horizontally and below y -1. While the player overlaps its trigger and PlayerControl reports
 * zemindeMi, it sets the attack flag and takes 13 from GameManager health on each physics step
 * while that health is above 0. Leaving the trigger clears the attack flag. Hits arrive through
 * CoroutineBaslat, which runs CanAzalt, and death sets the player's yonKontrolSayaci to 3 after
 * the wolf is deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyWolf : MonoBehaviour
{
    public Transform[] pozisyonlar;
    Animator animator;
    Transform player;
    public static EnemyWolf enemyWolf;
    SpriteRenderer sr;
    public BoxCollider2D boxCollider;
    public Slider healthSlider;
    public GameObject enemyCanvas;

    int kacinciPoz;
    public float speed, beklemeSuresi;
    float beklemeSayac, EnemyYekseni, health;
    public bool yonSagMi;
    bool saldiriyorMu, wolfOlduMu;
    private void Awake()
    {
        // Detaching the markers keeps the patrol points and the chase band fixed while the wolf
        // runs.
        foreach (Transform r in pozisyonlar) r.parent = null;
        health = 30;
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").transform;
        // Stored height that every chase step restores, so the wolf moves only along x.
        EnemyYekseni = transform.position.y;
        enemyWolf = this;
    }
    private void Update()
    {
        if (health <= 0)
        {
            speed = 0f;
            CanAzalt(0);
            // Dead, it neither chases nor patrols; speed alone does not stop the chase.
            return;
        }
        // With markers at x 0 and 10, the band is -3 to 13 exclusive; the player also needs a y
        // below -1.
        if ((player.position.x > (pozisyonlar[0].position.x-3) && player.position.x < (pozisyonlar[1].position.x+3)) && player.position.y < -1)
        {
            animator.SetBool("hareketEtsinMi", true);
            if (transform.position.x > player.position.x)
            {
                transform.localScale = new Vector3(9, 8, 1);
                yonSagMi = false;
            }
            else
            {
                transform.localScale = new Vector3(-9, 8, 1);
                yonSagMi = true;
            }
            // The chase runs at a fixed 4 units a second, while the patrol below uses the speed
            // field.
            transform.position = Vector3.MoveTowards(transform.position, player.position, 4.0f * Time.deltaTime);
            transform.position = new Vector2(transform.position.x, EnemyYekseni);
        }
        else
        {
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
                    transform.localScale = new Vector3(9, 8, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-9, 8, 1);
                }
                transform.position = Vector3.MoveTowards(transform.position, pozisyonlar[kacinciPoz].position, speed * Time.deltaTime);
                // Within 0.1 units the wolf counts as arrived; the wait restarts and the index
                // wraps to 0 past the last marker.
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
    private void OnTriggerStay2D(Collider2D other)
    {
        // Damage needs both overlap and zemindeMi, so on a frame where zemindeMi is false the wolf
        // deals nothing and leaves the attack flag unchanged.
        if (other.CompareTag("Player") && PlayerControl.playerControl.zemindeMi)
        {
            if (GameManager.gameManager.health > 0)
            {
                animator.SetBool("saldiriyorMu", true);
                // This repeats on each physics step; at Unity's default 50 steps a second, that is
                // 650 health per second of contact.
                GameManager.gameManager.CanAzalt(13);
            }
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
            // Turning the collider off ends the contact damage as soon as the killing hit lands.
            GetComponent<Collider2D>().enabled = false;
            yield return new WaitForSeconds(0.3f);
            enemyCanvas.SetActive(false);
            sr.color = new Color(255, 255, 255, 255);
            animator.SetBool("olduMu", true);
            yield return new WaitForSeconds(0.7f);
            gameObject.SetActive(false);
            // With no yield after the deactivation, this assignment still runs in the same step.
            PlayerControl.playerControl.yonKontrolSayaci = 3;
        }
        else if (health > 0)
        {
            yield return new WaitForSeconds(0.7f);
            sr.color = new Color(255, 255, 255, 255);
        }
        yield return null;
    }
}
