/*
 * Drives level 1 through the Oyun helpers and through Engine.Run and Engine.Frame, which pass game
 * time, then asserts on position, velocity, health, Kalp, bars, pools, sounds and scene. Every
 * test starts with Oyun.Baslat(1). Most waits are set just past a time the game keeps, such as the
 * half-second gap between health losses or the 1 s play of an effect. The later tests call the
 * game's methods directly to pin the rules behind the earlier ones. Bar reads each enemy's health
 * slider through that enemy's static instance.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 2 to 9 in level 1, then the rules they rest on.</summary>
public class Level1Testleri
{
    /// <summary>
    /// Any tag other than the three named goes to the bear bar held by Oyun.Gm. EnemyBear, used in
    /// the theory, lands in this last case.
    /// </summary>
    static float Bar(string tag) => tag switch
    {
        "EnemyDeer" => EnemyDeer.enemyDeer.healthSlider.value,
        "EnemyBoar" => EnemyBoar.enemyBoar.healthSlider.value,
        "EnemyWolf" => EnemyWolf.enemyWolf.healthSlider.value,
        _ => Oyun.Gm.bearHealthSlider.value,
    };

    [Fact]
    public void KosarDonerVeIkiKezZiplar()
    {
        Oyun.Baslat(1);
        Oyun.Tut(KeyCode.LeftArrow, 0.5f);
        Assert.Equal(-5, Oyun.Oyuncu.transform.localScale.x);
        Assert.InRange(Oyun.Oyuncu.transform.position.x, -3.6f, -3.2f);

        // The first press jumps and the second, 0.2 s later, is the one air jump, so each must set
        // the vertical speed to exactly 7. A third press must not reset it. Gravity pulls for 0.1
        // s before that check, which is why the bound is 6.5 and not 7.
        Oyun.Bas(KeyCode.Space);
        Assert.Equal(7, Oyun.Hiz.y);
        Engine.Run(0.2f);
        Oyun.Bas(KeyCode.Space);
        Assert.Equal(7, Oyun.Hiz.y);
        Engine.Run(0.1f);
        Oyun.Bas(KeyCode.Space);
        Assert.True(Oyun.Hiz.y < 6.5f);

        // Off the ledge without a jump: one air jump is left.
        Engine.Run(2);
        // Holding right must turn the x scale back to 5 and leave the player not grounded. The
        // first press there must then still give 7, and the one after it must be refused.
        Oyun.Tut(KeyCode.RightArrow, 1.1f);
        Assert.Equal(5, Oyun.Oyuncu.transform.localScale.x);
        Assert.False(Oyun.Oyuncu.zemindeMi);
        Oyun.Bas(KeyCode.Space);
        Assert.Equal(7, Oyun.Hiz.y);
        Engine.Run(0.1f);
        Oyun.Bas(KeyCode.Space);
        Assert.True(Oyun.Hiz.y < 6.5f);
    }

    [Fact]
    public void OkDurunkenBakilanYoneAtilirVeMenzildeDoner()
    {
        Oyun.Baslat(1);
        Engine.Run(0.2f);
        Oyun.Bas(KeyCode.F);
        var ok = ArrowPool.arrowPool.arrows[0];
        Assert.True(ok.activeSelf);
        Assert.Equal(8.5f, ok.GetComponent<Rigidbody2D>().velocity.x, 3);
        // An immediate second press must not launch another arrow, so the count of flying arrows
        // stays 1.
        Oyun.Bas(KeyCode.F);
        Assert.Equal(1, Oyun.UcanOk);
        // At 8.5 units per second, 0.6 s is about 5.1 units of flight. By then no arrow may still
        // be flying.
        Engine.Run(0.6f);
        Assert.Equal(0, Oyun.UcanOk);

        // A short left press turns the player, and the 0.1 s run lets it come to rest, so F then
        // fires arrow 0 again at −8.5.
        Oyun.Tut(KeyCode.LeftArrow, 0.05f);
        Engine.Run(0.1f);
        Oyun.Bas(KeyCode.F);
        Assert.True(ok.activeSelf);
        Assert.Equal(-8.5f, ok.GetComponent<Rigidbody2D>().velocity.x, 3);
        Engine.Run(0.6f);

        // The right arrow is held from here to the end of the test, so the player is moving when F
        // is pressed, and no arrow may leave.
        Input.Hold(KeyCode.RightArrow);
        Engine.Run(0.1f);
        Oyun.Bas(KeyCode.F);
        Assert.Equal(0, Oyun.UcanOk);
    }

    [Theory]
    [InlineData("EnemyDeer", 30, 15)]
    [InlineData("EnemyBoar", 48, 12)]
    [InlineData("EnemyWolf", 30, 10)]
    [InlineData("EnemyBear", 100, 10)]
    public void OkHerDusmaniKendiGucuyleVurur(string tag, float can, float darbe)
    {
        Oyun.Baslat(1);
        var dusman = GameObject.FindWithTag(tag);
        Oyun.Git(dusman.transform.position.x - 4.5f, -5);
        Oyun.Bas(KeyCode.F);
        Engine.Run(0.3f);
        // The bar must drop by exactly that row's hit, for example 48 − 12 = 36 for the boar. The
        // arrow is spent on the hit, so none is left flying. The red channel must then read
        // 194/255 to three places.
        Assert.Equal(can - darbe, Bar(tag));
        Assert.Equal(194 / 255f, dusman.GetComponent<SpriteRenderer>().color.r, 3);
        Assert.Equal(0, Oyun.UcanOk);
        // For the bear, the check is the bar held by Oyun.Gm. For the other kinds, the GameObject
        // found as enemyCanvas is turned to bool, which is false when Find gives null.
        Assert.True(tag == "EnemyBear" ? Oyun.Gm.bearHealthSlider.IsActive() : GameObject.Find("enemyCanvas"));
    }

    [Fact]
    public void OlenDusmanKaybolurVeGeriTepkiBolgesiIlerler()
    {
        Oyun.Baslat(1);
        var geyik = EnemyDeer.enemyDeer;
        Oyun.Git(geyik.transform.position.x - 4.5f, -5);
        // Two deer hits of 15 take its 30 to 0. The 0.5 s gap lets the first arrow finish, because
        // a press while one flies launches nothing.
        Oyun.Bas(KeyCode.F);
        Engine.Run(0.5f);
        Oyun.Bas(KeyCode.F);
        Engine.Run(0.3f);
        Assert.Equal(0, geyik.healthSlider.value);
        Assert.False(geyik.GetComponent<Collider2D>().enabled);
        // The collider must be off right after the kill. Only a further 1.3 s later must the
        // object be inactive, enemyCanvas gone and yonKontrolSayaci read 1.
        Engine.Run(1.3f);
        Assert.False(geyik.gameObject.activeSelf);
        Assert.Null(GameObject.Find("enemyCanvas"));
        Assert.Equal(1, Oyun.Oyuncu.yonKontrolSayaci);
    }

    [Fact]
    public void DusmanYolundaBekleyerekYururVeBolgesindeKovalar()
    {
        Oyun.Baslat(1);
        var geyik = EnemyDeer.enemyDeer.transform;
        Engine.Run(2.6f);
        // At 2.6 s and again at 3.4 s the deer must be at x 20, so it waits there at least 0.8 s.
        // By 4.4 s it has moved past 20.5 with a negative x scale.
        Assert.InRange(geyik.position.x, 19.9f, 20.1f);
        Engine.Run(0.8f);
        Assert.InRange(geyik.position.x, 19.9f, 20.1f);
        Engine.Run(1);
        Assert.True(geyik.position.x > 20.5f && geyik.localScale.x < 0);

        // With the player at x 28, 0.5 s must add 1.5 to the deer's x, a chase speed of 3 per
        // second. Its y must stay exactly −5.
        Oyun.Git(28, -5);
        float x = geyik.position.x;
        Engine.Run(0.5f);
        Assert.Equal(x + 1.5f, geyik.position.x, 1);
        Assert.True(EnemyDeer.enemyDeer.yonSagMi);
        Assert.Equal(-5, geyik.position.y);
    }

    [Fact]
    public void DusmanVeTuzaklarCanAlirGeriIter()
    {
        Oyun.Baslat(1);
        Oyun.Git(23.5f, -5);
        Assert.Equal(90, Oyun.Gm.health);
        Assert.True(Oyun.Oyuncu.damagedMuzik.isPlaying);
        Assert.Equal(-4, Oyun.Hiz.x);

        Engine.Run(0.5f);
        Oyun.Git(12, -5);
        Assert.Equal(70, Oyun.Gm.health);
        // No time has passed since the hit at x 12, so the touch at x 42 must cost nothing: losses
        // are at least half a second apart.
        Oyun.Git(42, -5);
        Assert.Equal(70, Oyun.Gm.health);
        Oyun.Git(36, -5);
        Engine.Run(0.5f);
        // After the wait the same spot takes 50, from 70 to 20, and Kalp reads 1.
        Oyun.Git(42, -5);
        Assert.Equal((20f, 1), (Oyun.Gm.health, Oyun.Kalp));

        Engine.Run(0.5f);
        // At x 92 health goes from 20 to 5. Staying 0.5 s takes 20 more, to −15, so on this path
        // health is expected to go below zero, with Kalp 2.
        Oyun.Git(92, -5);
        Assert.Equal(5, Oyun.Gm.health);
        Engine.Run(0.5f);
        Assert.Equal((-15f, 2), (Oyun.Gm.health, Oyun.Kalp));
    }

    [Fact]
    public void CanToplamaIyilestirirEfektVeSesCalar()
    {
        Oyun.Baslat(1);
        Oyun.Gm.CanAzalt(50);
        var can = GameObject.Find("health_collectible");
        Oyun.Git(can.transform.position.x, -5);
        // Health is 100 − 50 = 50 before the pickup, so the expected 70 means the pickup adds 20.
        // The pickup object is turned off, and effect 0 must play at the pickup's x.
        Assert.Equal((70f, 0), (Oyun.Gm.health, Oyun.Kalp));
        Assert.False(can.activeSelf);
        Assert.True(Oyun.Oyuncu.healMuzik.isPlaying);
        var efekt = EffectPool.effectPool.effects[0];
        Assert.True(efekt.isPlaying);
        Assert.Equal(can.transform.position.x, efekt.transform.position.x);
    }

    [Fact]
    public void AyiArenasiBarVeMuzikGosterirYarimCandaYavaslarBaslangictaSifirlanir()
    {
        Oyun.Baslat(1);
        var ayi = EnemyBear.enemyBear;
        Oyun.Git(140, -5);
        Assert.True(Oyun.Gm.bearHealthSlider.IsActive());
        Assert.True(Oyun.Gm.level1bossMuzik.isPlaying && !Oyun.Gm.level1Muzik.isPlaying);
        // Five hits of 10, with no time between them, take the bear from 100 to 50, half its
        // health. There its speed must be 3. The reset below shows its full speed is 4.
        for (int i = 0; i < 5; i++) ayi.CoroutineBaslat(10);
        Assert.Equal(3, ayi.speed);

        // Back at x 100, the bear's health and speed must be restored, its bar hidden, and
        // level1Muzik playing again from under 0.2 s.
        Oyun.Git(100, -5);
        Assert.Equal((100f, 4f), (ayi.health, ayi.speed));
        Assert.False(Oyun.Gm.bearHealthSlider.IsActive());
        Assert.True(Oyun.Gm.level1Muzik.isPlaying && Oyun.Gm.level1Muzik.time < 0.2f);

        Oyun.Git(140, -5);
        // A hit of 100 kills the bear. Within 1.4 s the bear must be inactive, its bar hidden and
        // the boss music stopped.
        ayi.CoroutineBaslat(100);
        Engine.Run(1.4f);
        Assert.False(ayi.gameObject.activeSelf);
        Assert.False(Oyun.Gm.bearHealthSlider.IsActive());
        Assert.False(Oyun.Gm.level1bossMuzik.isPlaying);

        // After a restart the new bear's bar shows its full health.
        Oyun.Gm.MenuButonKontrol(1);
        Engine.Run(0.1f);
        Oyun.Git(140, -5);
        Assert.Equal(100, Oyun.Gm.bearHealthSlider.value);
    }

    [Fact]
    public void AyininOlumuPortaliAcarPortalLevel2yeGecirir()
    {
        Oyun.Baslat(1);
        var portal = GameObject.Find("portal");
        Assert.False(portal.GetComponent<Renderer>().enabled);
        EnemyBear.enemyBear.CoroutineBaslat(100);
        Engine.Run(1.5f);
        Assert.True(portal.GetComponent<Renderer>().enabled);

        // Touching the portal must make the player's body Static, play portalMuzik and start the
        // fade. Scene 2 with level2Muzik must follow 3 s later, and the fade must be back to 0
        // after a further 1.1 s.
        Oyun.Git(portal.transform.position.x, -5);
        Assert.Equal(RigidbodyType2D.Static, Oyun.Oyuncu.rb.bodyType);
        Assert.True(Oyun.Oyuncu.portalMuzik.isPlaying);
        Assert.True(Oyun.Karartma > 0);
        Engine.Run(3);
        Assert.Equal(2, Oyun.Sahne);
        Assert.True(Oyun.Gm.level2Muzik.isPlaying);
        Engine.Run(1.1f);
        Assert.Equal(0, Oyun.Karartma);
    }

    [Fact]
    public void CanAzaltYarimSaniyeBeklerVeKalpleriSecer()
    {
        Oyun.Baslat(1);
        Oyun.Gm.CanAzalt(30);
        Oyun.Gm.CanAzalt(30);
        // The second 30 comes with no time passed and is dropped, so health is 70, not 40.
        Assert.Equal((70f, 0), (Oyun.Gm.health, Oyun.Kalp));
        Engine.Run(0.6f);
        Oyun.Gm.CanAzalt(20);
        // Kalp follows health: 70 gives 0, 50 gives 1 and 0 gives 2. This test does not pin where
        // the steps between those values fall.
        Assert.Equal((50f, 1), (Oyun.Gm.health, Oyun.Kalp));
        Engine.Run(0.6f);
        Oyun.Gm.CanAzalt(50);
        Assert.Equal((0f, 2), (Oyun.Gm.health, Oyun.Kalp));
    }

    [Fact]
    public void CanToplamaYuzdeDururOlmusOyuncuyuIyilestirmez()
    {
        Oyun.Baslat(1);
        Oyun.Gm.CanAzalt(15);
        Oyun.Gm.CanToplama();
        // 85 + 20 would be 105, but health must stop at 100.
        Assert.Equal(100, Oyun.Gm.health);
        Engine.Run(0.6f);
        Oyun.Gm.CanAzalt(100);
        // A pickup at 0 health must heal nothing: health stays 0 and Kalp stays 2.
        Oyun.Gm.CanToplama();
        Assert.Equal((0f, 2), (Oyun.Gm.health, Oyun.Kalp));
    }

    [Fact]
    public void GeriTepki2_3ve7YalnizZemindeIter()
    {
        Oyun.Baslat(1);
        // With the player placed at y 5, kinds 2, 3 and 7 must give no x speed after one frame,
        // while kind 4 must still give −8. After a 2 s run, kind 2 must give −5.
        Oyun.Git(5, 5);
        foreach (int tur in new[] { 2, 3, 7 })
        {
            Oyun.Oyuncu.GeriTepki(tur);
            Engine.Frame(1 / 60f);
            Assert.Equal(0, Oyun.Hiz.x);
        }
        Oyun.Oyuncu.GeriTepki(4);
        Engine.Frame(1 / 60f);
        Assert.Equal(-8, Oyun.Hiz.x);

        Engine.Run(2);
        Oyun.Oyuncu.GeriTepki(2);
        Engine.Frame(1 / 60f);
        Assert.Equal(-5, Oyun.Hiz.x);
    }

    [Fact]
    public void OkHavuzuHerOkUcarkenAtisiDusurur()
    {
        Oyun.Baslat(1);
        var havuz = ArrowPool.arrowPool;
        for (int i = 0; i < 3; i++) havuz.ArrowsPool(Oyun.Oyuncu.arrowOlusmaNoktasi, Oyun.Oyuncu.transform);
        Engine.Frame(1 / 60f);
        var x = havuz.arrows[0].transform.position.x;
        // With three arrows out, a fourth call must launch none: the count stays 3 and arrow 0
        // keeps its x.
        havuz.ArrowsPool(Oyun.Oyuncu.arrowOlusmaNoktasi, Oyun.Oyuncu.transform);
        Assert.Equal(3, Oyun.UcanOk);
        Assert.Equal(x, havuz.arrows[0].transform.position.x);
        Assert.Equal(8.5f, havuz.arrows[2].GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void EfektHavuzuCalanEfektiAtlar()
    {
        Oyun.Baslat(1);
        var havuz = EffectPool.effectPool;
        var (a, b) = (GameObject.Find("zeminKontrolNoktasi").transform, GameObject.Find("arrowOlusmaNoktasi").transform);
        havuz.EffectsPool(a);
        havuz.EffectsPool(b);
        Assert.Equal(b.position.x, havuz.effects[1].transform.position.x);
        // Effects 0 and 1 are both still playing, so this call must pass over them and leave
        // effect 0 at a.
        havuz.EffectsPool(b);
        Assert.Equal(a.position.x, havuz.effects[0].transform.position.x);
        // ParticleSystem.isPlaying stays true for duration seconds after Play, 1 by default. After
        // 1.1 s effect 0 is free again and is the one moved to b.
        Engine.Run(1.1f);
        havuz.EffectsPool(b);
        Assert.Equal(b.position.x, havuz.effects[0].transform.position.x);
    }
}
