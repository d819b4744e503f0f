using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Player movement, double jump, arrows, knockback, trap and enemy damage, and respawn on death.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public Rigidbody2D rb; //OYUNCUNUN RIGIDBODY2D BİLEŞENİ
    Animator animator; //OYUNCUNUN ANIMATOR BİLEŞENİ
    public GameObject OlusacakArrow; //OLUŞACAK OK NESNESİ
    public Transform arrowOlusmaNoktasi; //OK NESNESİNİN OLUŞMA NOKTASI
    public Transform zeminKontrolNoktasi; //DAİRENİN OYUNCUDA OLUŞUM NOKTASI
    public LayerMask zeminLayer; //OYUNCUNUN DEĞDİĞİ KATMAN
    public static PlayerControl playerControl;
    SpriteRenderer sr;
    public float hareketHizi; //HAREKET HIZI 
    public float ziplamaGucu; //ZIPLAMA GÜCÜ
    public bool zemindeMi; //OYUNCUNUN ZEMINDE OLUP OLMADIĞI
    int ziplamaSayac; //ZIPLAMA SAYACI
    int set; 
    public int yonKontrolSayaci; //CAMERA'NIN YÖN KONTROLÜ İÇİN
    bool havadaMi; //OYUNCUNUN HAVADA OLDUĞUNU KONTROL EMEK İÇİN
    bool saldiriyorMu; //OYUNCUNUN SALDIRIYOR OLDUĞUNU KONTROL ETMEK İÇİN
    bool olduMuFlag; //OYUNCUNUN ÖLDÜĞÜNÜ KONTROL ETMEK İÇİN 
    public float arrowBeklemeSuresi; //2 OK ARASI BEKLEME
    private float icerdenArrowBeklemeSuresi; //OK OLUŞMA SAYACI
    private float geriTepkiSuresi; //OYUNCUNUN GERİ TEPKİ VERME SÜRESİ
    private float geriTepkiGucu; //OYUNCUNUN GERİ TEPKİ VERME GÜCÜ

    public AudioSource ziplamaMuzik; //ZIPLAMA SES EFEKTİ
    public AudioSource healMuzik; //HEAL YEME SES EFEKTİ
    public AudioSource damagedMuzik; //HASAR ALINCA SES EFEKTİ
    public AudioSource arrowHitMuzik; //ARROW İLE HASAR ALARKEN SES EFEKTİ
    public AudioSource portalMuzik; //PORTAL SES EFEKTİ
    public AudioSource GameOverMuzik; //GAMEOVER SES EFEKTİ

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        sr = GetComponent<SpriteRenderer>();
        playerControl = this;
    }
    private void FixedUpdate()
    {
        // Refreshes the ground flag on physics steps; leaving the ground without jumping uses up
        // one of the two jumps.
        zemindeMi = Physics2D.OverlapCircle(zeminKontrolNoktasi.position,0.4f,zeminLayer); //DAİRENİN ÇARPIP ÇARPMADIĞINI KONTROL ETMEK İÇİN
        if (zemindeMi)
        {
            // Two jumps are available again each time the ground circle touches zeminLayer.
            ziplamaSayac = 2;
            havadaMi = false;
        }
        else if(!zemindeMi && ziplamaSayac == 2)
        {
            havadaMi = true;
            // Runs once per fall: the count drops from 2 to 1, so walking off a ledge leaves one
            // air jump.
            ziplamaSayac-- ;
        }
    }
    void Update()
    {
        // Level 1 before x 134 counts as the start area, and reaching it resets both boss fights
        // and hides their bars.
        if(GameManager.gameManager.health > 0) //OYUNCUNUN HEALTHİ 0DAN KÜÇÜK DEĞİLSE
        {
            if (SceneManager.GetActiveScene().buildIndex == 1 && transform.position.x < 134) //EĞER KİREKANADI1 İSE
            {
                if(!GameManager.gameManager.level1Muzik.isPlaying) //KİREKANADI1 SAHNESİ MÜZİĞİ ÇALMIYOR İSE
                {
                    GameManager.gameManager.MuzikKontrol(); //MÜZİĞİ DURDURMAK İÇİN DİĞER MÜZİKLERİ KONTROL ET
                    GameManager.gameManager.level1Muzik.Play();
                }
                if (GameManager.gameManager.bearHealthSlider.gameObject.activeSelf) //BEAR CANI UI SEÇİLMİŞ İSE
                {
                    //DEĞERLERİ RESETLE
                    EnemyBear.enemyBear.health = 100; 
                    EnemyBear.enemyBear.speed = 4;
                    GameManager.gameManager.bearHealthSlider.value = EnemyBear.enemyBear.health;
                    GameManager.gameManager.bearHealthSlider.gameObject.SetActive(false);
                }
                if (GameManager.gameManager.darkKnightHealthSlider.gameObject.activeSelf) //DARKKNİGHT CANI UI SEÇİLMİŞ İSE
                {
                    //DEĞERLERİ RESETLE
                    EnemyDarkKnight.enemyDarkKnight.health = 100;
                    EnemyDarkKnight.enemyDarkKnight.speed = 3;
                    EnemyDarkKnight.enemyDarkKnight.kacinciAsama = 0;
                    GameManager.gameManager.darkKnightHealthSlider.value = EnemyDarkKnight.enemyDarkKnight.health;
                    GameManager.gameManager.darkKnightHealthSlider.gameObject.SetActive(false);
                }
            }
        }
        //OYUNCU 0 VEYA 0DAN KÜÇÜK İSE
        if (GameManager.gameManager.health <= 0) 
        {
            animator.SetFloat("hareketHizi", 0); 
            olduMuFlag = true;
            animator.SetBool("oyuncuOlduMu", true); //ANİMATOR'DA OYUNCUNUN ÖLDÜĞÜNÜ BELİRT
            // Waits until the death clip is 85% played and not blending before freezing and
            // restarting.
            if(animator.GetCurrentAnimatorStateInfo(0).normalizedTime >= 0.85 && !animator.IsInTransition(0)) //OYUNCU ÖLME ANİMASYONU OYNATMASI BİTTİĞİNDE
            {
                //OYUNCUNUN RIGIDBODY BİLEŞENİNİ STATIC YAP
                GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static; 

                GameManager.gameManager.healthSlider.gameObject.SetActive(false);
                GameManager.gameManager.TumKalpleriKapat(); //KALPLERİ SAHNELERE GÖRE KAPATMAK İÇİN
                SahneGec();
            }
        }

        //KAMERANIN YÖNLERİ AYARLANARAK SAHNE DEĞİŞİMİ İÇİN KONTROL ÇEK
        //KİREKANADI1
        if (yonKontrolSayaci != 1 && SceneManager.GetActiveScene().buildIndex == 1 && playerControl.transform.position.x >= 51 && playerControl.transform.position.x <= 104)
            yonKontrolSayaci = 1;
        else if (yonKontrolSayaci != 2 && SceneManager.GetActiveScene().buildIndex == 1 && playerControl.transform.position.x >= 104.1 && playerControl.transform.position.x <= 135.4)
            yonKontrolSayaci = 2;
        else if (yonKontrolSayaci != 3 && SceneManager.GetActiveScene().buildIndex == 1 && playerControl.transform.position.x >= 135.5)
            yonKontrolSayaci = 3;
        //KİREKANADI2
        else if (SceneManager.GetActiveScene().buildIndex == 2 && yonKontrolSayaci != 4 && playerControl.transform.position.x < 134.31)
            yonKontrolSayaci = 4;
        //BONUS SAHNE
        else if (SceneManager.GetActiveScene().buildIndex == 2 && yonKontrolSayaci != 5 && playerControl.transform.position.x >= 134.31 && playerControl.transform.position.y <= -40.49)
            yonKontrolSayaci = 5;

        if (olduMuFlag == false) //OYUNCU ÖLMEDİ İSE
        {
            // Player input is ignored while knockback time remains; during that time horizontal
            // velocity comes from the enemy of the current zone.
            if (geriTepkiSuresi <= 0) //GERİ TEPKİ VERME SÜRESİ BİTTİYSE
            {
                HareketEt();
                Zipla();
            }
            else //GERİ TEPKİ VERME SÜRESİ BİTMEDİYSE
            {
                //ANİMATÖRÜN HAREKET ETMEDİĞİNE HABER VER
                animator.SetFloat("hareketHizi", 0); 
                //DÜŞMANIN YÖNÜNE GÖRE GERİ TEPKİ UYGULA
                if (yonKontrolSayaci == 0 && EnemyDeer.enemyDeer.yonSagMi)
                {
                    rb.velocity = new Vector2(geriTepkiGucu, rb.velocity.y);
                }
                else if (yonKontrolSayaci == 0 && !EnemyDeer.enemyDeer.yonSagMi)
                {
                    rb.velocity = new Vector2(-geriTepkiGucu, rb.velocity.y);
                }

                if (yonKontrolSayaci == 1 && EnemyBoar.enemyBoar.yonSagMi)
                {
                    rb.velocity = new Vector2(geriTepkiGucu, rb.velocity.y);
                }
                else if (yonKontrolSayaci == 1 && !EnemyBoar.enemyBoar.yonSagMi)
                {
                    rb.velocity = new Vector2(-geriTepkiGucu, rb.velocity.y);
                }

                if (yonKontrolSayaci == 2 && EnemyWolf.enemyWolf.yonSagMi)
                {
                    rb.velocity = new Vector2(geriTepkiGucu, rb.velocity.y);
                }
                else if (yonKontrolSayaci == 2 && !EnemyWolf.enemyWolf.yonSagMi)
                {
                    rb.velocity = new Vector2(-geriTepkiGucu, rb.velocity.y);
                }

                if (yonKontrolSayaci == 3 && EnemyBear.enemyBear.yonSagMi)
                {
                    rb.velocity = new Vector2(geriTepkiGucu, rb.velocity.y);
                }
                else if (yonKontrolSayaci == 3 && !EnemyBear.enemyBear.yonSagMi)
                {
                    rb.velocity = new Vector2(-geriTepkiGucu, rb.velocity.y);
                }

                if (yonKontrolSayaci == 4 && EnemyTroll.enemyTroll.yonSagMi)
                {
                    rb.velocity = new Vector2(geriTepkiGucu, rb.velocity.y);
                }
                else if (yonKontrolSayaci == 4 && !EnemyTroll.enemyTroll.yonSagMi)
                {
                    rb.velocity = new Vector2(-geriTepkiGucu, rb.velocity.y);
                }

                if (yonKontrolSayaci == 5 && EnemyDarkKnight.enemyDarkKnight.yonSagMi)
                {
                    rb.velocity = new Vector2(geriTepkiGucu, rb.velocity.y);
                }
                else if (yonKontrolSayaci == 5 && !EnemyDarkKnight.enemyDarkKnight.yonSagMi)
                {
                    rb.velocity = new Vector2(-geriTepkiGucu, rb.velocity.y);
                }

                // Counts down in real time, so 0.4 seconds of knockback lasts 0.4 seconds whatever
                // the frame rate.
                geriTepkiSuresi -= Time.deltaTime; //SAYAÇ KODU
            }

            //OK ATMA KODU
            if (Input.GetKeyDown(KeyCode.F) && rb.velocity.x == 0 && rb.velocity.y == 0 && Time.time > icerdenArrowBeklemeSuresi)
            {
                saldiriyorMu = true;
                animator.SetBool("saldiriyorMu", saldiriyorMu); //ANİMATÖRE İLGİLİ OLAYI GÖNDER
                ArrowPool.arrowPool.ArrowsPool(arrowOlusmaNoktasi,gameObject.transform); //OK SEÇMEK İÇİN
                icerdenArrowBeklemeSuresi = arrowBeklemeSuresi + Time.time;
            }
            else
            {
                saldiriyorMu = false; //ANİMATÖRE İLGİLİ OLAYI GÖNDER
                animator.SetBool("saldiriyorMu", saldiriyorMu);
            }
        }  
    }
    /// <summary>
    /// Starts knockback with a duration and speed picked by kontrolDegeri; kinds 2, 3 and 7 only
    /// apply on the ground, and unknown values do nothing.
    /// </summary>
    public void GeriTepki(int kontrolDegeri)
    {
        if (kontrolDegeri == 1)
        {
            geriTepkiSuresi = 0.4f;
            geriTepkiGucu = 4;
        }
        else if(kontrolDegeri == 2)
        {
            if(zemindeMi)
            {
                geriTepkiSuresi = 0.5f;
                geriTepkiGucu = 5;
            }
        }
        else if(kontrolDegeri == 3)
        {
            if (zemindeMi)
            {
                geriTepkiSuresi = 0.3f;
                geriTepkiGucu = 3.5f;
            }
        }
        else if(kontrolDegeri == 4)
        {
            geriTepkiSuresi = 0.6f;
            geriTepkiGucu = 8;
        }
        else if(kontrolDegeri == 5)
        {
            geriTepkiSuresi = 0.55f;
            geriTepkiGucu = 7;
        }
        else if (kontrolDegeri == 6)
        {
            // Kind 6 is a very short push: 0.03 seconds at 0.3 units per second.
            geriTepkiSuresi = 0.03f;
            geriTepkiGucu = 0.3f;
        }
        else if(kontrolDegeri== 7)
        {
            if (zemindeMi)
            {
                geriTepkiSuresi = 0.3f;
                geriTepkiGucu = 4;
            }
        }
    }
    void HareketEt()
    {
        //RIGIGBODY HIZI
        float horizontal = Input.GetAxis("Horizontal"); //HAREKET HIZI AI HAREKETE İLETEN FONKSİYON
        rb.velocity = new Vector2(horizontal * hareketHizi, rb.velocity.y);//ATLAYIŞTA YATAY OLARAK ETKİ EDEN HAREKET KOMUTU

        //BURASI ANİMATÖRDE BEKLEME VE KOŞMA AÇIKLDINA GEÇİŞ İÇİN
        animator.SetFloat("hareketHizi",Mathf.Abs(rb.velocity.x));

        //OYUNCUNUN ARAMASINDAKİ HAREKET 
        if (transform.parent == null)
        {
            if (rb.velocity.x > 0) //DÜZ
            {
                // The unparented player is drawn at scale 5; -5 flips it to face left.
                transform.localScale = new Vector2(5, 5);
            }
            else if (rb.velocity.x < 0) //TERSİ
            {
                transform.localScale = new Vector2(-5, 5);
            }
        }
        else
        {            
            if (rb.velocity.x > 0) //DÜZ
            {
                transform.localScale = new Vector2(transform.parent.localScale.x, transform.parent.localScale.y);
            }
            else if (rb.velocity.x < 0) //TERSİ
            {
                transform.localScale = new Vector2(-transform.parent.localScale.x, transform.parent.localScale.y);
            }
        }
    }
    /// <summary>
    /// Jump count rules: 2 on the ground, 1 after leaving the ground, 0 after the air jump; each
    /// accepted press sets vertical speed to ziplamaGucu.
    /// </summary>
    void Zipla()
    {
        // Checked again here because Update can run between physics steps, so the jump sees the
        // current ground state.
        zemindeMi = Physics2D.OverlapCircle(zeminKontrolNoktasi.position, 0.4f, zeminLayer); //DAİRE OYUNCUYA DEĞDİ Mİ ?
        animator.SetBool("zemindeMi", zemindeMi); //ANİMATÖRE BAĞLANTI YAP

        //ZIPLAMA KODLAMASI İÇİN
        if (Input.GetButtonDown("Jump") && ziplamaSayac > 0 ) //ZIPLAMA GİRDİSİ
        {
            if (zemindeMi) //OYUNCU ZEMİNDE İLK YAPTIĞI ATLAMA
            {
                ziplamaSayac-- ;
            }
            else if (!zemindeMi && ziplamaSayac == 1) //OYUNCU HAVADA İLK YAPTIĞI ATLAMA
            {
                ziplamaSayac-- ;
            }
            else if (havadaMi) //OYUNCU HAVADA YAPTIĞI İKİNCİ ATLAMA
            {
                ziplamaSayac-- ;
            }
            ziplamaMuzik.Play();
            //ATLAMA GÜCÜ
            rb.velocity = new Vector2(rb.velocity.x, ziplamaGucu);
        }
        //ANİMASYONDA ZIPLAMA VE YUKARI AÇIKLARINDA GEÇİŞ İÇİN
        animator.SetFloat("yukselmeHizi",Mathf.Abs(rb.velocity.y));
    }

    /// <summary>
    /// Respawn: refill health to 100, clear the boss portal flags and reload scene 1 whatever level
    /// the player died on.
    /// </summary>
    void SahneGec() //OYUNCU ÖLÜNCE TEKRAR BAŞLAMAK İÇİN
    {
        //HEALTHİ AL VE UI'A GÖNDER
        GameManager.gameManager.health = 100;
        GameManager.gameManager.healthSlider.value = GameManager.gameManager.health;
        //İLK KALP SET ET
        GameManager.gameManager.hearts[0].SetActive(true);
        GameManager.gameManager.healthSlider.gameObject.SetActive(true);
        //KİREKANADI2Yİ RESETLE
        if(SceneManager.GetActiveScene().buildIndex == 2)
        {
            EnemyDarkKnight.enemyDarkKnight.portalkontrol = 0;
        }
        //KİREKANADI1 
        EnemyBear.enemyBear.portalkontrol = 0;

        // The scene load finishes later in the frame, so the calls after it still act on objects
        // from the current scene.
        SceneManager.LoadScene(1); //KİREKANADI1E GERİ DÖNDÜRÜR
        GameManager.gameManager.MuzikKontrol();
        FadeControl.fadeControl.SiyahtanSeffaflastir();
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        //OYUNCU ÖLMEDİ İSE
        if(other.CompareTag("health_collectible") && olduMuFlag == false)
        {
            // The pickup is only deactivated, not destroyed, so it can be reused by the pool.
            other.gameObject.SetActive(false);
            EffectPool.effectPool.EffectsPool(other.transform);
            healMuzik.Play();
            GameManager.gameManager.CanToplama();
        }
        else if(other.CompareTag("trap1"))
        {
            GameManager.gameManager.CanAzalt(20f);
        }
        else if(other.CompareTag("trap2"))
        {
            GameManager.gameManager.CanAzalt(50f);
        }
        else if(other.CompareTag("trap3"))
        {
            GameManager.gameManager.CanAzalt(15f);
        }

        // Troll hits only count while the player is on the ground; knockback kind 5 starts after
        // 0.09 seconds.
        if(other.CompareTag("EnemyTrollAttackCollider") && playerControl.zemindeMi == true)
        {
            //TROLL ANİMASYON İÇİN
            EnemyTroll.enemyTroll.animator.SetBool("saldiriyorMu", true);
            //TROLL GERİ TEPKİ
            StartCoroutine(GameManager.gameManager.SaniyeBekleveGerceklestir(0.09f, GeriTepki, 5)); 
            //GERİ TEPKİ VE HASAR
            GameManager.gameManager.CanAzalt(15f);
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        // Standing in trap3 also costs 20 on every physics step, on top of the 15 taken on entry.
        if (other.CompareTag("trap3"))
        {
            GameManager.gameManager.CanAzalt(20f);
        }

        if (other.CompareTag("EnemySkeletonAttackCollider") && playerControl.zemindeMi == true && GameManager.gameManager.health > 0)
        {
            EnemySkeleton.enemySkeleton.animator.SetBool("saldiriyorMu", true);
            // Called twice, so a skeleton hit costs 16 on every physics step while the colliders
            // overlap.
            GameManager.gameManager.CanAzalt(8f);
            GameManager.gameManager.CanAzalt(8f);
        }

        if(other.CompareTag("EnemyTroll") && playerControl.zemindeMi == true && GameManager.gameManager.health > 0)
        {
            EnemyTroll.enemyTroll.animator.SetBool("saldiriyorMu", true);
            GameManager.gameManager.CanAzalt(15f);
        }

        if(other.CompareTag("EnemyDarkKnightAttackCollider") && EnemyDarkKnight.enemyDarkKnight.health > 0)
        {
            // No damage while the knight plays its "pray" state; otherwise four calls add up to 52
            // on every physics step.
            if(!EnemyDarkKnight.enemyDarkKnight.animator.GetCurrentAnimatorStateInfo(0).IsName("pray"))
            {
                EnemyDarkKnight.enemyDarkKnight.animator.SetBool("saldiriyorMu",true);
                GameManager.gameManager.CanAzalt(12f);
                GameManager.gameManager.CanAzalt(12f);
                GameManager.gameManager.CanAzalt(8f);
                GameManager.gameManager.CanAzalt(20f);
                //GERİ TEPKİ
                StartCoroutine(GameManager.gameManager.Bekle(2));
            }       
        }
    }
    /// <summary>
    /// Each attacker's attack animation flag is cleared when the player leaves its attack area.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("EnemySkeletonAttackCollider"))
        {
            EnemySkeleton.enemySkeleton.animator.SetBool("saldiriyorMu", false);
        }
        if(other.CompareTag("EnemyTrollAttackCollider"))
        {
            EnemyTroll.enemyTroll.animator.SetBool("saldiriyorMu", false);
        }

        if (other.CompareTag("EnemyDarkKnightAttackCollider"))
        {
            EnemyDarkKnight.enemyDarkKnight.animator.SetBool("saldiriyorMu", false);
        }
    }
}
