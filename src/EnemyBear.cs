/*
 * Drives the bear boss, which patrols between waypoints and pauses at each one. While the player
 * is in the arena span and below y -4.5, it chases along its own starting height. Arrows call
 * CoroutineBaslat, whose coroutine lowers health, flashes the sprite red and updates GameManager's
 * boss bar. At zero the bear dies, and its bar and music are hidden. Touching a grounded player
 * knocks them back and costs 25 health, subject to GameManager's damage cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyBear : MonoBehaviour
{

    /// <summary>
    /// Needs at least two entries, because indexes 0 and 1 bound the chase span as well as being
    /// patrol stops.
    /// </summary>
    public Transform[] pozisyonlar;

    private Animator animator;

    private Transform player;

    public static EnemyBear enemyBear;

    private SpriteRenderer sr;

    public BoxCollider2D boxCollider;

    public int portalkontrol;

    private int kacinciPoz;

    public float speed;

    public float beklemeSuresi;
    private float beklemeSayac;


    private float EnemyYekseni;

    public float health;

    public bool yonSagMi;

    bool saldiriyorMu;

    bool bearOlduMu;

    private void Awake()
    {
        foreach (Transform item in pozisyonlar)
        {
            // Unparented so the waypoints stay fixed in the world while the bear moves.
            item.parent = null;
        }
        health = 100;
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").transform;
        EnemyYekseni = transform.position.y;

        enemyBear = this;


    }



    void Update()
    {


        if (health <= 0)
        {
            portalkontrol = 1;
            speed = 0;
            CanAzalt(0);
            // Dead, it neither chases nor patrols; speed alone does not stop the chase.
            return;
        }


        if (player.position.x > pozisyonlar[0].position.x && player.position.x < pozisyonlar[1].position.x && player.position.y < -4.5f)
        {

            animator.SetBool("hareketEtsinMi", true);

            // The x scale is positive when the player is to the left, with yonSagMi false; it is
            // negative with yonSagMi true otherwise.
            if (transform.position.x > player.position.x)
            {
                transform.localScale = new Vector3(16, 16, 1);
                yonSagMi = false;
            }

            else
            {
                transform.localScale = new Vector3(-16, 16, 1);
                yonSagMi = true;
            }
            // Chase speed is 3 once CanAzalt has set speed to 3 at or below 50 health, and 4
            // before that. The y is then pinned back to the starting height, so the bear never
            // climbs toward the player.
            if (speed == 3f)
            {
                transform.position = Vector3.MoveTowards(transform.position, player.position, 3f * Time.deltaTime);
                transform.position = new Vector2(transform.position.x, EnemyYekseni);
            }


            if (speed != 3f)
            {
                transform.position = Vector3.MoveTowards(transform.position, player.position, 4f * Time.deltaTime);
                transform.position = new Vector2(transform.position.x, EnemyYekseni);
            }

        }

        else
        {

            // At a waypoint the bear idles for beklemeSuresi seconds before heading to the next
            // one.
            if (beklemeSayac > 0)
            {
                beklemeSayac -= Time.deltaTime;
                animator.SetBool("hareketEtsinMi", false);
                return;
            }
            animator.SetBool("hareketEtsinMi", true);

            if (transform.position.x > pozisyonlar[kacinciPoz].position.x)
            {
                transform.localScale = new Vector3(16, 16, 1);
            }

            else
            {
                transform.localScale = new Vector3(-16, 16, 1);
            }

            transform.position = Vector3.MoveTowards(transform.position, pozisyonlar[kacinciPoz].position, speed * Time.deltaTime);



            // Arrival means within 0.1 units. The index wraps, so with three waypoints the order
            // is 0, 1, 2, 0.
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
    public void CoroutineBaslat(float DarbeGucu)
    {
        StartCoroutine(CanAzalt(DarbeGucu));
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only a grounded player is hurt, and only on entry, so staying in contact deals no
        // further damage.
        if (other.CompareTag("Player") && PlayerControl.playerControl.zemindeMi)
        {
            animator.SetBool("saldiriyorMu", true);
            PlayerControl.playerControl.GeriTepki(4);
            GameManager.gameManager.CanAzalt(25f);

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
        GameManager.gameManager.bearHealthSlider.value = health;
        PlayerControl.playerControl.arrowHitMuzik.Play();

        if (health <= 0)
        {
            portalkontrol = 1;
            // Disabling the collider stops further arrows and contact hits during the death delay.
            GetComponent<Collider2D>().enabled = false;

            yield return new WaitForSeconds(0.3f);
            sr.color = new Color(255f, 255f, 255f, 255f);
            animator.SetBool("olduMu", true);




            // The bear is hidden 1.3 s after the killing hit, then the boss bar is hidden and boss
            // music paused.
            yield return new WaitForSeconds(1f);

            gameObject.SetActive(false);
            PlayerControl.playerControl.yonKontrolSayaci = 4;

            GameManager.gameManager.HealthSliderControl(0);

        }

        else if (health > 0)
        {
            // At 100 health, five 10-damage arrows reach 50 and slow both the chase and the patrol
            // to 3.
            if (health <= 50)
            {
                speed = 3f;
            }

            yield return new WaitForSeconds(.7f);
            sr.color = new Color(255f, 255f, 255f, 255f);

        }

        yield return null;

    }
}
