/*
 * Keeps the player's health, heart icons, boss health bars, music and pause menu across scenes as
 * one persistent instance. Enemies call CanAzalt and pickups call CanToplama; both write health to
 * the slider and pick one heart icon by range. Update watches the player's position to show a boss
 * bar and switch to boss music once per fight. The bosses' deaths call HealthSliderControl(0) to
 * hide the bar. The menu pauses by setting timeScale to 0, and restart reloads scene 1 and resets
 * health and music.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only the first instance keeps this field and survives scene loads; any later copy is
    /// destroyed in Awake.
    /// </summary>
    public static GameManager gameManager;


    /// <summary>
    /// Time.time before which CanAzalt ignores damage.
    /// </summary>
    private float hasarBeklemeSuresi;
    private float disardanHasarBeklemeSuresi;
    public ParticleSystem canToplamaEffect;
    public BoxCollider2D traps;
    public GameObject menuPanel;
    bool acildiMi;

    public float health;
    public Slider healthSlider;
    public GameObject player;
    public Slider bearHealthSlider;
    public Slider darkKnightHealthSlider;

    public AudioSource level1Muzik;
    public AudioSource level1bossMuzik;
    public AudioSource level2Muzik;
    public AudioSource level2bossMuzik;


    /// <summary>
    /// Index 0 shows above 50 health, 1 shows above 0 up to 50, and 2 shows at zero or below.
    /// TumKalpleriKapat clears all of them before one is set.
    /// </summary>
    public GameObject[] hearts;
    private void Awake()
    {
        if (gameManager == null)
        {
            gameManager = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    private void Start()
    {
        health = 100;

        player = GameObject.FindWithTag("Player");

        disardanHasarBeklemeSuresi = 0.5f;

        acildiMi = false;
    }
    void Update()
    {


        if (Input.GetKeyDown(KeyCode.Escape))
        {

            MenuAc();

        }


        // The !IsActive test makes this fire once per fight, and the boss-health check keeps the
        // bar from reappearing after the boss is killed.
        if (SceneManager.GetActiveScene().buildIndex == 1 && PlayerControl.playerControl.transform.position.x >= 135.5 && PlayerControl.playerControl.transform.position.y <= 0.136 && EnemyBear.enemyBear.health > 0 && !bearHealthSlider.IsActive())
        {

            HealthSliderControl(1);

        }

        if (SceneManager.GetActiveScene().buildIndex == 2 && PlayerControl.playerControl.transform.position.x >= 134.31 && PlayerControl.playerControl.transform.position.y <= -40.49 && EnemyDarkKnight.enemyDarkKnight.health > 0 && !darkKnightHealthSlider.IsActive())
        {

            HealthSliderControl(1);

        }
    }

    public void CanToplama()
    {
        // Heals 20 up to 80 and caps at 100 above that: 70 becomes 90, and 90 becomes 100. At 0 or
        // below nothing is healed.
        if (health > 0 && health <= 80)
        {
            health += 20;
            healthSlider.value = health;


            TumKalpleriKapat();
            if (health > 50 && health <= 100)
            {
                hearts[0].SetActive(true);
            }
            else if (health <= 50 && health > 0)
            {
                hearts[1].SetActive(true);
            }
        }
        else if (health > 80)
        {
            health = 100;
            healthSlider.value = health;

            TumKalpleriKapat();
            if (health > 50 && health <= 100)
            {
                hearts[0].SetActive(true);
            }
            else if (health <= 50 && health > 0)
            {
                hearts[1].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Must be run with StartCoroutine; the action is skipped if it is null.
    /// </summary>
    public IEnumerator SaniyeBekleveGerceklestir<T>(float saniye, System.Action<T> aksiyon, T parametre)
    {
        yield return new WaitForSeconds(saniye);
        aksiyon?.Invoke(parametre);
    }

    public IEnumerator Bekle(float saniye)
    {
        yield return new WaitForSeconds(saniye);
    }

    public IEnumerator SaniyeBekleveGerceklestirParametresiz(float saniye, System.Action aksiyon)
    {
        yield return new WaitForSeconds(saniye);
        aksiyon?.Invoke();
    }

    public void TumKalpleriKapat()
    {
        foreach (GameObject item in hearts)
        {
            item.SetActive(false);


        }

    }
    public void CanAzalt(float DarbeGucu)
    {

        // Damage within 0.5 s of the last accepted call is dropped. A call with 0 also refreshes
        // the hearts and starts that window.
        if (Time.time > hasarBeklemeSuresi)
        {
            health -= DarbeGucu;
            healthSlider.value = health;

            TumKalpleriKapat();
            if (health <= 0)
            {
                hearts[2].SetActive(true);

                // Started by name, so the string must match the coroutine's method name.
                StartCoroutine("PlayerYokEt");

            }

            else if (health > 50 && health <= 100)
            {
                hearts[0].SetActive(true);
            }
            else if (health <= 50 && health > 0)
            {
                hearts[1].SetActive(true);
            }



            hasarBeklemeSuresi = Time.time + disardanHasarBeklemeSuresi;

            if (DarbeGucu != 0)
            {
                PlayerControl.playerControl.damagedMuzik.Play();
            }
        }

    }

    public void HealthSliderControl(int hsControl)
    {

        // Only build indices 1 and 2 are handled, and only hsControl 1 (show) or 0 (hide); any
        // other value does nothing.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            if (hsControl == 1)
            {
                bearHealthSlider.gameObject.SetActive(true);
                // The bar may still show a bear from before a restart or respawn.
                bearHealthSlider.value = EnemyBear.enemyBear.health;
                level1Muzik.Pause();

                level1bossMuzik.Play();

                return;
            }

            else if (hsControl == 0)
            {
                bearHealthSlider.gameObject.SetActive(false);
                level1bossMuzik.Pause();

                return;
            }
        }


        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (hsControl == 1)
            {
                darkKnightHealthSlider.gameObject.SetActive(true);
                darkKnightHealthSlider.value = EnemyDarkKnight.enemyDarkKnight.health;
                level2Muzik.Pause();
                // Enabled before Play, since a disabled AudioSource does not play.
                level2bossMuzik.enabled=true;
                level2bossMuzik.Play();

                return;
            }

            else if (hsControl == 0)
            {
                darkKnightHealthSlider.gameObject.SetActive(false);

                // Both bars are hidden, not destroyed: a restart from level 1 uses them again.
                bearHealthSlider.gameObject.SetActive(false);

                level2bossMuzik.Pause();
                return;
            }
        }
    }

    IEnumerator PlayerYokEt()
    {

        yield return new WaitForSeconds(5);

    }



    
        /// <summary>
        /// Escape toggles the panel. A timeScale of 0 halts physics and scaled-time waits until it
        /// is set back to 1.
        /// </summary>
        void MenuAc()
    {

        if (acildiMi == true)
        {
            menuPanel.SetActive(false);
            Time.timeScale = 1;
            acildiMi = false;
        }
        else
        {
            menuPanel.SetActive(true);
            Time.timeScale = 0;
            acildiMi = true;
        }

    }
    public void MenuButonKontrol(int index)
    {
        if (index == 0)
        {

            menuPanel.SetActive(false);
            Time.timeScale = 1;
            acildiMi = false;
        }

        else if (index == 1)
        {
            // Music is stopped and rewound before level 1 music starts. Health is reset here
            // because Start does not run again on this persistent instance.
            MuzikKontrol();
            gameManager.level1Muzik.Play();

            // The load is asynchronous, so the lines below run before scene 1 is in place.
            SceneManager.LoadSceneAsync(1);
            health = 100;
            healthSlider.value = health;
            // The final scene hid the bar.
            healthSlider.gameObject.SetActive(true);
            // Refreshes the hearts for full health, unless the call falls inside the 0.5 s damage
            // window.
            CanAzalt(0);
            bearHealthSlider.gameObject.SetActive(false);
            darkKnightHealthSlider.gameObject.SetActive(false);

            menuPanel.SetActive(false);
            Time.timeScale = 1;
            acildiMi = false;
        }

        else if (index == 2)
        {

            Application.Quit();
        }

    }


    public void MuzikKontrol()
    {

        if(gameManager.level1Muzik.isPlaying)
        {
            gameManager.level1Muzik.Stop();
        }

        if (gameManager.level1bossMuzik.isPlaying)
        {
            gameManager.level1bossMuzik.Stop();
        }

        if (gameManager.level2Muzik.isPlaying)
        {
            gameManager.level2Muzik.Stop();
        }

        if (gameManager.level2bossMuzik.isPlaying)
        {
            gameManager.level2bossMuzik.Stop();
        }

        // A paused track reports isPlaying false and is not stopped, so every track is also
        // rewound to 0 to start from the beginning next time.
        gameManager.level1Muzik.time = 0;
        gameManager.level1bossMuzik.time = 0;
        gameManager.level2Muzik.time = 0;
        gameManager.level2bossMuzik.time = 0;
    }
}
