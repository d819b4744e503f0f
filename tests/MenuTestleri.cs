/*
 * Covers the title, pause and final scenes. It checks that enterText blinks on a 0.5 s beat and
 * that Return fades into level 1 once. It checks that Escape freezes play and the three
 * MenuButonKontrol choices resume, restart or quit. It checks that the final texts fade in one
 * after the other.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 1, 11 and 12: the title, the pause menu and the final scene.</summary>
public class MenuTestleri
{
    [Fact]
    public void BaslikYanipSonerEnterKarartipLevel1Acar()
    {
        Oyun.Baslat(0);
        Engine.Run(0.5f);
        Assert.Null(GameObject.Find("enterText"));
        Engine.Run(0.5f);
        Assert.NotNull(GameObject.Find("enterText"));

        // The second Return, 0.2 s after the first, must not restart the fade. At 0.5 s the fade
        // is between 0.5 and 0.6, at 1.5 s it is full, scene 1 comes at 3 s, and the fade is clear
        // by 4.1 s.
        Oyun.Bas(KeyCode.Return);
        Engine.Run(0.2f);
        Oyun.Bas(KeyCode.Return);
        Engine.Run(0.3f);
        Assert.InRange(Oyun.Karartma, 0.5f, 0.6f);
        Engine.Run(1);
        Assert.Equal(1, Oyun.Karartma);
        Assert.Equal(0, Oyun.Sahne);
        Engine.Run(1.5f);
        Assert.Equal(1, Oyun.Sahne);
        Engine.Run(1.1f);
        Assert.Equal(0, Oyun.Karartma);
    }

    [Fact]
    public void EscapeDondururVeDugmelerCalisir()
    {
        Oyun.Baslat(1);
        Oyun.Bas(KeyCode.Escape);
        Assert.True(Oyun.Gm.menuPanel.activeSelf);
        // While paused, the held right arrow must not move the player. After the second Escape it
        // must carry the player past x 5 in 1 s.
        Input.Hold(KeyCode.RightArrow);
        Engine.Run(1);
        Assert.Equal(0, Oyun.Oyuncu.transform.position.x);
        Oyun.Bas(KeyCode.Escape);
        Engine.Run(1);
        Assert.False(Oyun.Gm.menuPanel.activeSelf);
        Assert.True(Oyun.Oyuncu.transform.position.x > 5);

        Oyun.Bas(KeyCode.Escape);
        Oyun.Gm.MenuButonKontrol(0);
        Engine.Run(1);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Oyun.Oyuncu.transform.position.x > 10);
        Assert.Equal(80, Oyun.Gm.health);

        Input.Release();
        Oyun.Bas(KeyCode.Escape);
        Oyun.Gm.MenuButonKontrol(1);
        Engine.Run(0.1f);
        Assert.Equal((1, 100f, 1f), (Oyun.Sahne, Oyun.Gm.health, Time.timeScale));
        Assert.Equal(0, Oyun.Oyuncu.transform.position.x);
        Assert.True(Oyun.Gm.level1Muzik.isPlaying && Oyun.Gm.level1Muzik.time < 0.2f);

        Oyun.Gm.MenuButonKontrol(2);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void FinalYazilariSirayslaBelirir()
    {
        Oyun.Baslat(3);
        var final = GameObject.Find("Final").GetComponent<Final>();
        // The first text must be about half visible at 1 s and full by 3 s, with the second still
        // at 0. The second must reach about half 2 s later and full 1.2 s after that.
        Engine.Run(1);
        Assert.InRange(final.tebriklerYazi.color.a, 0.45f, 0.55f);
        Engine.Run(2);
        Assert.True(final.tebriklerYazi.color.a >= 1);
        Assert.Equal(0, final.cenneteYazi.color.a);
        Engine.Run(2);
        Assert.InRange(final.cenneteYazi.color.a, 0.4f, 0.6f);
        Engine.Run(1.2f);
        Assert.True(final.cenneteYazi.color.a >= 1);
    }
}
