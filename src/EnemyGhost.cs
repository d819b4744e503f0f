/*
 * Controls a floating enemy that patrols through the markers in pozisyonlar and chases the player
 * at a fixed 4 units a second along its own height. It chases whenever the player's x lies
 * strictly between the first two markers, and it checks no height for this. While the player
 * overlaps its trigger, it takes 3 from GameManager health on every physics step as long as that
 * health is above 0. Hits arrive through CoroutineBaslat, which runs CanAzalt to lower health,
 * flash the sprite and show its slider, and at zero it plays the death trigger and deactivates
 * itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyGhost : MonoBehaviour
{
    public Transform[] pozisyonlar;
    Animator animator;
    Transform player;
    public static EnemyGhost enemyGhost;
    SpriteRenderer sr;
    public Slider healthSlider;
    public GameObject enemyCanvas;

    int kacinciPoz;
    public float speed, beklemeSuresi;
    float beklemeSayac, EnemyYekseni, health;
    public bool yonSagMi;

    bool ghostOlduMu;

    private void Awake()
    {
        // Detached markers stay put in the world, so the patrol route and the chase band do not
        // follow the ghost.
        foreach (Transform r in pozisyonlar) r.parent = null;
        health = 20;
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        player = GameObject.FindWithTag("Player").transform;
        EnemyYekseni = transform.position.y;
        enemyGhost = this;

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
        // This class never sets the move animator flag, so turning the sprite is the only visual
        // change while it moves.
        if(player.position.x > pozisyonlar[0].position.x && player.position.x < pozisyonlar[1].position.x)
        {
            if (transform.position.x > player.position.x)
            {
                transform.localScale = new Vector3(3, 3, 1);
                yonSagMi = false;
            }
            else
            {
                transform.localScale = new Vector3(-3, 3, 1);
                yonSagMi = true;
            }
            // The chase speed is fixed at 4; the speed field applies only while patrolling.
            transform.position = Vector3.MoveTowards(transform.position, player.position, 4 * Time.deltaTime);
            transform.position = new Vector2(transform.position.x, EnemyYekseni);
        }
        else
        {
            // While the wait is counting down, the ghost holds its position at the marker it last
            // reached.
            if (beklemeSayac > 0)
            {
                beklemeSayac -= Time.deltaTime;
            }
            else
            {
                if (transform.position.x > pozisyonlar[kacinciPoz].position.x)
                {
                    transform.localScale = new Vector3(3, 3, 1);
                }
                else
                {
                    transform.localScale = new Vector3(-3, 3, 1);
                }
                transform.position = Vector3.MoveTowards(transform.position, pozisyonlar[kacinciPoz].position, speed * Time.deltaTime);
                if (Vector3.Distance(transform.position, pozisyonlar[kacinciPoz].position) < 0.1f)
                {
                    // After it arrives, the wait restarts and the index wraps to 0 past the last
                    // marker.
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
    /// <summary>
    /// OnTriggerStay2D repeats on each physics step; at Unity's default 50 steps a second, this
    /// drains 150 health per second of contact.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            if(GameManager.gameManager.health > 0)
                GameManager.gameManager.CanAzalt(3);
        }
    }
    public IEnumerator CanAzalt(float DarbeGucu)
    {
        health -= DarbeGucu;
        sr.color = new Color32(194,10,10,255);
        enemyCanvas.SetActive(true);
        healthSlider.value = health;
        PlayerControl.playerControl.arrowHitMuzik.Play();
        if (health <= 0)
        {
            // Turning the collider off ends both the contact damage and any further hits during
            // the death delay.
            GetComponent<Collider2D>().enabled = false;
            yield return new WaitForSeconds(0.3f);
            enemyCanvas.SetActive(false);
            sr.color = new Color(255,255,255,255);
            animator.SetTrigger("olum");
            yield return new WaitForSeconds(0.9f);
            gameObject.SetActive(false);
        }
        else if(health > 0)
        {
            yield return new WaitForSeconds(0.7f);
            sr.color = new Color(255,255,255,255);
        }
        yield return null;
    }
}
