/*
 * Reveals a portal once a boss on the current scene sets its portalkontrol flag to 1: the bear on
 * scene 1, the dark knight on scene 2. A player entering this object's trigger then fades out, is
 * frozen and, after 3 seconds, is sent on to scene 2 or scene 3. State is shared only through the
 * static instances of FadeControl, GameManager, PlayerControl and the enemy classes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SahneGecis : MonoBehaviour
{
    public GameObject portal; //PORTAL1 NESNESİ
    public GameObject portal2; //PORTAL2 NESNESİ
    public static SahneGecis sahneGecis;

    bool check; //PORTAL1'E MÜZİK KONTROLÜ
    bool check2; //PORTAL2'YE MÜZİK KONTROLÜ
    void Start()
    {
        check = false;
        check2 = false;
        // GameObject.Find returns only active objects, so each portal must start active and is
        // shown by enabling its renderer and collider.
        portal = GameObject.Find("portal");
        portal2 = GameObject.Find("portal2");
        sahneGecis = this;
    }

    void Update()
    {
        if(SceneManager.GetActiveScene().buildIndex != 0 || SceneManager.GetActiveScene().buildIndex != 3)
        {
            if (EnemyBear.enemyBear.portalkontrol == 1)
            {
                if (SceneManager.GetActiveScene().buildIndex == 1)
                {
                    portal.GetComponent<Renderer>().enabled = true;
                    portal.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            if (SceneManager.GetActiveScene().buildIndex == 2 && EnemyDarkKnight.enemyDarkKnight.portalkontrol == 1)
            {
                portal2.GetComponent<Renderer>().enabled = true;
                portal2.GetComponent<BoxCollider2D>().enabled = true;
            }
        } 
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (SceneManager.GetActiveScene().buildIndex == 1 && other.CompareTag("Player"))
        {
            FadeControl.fadeControl.Matlastir();
            other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            // Value 4 makes PlayerControl apply knockback from the troll, the scene 2 enemy,
            // before that scene loads.
            PlayerControl.playerControl.yonKontrolSayaci = 4;
            PlayerControl.playerControl.portalMuzik.Play();
            StartCoroutine(SahneGec());
        }
        if (SceneManager.GetActiveScene().buildIndex == 2 && other.CompareTag("Player"))
        {
            FadeControl.fadeControl.Matlastir();
            other.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
            PlayerControl.playerControl.portalMuzik.Play();
            StartCoroutine(SahneGec2());
        }
    }

    IEnumerator SahneGec() //SAHNE GEÇİŞİ İÇİN
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadSceneAsync(2);
        GameManager.gameManager.level2Muzik.enabled = true;
        GameManager.gameManager.level2Muzik.Play();
        FadeControl.fadeControl.Seffaflastir();
    }
    IEnumerator SahneGec2() //SAHNE GEÇİŞİ İÇİN
    {
        // The hearts and health bar are hidden before the wait, so they are already gone during
        // the fade.
        GameManager.gameManager.TumKalpleriKapat();
        GameManager.gameManager.healthSlider.gameObject.SetActive(false);
        yield return new WaitForSeconds(3f);
        SceneManager.LoadSceneAsync(3);
        FadeControl.fadeControl.Seffaflastir();
    }
}
