/*
 * Builds the objects of each scene in code, indexed 0 to 3, for Engine to call when that scene
 * loads. Small helpers make named, tagged objects at world positions. They also add colliders
 * sized in world units, sliders that start hidden or shown, and audio sources. Level1 and Level2
 * share Oyuncu for the player and its pools, Zemin for floors and walls, and Dusman for enemy
 * bodies. Each level then wires the fields of its enemies.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host's part of the four scenes: builds in code the objects that src/ finds by tag or name or
/// has wired in the inspector, with their fields set as the scenes would set them. A sprite is a
/// blank placeholder.
/// </summary>
public static class Sahneler
{
    /// <summary>
    /// Zemin puts every floor on this layer, and Oyuncu's zeminLayer mask is 1 &lt;&lt; 8 = 256.
    /// Both must use the same number.
    /// </summary>
    public const int ZeminKatmani = 8;

    public static void Kaydet()
    {
        // The keys are the build indices that Engine.Start and SceneManager.LoadScene use.
        Engine.Register(0, Baslik);
        Engine.Register(1, Level1);
        Engine.Register(2, Level2);
        Engine.Register(3, FinalSahne);
    }

    static GameObject Nesne(string ad, float x, float y, Transform ebeveyn = null, string tag = "Untagged")
    {
        var nesne = new GameObject(ad) { tag = tag };
        // The parent is set before the position, so x and y are world coordinates even under a
        // scaled parent. For example, a point at the player's x + 1 under scale 5 is stored as a
        // local offset of 0.2.
        nesne.transform.parent = ebeveyn;
        nesne.transform.position = new Vector3(x, y, 0);
        return nesne;
    }

    // w and h are the box's size in the world; sx and sy the scale it lies under.
    static T Kutu<T>(GameObject nesne, float w, float h, bool tetik, float sx = 1, float sy = 1, float ox = 0) where T : Collider2D, new()
    {
        var kutu = nesne.AddComponent<T>();
        // The size is divided by the scale so that the box keeps its world size. For example, the
        // player's 1 by 2 box under scale 5 becomes 0.2 by 0.4 locally. Abs keeps a flipped,
        // negative scale from giving a negative size.
        kutu.size = new Vector2(w / System.Math.Abs(sx), h / System.Math.Abs(sy));
        kutu.offset = new Vector2(ox, 0);
        kutu.isTrigger = tetik;
        return kutu;
    }

    static Slider Bar(Transform ebeveyn, string ad, float deger, bool gorunur)
    {
        var bar = Nesne(ad, 0, 0, ebeveyn);
        // A bar that starts inactive is not awoken when the scene loads, only when it is first
        // shown.
        bar.SetActive(gorunur);
        var slider = bar.AddComponent<Slider>();
        slider.value = deger;
        return slider;
    }

    static AudioSource Ses(GameObject nesne, bool acik = true)
    {
        var ses = nesne.AddComponent<AudioSource>();
        ses.enabled = acik;
        return ses;
    }

    static void Baslik()
    {
        var kok = Nesne("GameManager", 0, 0);
        var gm = kok.AddComponent<GameManager>();
        gm.healthSlider = Bar(kok.transform, "healthSlider", 100, true);
        gm.hearts = new GameObject[3];
        // Three hearts are made and only heart 0 starts active. Ekran reports the first active
        // one.
        for (int i = 0; i < 3; i++)
        {
            gm.hearts[i] = Nesne("heart" + i, 0, 0, kok.transform);
            gm.hearts[i].SetActive(i == 0);
        }
        // Both boss bars start hidden at 100.
        gm.bearHealthSlider = Bar(kok.transform, "bearHealthSlider", 100, false);
        gm.darkKnightHealthSlider = Bar(kok.transform, "darkKnightHealthSlider", 100, false);
        gm.menuPanel = Nesne("menuPanel", 0, 0, kok.transform);
        // The menu panel starts hidden, and Ekran adds "menu" while it is active.
        gm.menuPanel.SetActive(false);
        gm.level1Muzik = Ses(kok);
        gm.level1bossMuzik = Ses(kok);
        // SahneGecis and HealthSliderControl enable these two.
        gm.level2Muzik = Ses(kok, false);
        gm.level2bossMuzik = Ses(kok, false);
        var fade = Nesne("fade", 0, 0, kok.transform);
        fade.AddComponent<FadeControl>().fadeImage = fade.AddComponent<Image>();

        var menu = Nesne("Menu", 0, 0).AddComponent<Menu>();
        // Ekran's prompt check in scene 0 finds this text by its name.
        menu.enterText = Nesne("enterText", 0, 0, menu.transform).AddComponent<TextMeshProUGUI>();
    }

    static void Oyuncu(float x, float y)
    {
        var oyuncu = Nesne("Player", x, y, null, "Player");
        // The player's children are offset in units of this scale, and a negative x scale flips
        // them to the other side.
        oyuncu.transform.localScale = new Vector3(5, 5, 1);
        oyuncu.AddComponent<Rigidbody2D>();
        Kutu<BoxCollider2D>(oyuncu, 1, 2, false, 5, 5);
        // Standing for the controller asset: the death state that PlayerControl waits on.
        oyuncu.AddComponent<Animator>().AddState("oyuncuOlduMu", "olum", 1);
        oyuncu.AddComponent<SpriteRenderer>();
        var pc = oyuncu.AddComponent<PlayerControl>();
        pc.hareketHizi = 7;
        pc.ziplamaGucu = 7;
        pc.arrowBeklemeSuresi = 0.5f;
        pc.arrowOlusmaNoktasi = Nesne("arrowOlusmaNoktasi", x + 1, y, oyuncu.transform).transform;
        // This point is one unit below the centre, which is the bottom of the 2-tall box.
        pc.zeminKontrolNoktasi = Nesne("zeminKontrolNoktasi", x, y - 1, oyuncu.transform).transform;
        pc.zeminLayer = 1 << ZeminKatmani;
        pc.ziplamaMuzik = Ses(oyuncu);
        pc.healMuzik = Ses(oyuncu);
        pc.damagedMuzik = Ses(oyuncu);
        pc.arrowHitMuzik = Ses(oyuncu);
        pc.portalMuzik = Ses(oyuncu);
        pc.GameOverMuzik = Ses(oyuncu);

        var oklar = Nesne("ArrowPool", 0, 0).AddComponent<ArrowPool>();
        // The pool holds three arrows, all inactive at first. Ekran counts the active ones.
        oklar.arrows = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var ok = oklar.arrows[i] = Nesne("arrow", 0, 0, oklar.transform);
            // With gravity scale 0 the arrows do not fall.
            ok.AddComponent<Rigidbody2D>().gravityScale = 0;
            Kutu<BoxCollider2D>(ok, 0.6f, 0.2f, true);
            ok.AddComponent<SpriteRenderer>();
            ok.AddComponent<ArrowControl>();
            ok.SetActive(false);
        }
        var efektler = Nesne("EffectPool", 0, 0).AddComponent<EffectPool>();
        efektler.effects = new ParticleSystem[2];
        for (int i = 0; i < 2; i++) efektler.effects[i] = Nesne("effect", 0, 0, efektler.transform).AddComponent<ParticleSystem>();
    }

    // A floor, or a wall, from x0 to x1 whose top is at y, on zeminLayer.
    static void Zemin(float x0, float x1, float y, float kalinlik = 2)
    {
        // The centre sits half the thickness below y, so the top lies at y. For example,
        // Zemin(-10, 3, -4) gives a 13 by 2 box centred at (-3.5, -5).
        var zemin = Nesne("zemin", (x0 + x1) / 2, y - kalinlik / 2);
        zemin.layer = ZeminKatmani;
        Kutu<BoxCollider2D>(zemin, x1 - x0, kalinlik, false);
    }

    static GameObject Can(float x, float y, bool gorunur = true)
    {
        var can = Nesne("health_collectible", x, y, null, "health_collectible");
        // A hidden collectible has both its renderer and its trigger off.
        can.AddComponent<SpriteRenderer>().enabled = gorunur;
        Kutu<PolygonCollider2D>(can, 0.6f, 0.6f, true).enabled = gorunur;
        return can;
    }

    static void Tuzak(string tag, float x, float y)
    {
        // Raising it by 0.25 puts the bottom of the 0.5-tall box on the floor at y.
        var tuzak = Nesne(tag, x, y + 0.25f, null, tag);
        tuzak.AddComponent<SpriteRenderer>();
        Kutu<BoxCollider2D>(tuzak, 1, 0.5f, true);
    }

    static void Portal(string ad, float x, float y)
    {
        var portal = Nesne(ad, x, y);
        // A portal starts closed, with its renderer and trigger off. Ekran reads "open" or
        // "closed" from the renderer.
        portal.AddComponent<SpriteRenderer>().enabled = false;
        Kutu<BoxCollider2D>(portal, 1, 2, true).enabled = false;
        portal.AddComponent<SahneGecis>();
    }

    // The enemy's body, a trigger box of w by h in the world, with its two waypoints as children.
    static GameObject Dusman(string tag, float x, float y, float sx, float sy, float w, float h, float yol0, float yol1, out Transform[] yol)
    {
        var dusman = Nesne(tag, x, y, null, tag);
        dusman.transform.localScale = new Vector3(sx, sy, 1);
        dusman.AddComponent<SpriteRenderer>();
        dusman.AddComponent<Animator>();
        Kutu<BoxCollider2D>(dusman, w, h, true, sx, sy);
        // The waypoints are placed by world x at the enemy's height and are made children of the
        // enemy.
        yol = new[] { Nesne("pozisyon0", yol0, y, dusman.transform).transform, Nesne("pozisyon1", yol1, y, dusman.transform).transform };
        return dusman;
    }

    static BoxCollider2D SaldiriAlani(GameObject dusman, string tag, float sx, float sy)
    {
        // The attack area starts one world unit behind the enemy's x, as a child, so it moves and
        // flips with the enemy.
        var alan = Nesne(tag, dusman.transform.position.x - 1, dusman.transform.position.y, dusman.transform, tag);
        return Kutu<BoxCollider2D>(alan, 1.2f, 1.6f, true, sx, sy);
    }

    static Slider Kanvas(GameObject dusman, float can, out GameObject kanvas)
    {
        // The bar's starting value is the enemy's health, for example 30 for the deer. It stays
        // hidden until shown.
        var slider = Bar(dusman.transform, "enemyCanvas", can, false);
        kanvas = slider.gameObject;
        return slider;
    }

    static void Level1()
    {
        // The player's 2-tall box, centred at y -3, rests on the floor whose top is at -4.
        Oyuncu(0, -3);
        // These are walls 20 thick, with tops at y 10, at both ends of the level.
        Zemin(-12, -10, 10, 20);
        Zemin(-10, 3, -4);
        // From x 3 the floor drops to a top at -6, where the traps, collectibles and enemies
        // stand.
        Zemin(3, 176, -6);
        Zemin(176, 178, 10, 20);
        Tuzak("trap1", 12, -6);
        Tuzak("trap2", 42, -6);
        Can(46, -5);
        Tuzak("trap3", 92, -6);
        Can(98, -5);

        // The deer stands at x 25, patrols between 20 and 30 at speed 2 and waits 1 second at each
        // end.
        var deer = Dusman("EnemyDeer", 25, -5, 10, 10, 1.5f, 2, 20, 30, out var yol).AddComponent<EnemyDeer>();
        (deer.pozisyonlar, deer.speed, deer.beklemeSuresi) = (yol, 2, 1);
        deer.healthSlider = Kanvas(deer.gameObject, 30, out deer.enemyCanvas);

        var boar = Dusman("EnemyBoar", 72, -5.1f, 8, 12, 1.6f, 1.8f, 65, 80, out yol).AddComponent<EnemyBoar>();
        (boar.pozisyonlar, boar.speed, boar.beklemeSuresi) = (yol, 3, 1);
        boar.healthSlider = Kanvas(boar.gameObject, 48, out boar.enemyCanvas);

        var wolf = Dusman("EnemyWolf", 119, -5, 9, 8, 1.8f, 2, 112, 126, out yol).AddComponent<EnemyWolf>();
        (wolf.pozisyonlar, wolf.speed, wolf.beklemeSuresi) = (yol, 3, 1);
        wolf.healthSlider = Kanvas(wolf.gameObject, 30, out wolf.enemyCanvas);

        // The bear's bar is GameManager's bearHealthSlider.
        var bear = Dusman("EnemyBear", 155, -4.8f, 16, 16, 2.4f, 2.4f, 145, 165, out yol).AddComponent<EnemyBear>();
        (bear.pozisyonlar, bear.speed, bear.beklemeSuresi) = (yol, 4, 3);

        // The portal sits just before the right-hand wall, which starts at x 176.
        Portal("portal", 172, -5);
    }

    static void Level2()
    {
        Oyuncu(0, -5);
        Zemin(-12, -10, 10, 20);
        // The floors step down at x 30, 60, 95 and 130 to tops at -12, -20, -36 and -45.
        Zemin(-10, 30, -6);
        Zemin(30, 60, -12);
        Zemin(60, 95, -20);
        Zemin(95, 130, -36);
        Zemin(130, 176, -45);
        Zemin(176, 178, -30, 20);

        var ghost = Dusman("EnemyGhost", 46, -11, 3, 3, 1.2f, 1.5f, 38, 55, out var yol).AddComponent<EnemyGhost>();
        (ghost.pozisyonlar, ghost.speed, ghost.beklemeSuresi) = (yol, 2, 1);
        ghost.healthSlider = Kanvas(ghost.gameObject, 20, out ghost.enemyCanvas);

        var skeleton = Dusman("EnemySkeleton", 79, -19, 3, 2.8f, 1.2f, 2, 70, 88, out yol).AddComponent<EnemySkeleton>();
        (skeleton.pozisyonlar, skeleton.speed, skeleton.beklemeSuresi) = (yol, 2, 1);
        skeleton.attackCollider = SaldiriAlani(skeleton.gameObject, "EnemySkeletonAttackCollider", 3, 2.8f);
        skeleton.healthSlider = Kanvas(skeleton.gameObject, 30, out skeleton.enemyCanvas);

        var troll = Dusman("EnemyTroll", 115, -35, 3.3f, 4.2f, 1.6f, 2.4f, 105, 125, out yol).AddComponent<EnemyTroll>();
        (troll.pozisyonlar, troll.speed, troll.beklemeSuresi) = (yol, 2, 1);
        troll.attackCollider = SaldiriAlani(troll.gameObject, "EnemyTrollAttackCollider", 3.3f, 4.2f);
        troll.healthSlider = Kanvas(troll.gameObject, 40, out troll.enemyCanvas);

        // The knight's bar is GameManager's darkKnightHealthSlider.
        var knight = Dusman("EnemyDarkKnight", 143, -44, 5.3f, 4.6f, 1.6f, 1.8f, 140, 170, out yol).AddComponent<EnemyDarkKnight>();
        (knight.pozisyonlar, knight.speed, knight.beklemeSuresi) = (yol, 3, 1);
        // The knight's attack area is kept only as a child object, not in a field.
        SaldiriAlani(knight.gameObject, "EnemyDarkKnightAttackCollider", 5.3f, 4.6f);
        // Standing for the controller asset: the "pray" state that the knight and the arrows wait on.
        knight.GetComponent<Animator>().AddState("prayeMi", "pray", 1);
        // Both extra collectibles start hidden and are handed to the knight.
        knight.health_collectible_extra1 = Can(136, -44, false);
        knight.health_collectible_extra2 = Can(137.5f, -44, false);

        Portal("portal2", 174, -44);
    }

    static void FinalSahne()
    {
        var final = Nesne("Final", 0, 0).AddComponent<Final>();
        final.tebriklerYazi = Nesne("tebriklerYazi", 0, 0, final.transform).AddComponent<TextMeshProUGUI>();
        final.cenneteYazi = Nesne("cenneteYazi", 0, 0, final.transform).AddComponent<TextMeshProUGUI>();
        // Both texts start fully transparent, and Ekran prints their alpha.
        final.tebriklerYazi.color = new Color(1, 1, 1, 0);
        final.cenneteYazi.color = new Color(1, 1, 1, 0);
    }
}
