/*
 * Controls a ground enemy that patrols through the markers in pozisyonlar and chases the player
 * when the player is within three units past the first two markers horizontally and below y -17.
 * Both chasing and patrolling move at the speed field, along the height the skeleton had when it
 * woke. Hits arrive through CoroutineBaslat, which runs CanAzalt to lower health, flash the sprite
 * and show its own health canvas. At zero health it turns off its own collider and attackCollider,
 * plays the death trigger and deactivates itself after 0.9 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemySkeleton : MonoBehaviour
{
    public Transform[] pozisyonlar;
    public Animator animator;
    Transform player;
    public static EnemySkeleton enemySkeleton;
    SpriteRenderer sr;
    public BoxCollider2D attackCollider;
    public BoxCollider2D boxCollider;
    public Slider healthSlider;
    public GameObject enemyCanvas;

    int kacinciPoz;
    public float speed, beklemeSuresi;
    float beklemeSayac, EnemyYekseni, health;
    public bool yonSagMi;
    bool saldiriyorMu, skeletonOlduMu;

    private void Awake()
    {
        // Unparenting keeps each marker at its world position while the skeleton walks.
        foreach (Transform r in pozisyonlar) r.parent = null;
        health = 30;
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").transform;
        EnemyYekseni = transform.position.y;
        enemySkeleton = this;

    }

    // Update is called once per frame
    void Update()
    {
        // Both movement branches below scale by speed, so setting it to 0 here stops the skeleton
        // in place.
        if(health <= 0)
        {
            speed = 0f;
            CanAzalt(0);
        }
        // With markers at x 0 and 10, the chase band is x from -3 to 13, and the player must also
        // be below y -17.
        if ((player.position.x > (pozisyonlar[0].position.x-3) && player.position.x < (pozisyonlar[1].position.x+3)) && player.position.y < -17)
        {
            animator.SetBool("hareketEtsinMi", true);
            if (transform.position.x > player.position.x)
            {
                transform.localScale = new Vector3(3, 2.8f, 1);
                yonSagMi = false;
            }
            else
            {
                transform.localScale = new Vector3(-3, 2.8f, 1);
                yonSagMi = true;
            }
            // MoveTowards aims at the player's full position, and the next line then puts the y
            // back to the stored height.
            transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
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
                    transform.localScale = new Vector3(3, 2.8f, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-3, 2.8f, 1);
                }
                transform.position = Vector3.MoveTowards(transform.position, pozisyonlar[kacinciPoz].position, speed * Time.deltaTime);
                // A distance under 0.1 counts as arrival; the wait then restarts and the index
                // wraps to 0 after the last marker.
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
    public IEnumerator CanAzalt(float DarbeGucu)
    {
        health -= DarbeGucu;
        sr.color = new Color32(194, 10, 10, 255);
        enemyCanvas.SetActive(true);
        healthSlider.value = health;
        PlayerControl.playerControl.arrowHitMuzik.Play();
        if (health <= 0)
        {
            GetComponent<Collider2D>().enabled = false;
            // The separate attack collider is switched off together with the main one, so neither
            // stays active during the death delay.
            attackCollider.enabled = false;
            yield return new WaitForSeconds(0.3f);
            enemyCanvas.SetActive(false);
            sr.color = new Color(255, 255, 255, 255);
            animator.SetTrigger("olduMu");
            yield return new WaitForSeconds(0.9f);
            gameObject.SetActive(false);
        }
        else if (health > 0)
        {
            // On a hit that does not kill, the red tint lasts 0.7 seconds before the sprite is
            // reset.
            yield return new WaitForSeconds(0.7f);
            sr.color = new Color(255, 255, 255, 255);
        }
        yield return null;
    }
}
