/*
 * Controls a ground enemy that patrols through the markers in pozisyonlar and chases the player
 * when the player is within three units past the first two markers horizontally and below y -32.5.
 * Both chasing and patrolling move at the speed field, along the height the troll had when it
 * woke. Hits arrive through CoroutineBaslat, which runs CanAzalt to lower health from its starting
 * 40, flash the sprite and show its own health canvas. At zero it turns off both colliders, plays
 * the death trigger, deactivates itself after 1.2 seconds and sets the player's yonKontrolSayaci
 * to 5.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyTroll : MonoBehaviour
{
    public Transform[] pozisyonlar;
    public Animator animator;
    Transform player;
    public static EnemyTroll enemyTroll;
    SpriteRenderer sr;
    public BoxCollider2D attackCollider;
    public BoxCollider2D boxCollider;
    public Slider healthSlider;
    public GameObject enemyCanvas;

    int kacinciPoz;
    public float speed, beklemeSuresi;
    float beklemeSayac, EnemyYekseni, health;
    public bool yonSagMi;
    bool saldiriyorMu, trollOlduMu;

    private void Awake()
    {
        // Detached markers stay fixed in the world, so the patrol route does not travel with the
        // troll.
        foreach (Transform r in pozisyonlar) r.parent = null;
        health = 40;
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").transform;
        EnemyYekseni = transform.position.y;
        enemyTroll = this;

    }

    // Update is called once per frame
    void Update()
    {
        
        // Zeroing speed freezes both the chase and the patrol below, because each one steps by
        // speed times the frame time.
        if(health <= 0)
        {
            speed = 0f;
            CanAzalt(0);
        }
        // With markers at x 0 and 10, the troll chases while the player's x is between -3 and 13
        // and the player's y is below -32.5.
        if ((player.position.x > (pozisyonlar[0].position.x-3) && player.position.x < (pozisyonlar[1].position.x+3)) && player.position.y < -32.5)
        {
            animator.SetBool("hareketEtsinMi", true);
            if (transform.position.x > player.position.x)
            {
                transform.localScale = new Vector3(3.3f, 4.2f, 1);
                yonSagMi = false;
            }
            else
            {
                transform.localScale = new Vector3(-3.3f, 4.2f, 1);
                yonSagMi = true;
            }
            transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
            // The stored height is put back after the move, so the troll stays level even when the
            // player is above or below it.
            transform.position = new Vector2(transform.position.x, EnemyYekseni);
        }
        else
        {
            // At a marker the troll waits for beklemeSuresi seconds with the idle animation before
            // it walks to the next one.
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
                    transform.localScale = new Vector3(3.3f, 4.2f, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-3.3f, 4.2f, 1);
                }
                transform.position = Vector3.MoveTowards(transform.position, pozisyonlar[kacinciPoz].position, speed * Time.deltaTime);
                // Arrival within 0.1 units moves on to the next marker and wraps to 0 after the
                // last one.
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
            // The attack collider is turned off together with the main one before the death delay
            // starts.
            attackCollider.enabled = false;
            yield return new WaitForSeconds(0.3f);
            enemyCanvas.SetActive(false);
            sr.color = new Color(255, 255, 255, 255);
            animator.SetTrigger("olduMu");
            yield return new WaitForSeconds(1.2f);
            gameObject.SetActive(false);
            // This assignment follows the deactivation with no yield in between, so it runs after
            // the troll is hidden.
            PlayerControl.playerControl.yonKontrolSayaci = 5;
        }
        else if (health > 0)
        {
            yield return new WaitForSeconds(0.7f);
            sr.color = new Color(255, 255, 255, 255);
        }
        yield return null;
    }
}
