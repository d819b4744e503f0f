/*
 * Drives level 2 and the scenes after it with the same Oyun and Engine helpers. It covers the
 * ghost, skeleton and troll, the knight's prayer and phases, portal2, death and the restart into
 * level 1, and how HealthSliderControl picks the bar and music by scene. Dusman turns a tag into a
 * reader for that enemy's bar plus its CoroutineBaslat, so one theory can hit and then kill each
 * kind. Sovalye reads the knight's static instance on each use. Uzaklas places the player at x 20
 * and waits out the half-second gap between losses, so the next touch counts.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Jobs 4 to 10 in level 2 and after it, then the rules they rest on.</summary>
public class Level2Testleri
{
    // The bar, and the arrows' call, of each kind.
    static (Func<float> bar, Action<float> vur) Dusman(string tag) => tag switch
    {
        "EnemyGhost" => (() => EnemyGhost.enemyGhost.healthSlider.value, EnemyGhost.enemyGhost.CoroutineBaslat),
        "EnemySkeleton" => (() => EnemySkeleton.enemySkeleton.healthSlider.value, EnemySkeleton.enemySkeleton.CoroutineBaslat),
        _ => (() => EnemyTroll.enemyTroll.healthSlider.value, EnemyTroll.enemyTroll.CoroutineBaslat),
    };

    static EnemyDarkKnight Sovalye => EnemyDarkKnight.enemyDarkKnight;

    [Theory]
    [InlineData("EnemyGhost", 20)]
    [InlineData("EnemySkeleton", 30)]
    [InlineData("EnemyTroll", 40)]
    public void OkHayaletIskeletVeTrolu10VururVeOldurur(string tag, float can)
    {
        Oyun.Baslat(2);
        var dusman = GameObject.FindWithTag(tag);
        Oyun.Git(dusman.transform.position.x - 4.5f, dusman.transform.position.y);
        Oyun.Bas(KeyCode.F);
        Engine.Run(0.3f);
        Assert.Equal(can - 10, Dusman(tag).bar());
        Assert.NotNull(GameObject.Find("enemyCanvas"));
        // The second call deals exactly the health left, for example 20 − 10 = 10 for the ghost.
        // The enemy must then be inactive 1.6 s later.
        Dusman(tag).vur(can - 10);
        Engine.Run(1.6f);
        Assert.False(dusman.activeSelf);
    }

    [Theory]
    [InlineData("EnemyGhost", 4)]
    [InlineData("EnemySkeleton", 2)]
    [InlineData("EnemyTroll", 2)]
    public void Level2DusmanlariYurur_BolgesindeKovalar(string tag, float kovalama)
    {
        Oyun.Baslat(2);
        var dusman = GameObject.FindWithTag(tag).transform;
        float x = dusman.position.x, y = dusman.position.y;
        Engine.Run(1);
        // In its first second, each kind must move 2 units toward smaller x with a positive x
        // scale.
        Assert.Equal(x - 2, dusman.position.x, 1);
        Assert.True(dusman.localScale.x > 0);

        // The player stands 4 units right of the enemy's start. In 0.5 s the enemy must gain
        // kovalama / 2 in x, for example 4 / 2 = 2 for the ghost and 1 for the others, with a
        // negative x scale and unchanged y.
        Oyun.Git(x + 4, y);
        x = dusman.position.x;
        Engine.Run(0.5f);
        Assert.Equal(x + kovalama / 2, dusman.position.x, 1);
        Assert.True(dusman.localScale.x < 0);
        Assert.Equal(y, dusman.position.y);
    }

    [Fact]
    public void HayaletIskeletVeTrolCanAlirTrolGeriIter()
    {
        Oyun.Baslat(2);
        Oyun.Git(EnemyGhost.enemyGhost.transform.position.x, -11);
        // The ghost takes 3 per touch: 97 at once, and 94 after the half-second wait while still
        // touching.
        Assert.Equal(97, Oyun.Gm.health);
        Engine.Run(0.5f);
        Assert.Equal(94, Oyun.Gm.health);

        Uzaklas();
        Oyun.Git(EnemySkeleton.enemySkeleton.transform.position.x - 1, -19);
        // The skeleton takes 8, from 94 to 86.
        Assert.Equal(86, Oyun.Gm.health);

        Uzaklas();
        Oyun.Git(EnemyTroll.enemyTroll.transform.position.x - 1, -35);
        Engine.Run(0.1f);
        // The troll takes 15, from 86 to 71, and sets the x speed to −7. From its right side, at
        // +0.5, it takes 15 again, from 71 to 56.
        Assert.Equal(71, Oyun.Gm.health);
        Assert.Equal(-7, Oyun.Hiz.x);

        Uzaklas();
        Oyun.Git(EnemyTroll.enemyTroll.transform.position.x + 0.5f, -35);
        Assert.Equal(56, Oyun.Gm.health);
    }

    static void Uzaklas()
    {
        Oyun.Git(20, -5);
        Engine.Run(0.5f);
    }

    [Fact]
    public void SovalyeDuaEderIyilesirHizlanirOlunceBarGizlenirPortal2Acilir()
    {
        Oyun.Baslat(2);
        // AudioSource.Play does nothing on a disabled source, so level2Muzik is enabled first. The
        // check below then shows that starting the fight stops it.
        Oyun.Gm.level2Muzik.enabled = true;
        Oyun.Gm.level2Muzik.Play();
        Oyun.Git(139.2f, -44);
        Assert.True(Oyun.Gm.darkKnightHealthSlider.IsActive());
        // yonKontrolSayaci must read 5 at the arena, and still 5 a frame later.
        Assert.Equal(5, Oyun.Oyuncu.yonKontrolSayaci);
        Engine.Frame(1 / 60f);
        Assert.Equal(5, Oyun.Oyuncu.yonKontrolSayaci);
        Assert.True(Oyun.Gm.level2bossMuzik.isPlaying && !Oyun.Gm.level2Muzik.isPlaying);

        // At 45 in phase 0, the shot must start pray instead of only costing health, and both
        // extra pickups must be shown and collectable.
        Sovalye.health = 45;
        Oyun.Bas(KeyCode.F);
        Engine.Run(0.3f);
        Assert.True(Sovalye.animator.GetCurrentAnimatorStateInfo(0).IsName("pray"));
        Assert.True(Sovalye.health_collectible_extra1.GetComponent<Renderer>().enabled);
        Assert.True(Sovalye.health_collectible_extra2.GetComponent<PolygonCollider2D>().enabled);
        // Taking a pickup at x 141.8 brings the player to 100. After 1 s the knight must be at 82,
        // 37 above its 45, with speed 4 and phase 1, and the player 12 lower at 88.
        Oyun.Git(141.8f, -44);
        Assert.Equal(100, Oyun.Gm.health);
        Engine.Run(1);
        Assert.Equal((82f, 4f, 1), (Sovalye.health, Sovalye.speed, Sovalye.kacinciAsama));
        Assert.Equal(88, Oyun.Gm.health);

        // After the kill, the bar must be gone and the boss music stopped within 0.35 s. The
        // knight stays active until about 1.75 s, when portal2 must be shown.
        Sovalye.CoroutineBaslat(100);
        Engine.Run(0.35f);
        Assert.False(Oyun.Gm.darkKnightHealthSlider.gameObject.activeSelf);
        Assert.False(Oyun.Gm.level2bossMuzik.isPlaying);
        Engine.Run(1.4f);
        Assert.False(Sovalye.gameObject.activeSelf);
        Assert.True(GameObject.Find("portal2").GetComponent<Renderer>().enabled);
    }

    [Fact]
    public void Portal2KalpleriGizlerFinaleGecirir()
    {
        Oyun.Baslat(2);
        Sovalye.CoroutineBaslat(100);
        Engine.Run(1.8f);
        Oyun.Git(174, -44);
        // At portal2 Kalp must read −1 and the health bar be hidden. The rest matches the level 1
        // portal: Static body, sound, fade, scene 3 after 3 s, and no fade 1.1 s later.
        Assert.Equal(-1, Oyun.Kalp);
        Assert.False(Oyun.Gm.healthSlider.gameObject.activeSelf);
        Assert.Equal(RigidbodyType2D.Static, Oyun.Oyuncu.rb.bodyType);
        Assert.True(Oyun.Oyuncu.portalMuzik.isPlaying && Oyun.Karartma > 0);
        Engine.Run(3);
        Assert.Equal(3, Oyun.Sahne);
        Engine.Run(1.1f);
        Assert.Equal(0, Oyun.Karartma);

        // A restart from the final scene shows the health bar again.
        Oyun.Gm.MenuButonKontrol(1);
        Engine.Frame(1 / 60f);
        Assert.True(Oyun.Gm.healthSlider.IsActive());
    }

    [Fact]
    public void OlenOyuncuDururVeLevel1BastanBaslar()
    {
        Oyun.Baslat(2);
        var ayi = EnemyBear.enemyBear;
        (ayi.portalkontrol, Sovalye.portalkontrol) = (1, 1);
        // 100 − 97 = 3 is one ghost touch. After the 0.6 s wait, that touch takes health to
        // exactly 0, with the death state olum.
        Oyun.Gm.CanAzalt(97);
        Engine.Run(0.6f);
        Oyun.Git(EnemyGhost.enemyGhost.transform.position.x, -11);
        Assert.Equal((0f, 2), (Oyun.Gm.health, Oyun.Kalp));
        Assert.True(Oyun.Oyuncu.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("olum"));
        var x = Oyun.Oyuncu.transform.position.x;
        // While dead, a jump and 0.3 s of right must leave x unchanged.
        Oyun.Bas(KeyCode.Space);
        Oyun.Tut(KeyCode.RightArrow, 0.3f);
        Assert.Equal(x, Oyun.Oyuncu.transform.position.x);

        // 0.6 s after death, scene 1 must be loaded with health, bar and Kalp reset and both
        // portalkontrol values back to 0. The fade must still be between 0.5 and 0.99, and gone 1
        // s later.
        Engine.Run(0.6f);
        Assert.Equal(1, Oyun.Sahne);
        Assert.Equal((100f, 100f, 0), (Oyun.Gm.health, Oyun.Gm.healthSlider.value, Oyun.Kalp));
        Assert.True(Oyun.Gm.healthSlider.IsActive());
        Assert.Equal((0, 0), (ayi.portalkontrol, Sovalye.portalkontrol));
        Assert.InRange(Oyun.Karartma, 0.5f, 0.99f);
        Assert.True(Oyun.Gm.level1Muzik.isPlaying && Oyun.Gm.level1Muzik.time < 0.5f);
        Engine.Run(1);
        Assert.Equal(0, Oyun.Karartma);
    }

    [Theory]
    [InlineData(0, 100, 5)]
    [InlineData(0, 80, 6)]
    [InlineData(0, 60, 7)]
    [InlineData(1, 90, 6)]
    [InlineData(1, 80, 7)]
    [InlineData(1, 60, 8)]
    [InlineData(1, 45, 10)]
    public void SovalyeninOkHasariAsamayaVeCanaGore(int asama, float can, float darbe)
    {
        // Each row sets phase and health before one shot. For example, phase 1 at 60 must lose 8,
        // to 52, while phase 0 at 60 loses 7.
        Oyun.Baslat(2);
        (Sovalye.kacinciAsama, Sovalye.health) = (asama, can);
        Oyun.Git(139.2f, -44);
        Oyun.Bas(KeyCode.F);
        Engine.Run(0.3f);
        Assert.Equal(can - darbe, Sovalye.health);
    }

    [Fact]
    public void SovalyeBirKezDuaEderDuadaOkHasarVermez()
    {
        Oyun.Baslat(2);
        Oyun.Git(139.2f, -44);
        Sovalye.health = 45;
        // A hit of 7 at 45 must start the prayer. With an arrow sent during it, health must end at
        // 82 with phase 1 after 1.1 s.
        Sovalye.CoroutineBaslat(7);
        Oyun.Bas(KeyCode.F);
        Engine.Run(1.1f);
        Assert.Equal((82f, 1), (Sovalye.health, Sovalye.kacinciAsama));

        // In phase 1 a second fall below 45 must not start pray again, so the hit of 10 takes 30
        // to 20.
        Sovalye.health = 30;
        Sovalye.CoroutineBaslat(10);
        Assert.False(Sovalye.animator.GetCurrentAnimatorStateInfo(0).IsName("pray"));
        Engine.Run(1.1f);
        Assert.Equal(20, Sovalye.health);
    }

    [Fact]
    public void HealthSliderControlHerSahnedeKendiBariniVeMuziginiYonetir()
    {
        Oyun.Baslat(1);
        var gm = Oyun.Gm;
        var (ayiBari, sovalyeBari) = (gm.bearHealthSlider.gameObject, gm.darkKnightHealthSlider.gameObject);
        gm.HealthSliderControl(1);
        Assert.True(ayiBari.activeSelf && gm.level1bossMuzik.isPlaying && !gm.level1Muzik.isPlaying);
        gm.HealthSliderControl(0);
        Assert.False(ayiBari.activeSelf || gm.level1bossMuzik.isPlaying);

        // In scene 3, argument 1 must turn on neither bar and neither boss music.
        SceneManager.LoadScene(3);
        Engine.Frame(1 / 60f);
        gm.HealthSliderControl(1);
        Assert.False(ayiBari.activeSelf || sovalyeBari.activeSelf || gm.level1bossMuzik.isPlaying || gm.level2bossMuzik.isPlaying);

        SceneManager.LoadScene(2);
        Engine.Frame(1 / 60f);
        // In scene 2, argument 1 must show the knight's bar and enable and play level2bossMuzik.
        // Argument 0 must hide both again by the next frame.
        gm.HealthSliderControl(1);
        Assert.True(sovalyeBari.activeSelf && gm.level2bossMuzik.enabled && gm.level2bossMuzik.isPlaying);
        gm.HealthSliderControl(0);
        Engine.Frame(1 / 60f);
        Assert.False(sovalyeBari.activeSelf || gm.level2bossMuzik.isPlaying);

        // After the knight's death a restart from the menu still works, and the bear's bar shows.
        Oyun.Bas(KeyCode.Escape);
        // Escape opens the menu first. After button 1 and 0.1 s, scene 1 must run with timeScale 1
        // and the panel closed.
        gm.MenuButonKontrol(1);
        Engine.Run(0.1f);
        Oyun.Git(140, -5);
        Assert.Equal((1, 1f), (Oyun.Sahne, Time.timeScale));
        Assert.False(gm.menuPanel.activeSelf);
        Assert.True(gm.bearHealthSlider.IsActive());
    }

    [Fact]
    public void Level1BaslangicindaSovalyeDovusuSifirlanir()
    {
        Oyun.Baslat(2);
        Oyun.Git(139.2f, -44);
        var sovalye = Sovalye;
        (sovalye.health, sovalye.speed, sovalye.kacinciAsama) = (50, 4, 1);
        // CanAzalt(100) kills the player. 1.1 s later scene 1 is loaded, and the knight's health,
        // speed, phase and bar must be back to 100, 3, 0 and hidden.
        Oyun.Gm.CanAzalt(100);
        Engine.Run(1.1f);
        Assert.Equal(1, Oyun.Sahne);
        Assert.Equal((100f, 3f, 0), (sovalye.health, sovalye.speed, sovalye.kacinciAsama));
        Assert.Equal(100, Oyun.Gm.darkKnightHealthSlider.value);
        Assert.False(Oyun.Gm.darkKnightHealthSlider.gameObject.activeSelf);
    }
}
