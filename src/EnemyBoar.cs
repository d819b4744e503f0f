/*
 * Drives the boar with the same patrol-and-chase loop as the bear, but with 48 health. Its chase
 * span is widened by 3 units past each waypoint, and its chase speed is fixed at 3. Damage is
 * shown on its own slider inside enemyCanvas, which appears on the first hit and is hidden as the
 * boar dies. Touching a grounded player knocks them back by 2 and costs 8 health. The boar is
 * hidden 1 s after the killing hit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyBoar : MonoBehaviour
{
    /// <summary>
    /// At least two entries are needed, because indexes 0 and 1 also set the chase span.
    /// </summary>
    public Transform[] pozisyonlar;

    private Animator animator;

    private Transform player;

    public static EnemyBoar enemyBoar;

    private SpriteRenderer sr;

    public BoxCollider2D boxCollider;

    private int kacinciPoz;


    public float speed;

    public float beklemeSuresi;
    private float beklemeSayac;


    private float EnemyYekseni;

    private float health;

    public bool yonSagMi;

    bool saldiriyorMu;

    bool boarOlduMu;



    public Slider healthSlider;
    public GameObject enemyCanvas;

    private void Awake()
    {
        foreach (Transform item in pozisyonlar)
        {
            item.parent = null;
        }
        // At 12 damage per arrow, 48 health takes exactly four hits.
        health = 48;
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").transform;
        EnemyYekseni = transform.position.y;

        enemyBoar = this;


    }



    void Update()
    {
        if (health <= 0)
        {
            speed = 0;

            CanAzalt(0);
            // Dead, it neither chases nor patrols; speed alone does not stop the chase.
            return;
        }

        // Waypoints at x 10 and 20 give a chase span of 7 to 23, for a player below y -4.5.
        if (player.position.x > pozisyonlar[0].position.x -3 && player.position.x < pozisyonlar[1].position.x + 3 && player.position.y < -4.5f)
        {

            animator.SetBool("hareketEtsinMi", true);

            if (transform.position.x > player.position.x)
            {
                transform.localScale = new Vector3(8, 12, 1);
                yonSagMi = false;
            }

            else
            {
                transform.localScale = new Vector3(-8, 12, 1);
                yonSagMi = true;
            }

            transform.position = Vector3.MoveTowards(transform.position, player.position, 3f * Time.deltaTime);
            // Only x follows the player; y is reset to the height the boar spawned at.
            transform.position = new Vector2(transform.position.x, EnemyYekseni);
        }

        else
        {

            if (beklemeSayac > 0)
            {
                beklemeSayac -= Time.deltaTime;
                animator.SetBool("hareketEtsinMi", false);
                return;
            }
            animator.SetBool("hareketEtsinMi", true);

            if (transform.position.x > pozisyonlar[kacinciPoz].position.x)
            {
                transform.localScale = new Vector3(8, 12, 1);
            }

            else
            {
                transform.localScale = new Vector3(-8, 12, 1);
            }

            transform.position = Vector3.MoveTowards(transform.position, pozisyonlar[kacinciPoz].position, speed * Time.deltaTime);



            // Arriving within 0.1 units restarts the wait and moves on to the next waypoint,
            // wrapping to 0.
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
        // Damage applies only on entry and only while the player is grounded. GameManager ignores
        // it within 0.5 s of the last accepted damage.
        if (other.CompareTag("Player") && PlayerControl.playerControl.zemindeMi)
        {
            animator.SetBool("saldiriyorMu", true);
            PlayerControl.playerControl.GeriTepki(2);
            GameManager.gameManager.CanAzalt(8f);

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

        // Shown on every hit, so the bar stays visible from the first arrow on.
        enemyCanvas.SetActive(true);
        healthSlider.value = health;
        PlayerControl.playerControl.arrowHitMuzik.Play();

        if (health <= 0)
        {
            // The collider stays off through the 0.3 s red flash and the 0.7 s death animation, so
            // the boar takes no more hits or contact.
            GetComponent<Collider2D>().enabled = false;

            yield return new WaitForSeconds(0.3f);
            enemyCanvas.SetActive(false);
            sr.color = new Color(255f, 255f, 255f, 255f);
            animator.SetBool("olduMu", true);




            yield return new WaitForSeconds(.7f);
            gameObject.SetActive(false);
            PlayerControl.playerControl.yonKontrolSayaci = 2;

        }

        else if (health > 0)
        {


            yield return new WaitForSeconds(.7f);
            sr.color = new Color(255f, 255f, 255f, 255f);

        }

        yield return null;

    }
}
