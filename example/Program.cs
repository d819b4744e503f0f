/*
 * Runs the game as a text session. Main registers the four scene builders, loads scene 0 and
 * prints one status line. After that it prints a status line for each command it reads, until
 * input ends or the game quits. Komut turns a command into a key press, a held key, a menu button
 * or a number of frames, then advances time. Ekran reads the shared singletons and the scene
 * objects to describe the screen.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: reads one command a line, runs frames of 1/60 s and prints one line of what the screen
/// shows. Commands: Return, Escape, F, Space (pressed for one frame), hold Right, hold Left,
/// release, wait N (seconds), click N (the pause menu's button N).
/// </summary>
public static class Program
{
    public static void Main()
    {
        // With the invariant culture, "wait 1.5" parses and every number prints with a dot,
        // whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // The builders must be registered before Start, because loading a scene calls the builder
        // stored for its index.
        Sahneler.Kaydet();
        Engine.Start(0);
        Console.WriteLine(Ekran());
        string satir;
        // Engine.quit is set by Application.Quit, so the session ends either when the game quits
        // or when input runs out.
        while (!Engine.quit && (satir = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps doubled spaces from making empty words. A command that does
            // not match gives "? " and the line, and time does not advance.
            if (Komut(satir.Split(' ', StringSplitOptions.RemoveEmptyEntries)))
                Console.WriteLine(Ekran());
            else
                Console.WriteLine("? " + satir);
        }
    }

    static bool Komut(string[] k)
    {
        // "wait 0.5" runs Math.Round(0.5 * 60) = 30 frames. It returns here and skips the single
        // frame that the other commands run.
        if (k.Length == 2 && k[0] == "wait" && float.TryParse(k[1], out float saniye))
        {
            Engine.Run(saniye);
            return true;
        }
        // "hold Right" parses as RightArrow. A direction with no matching key fails every branch
        // and returns false.
        if (k.Length == 2 && k[0] == "hold" && Enum.TryParse(k[1] + "Arrow", out KeyCode yon))
            Input.Hold(yon);
        else if (k.Length == 1 && k[0] == "release")
            Input.Release();
        else if (k.Length == 2 && k[0] == "click" && int.TryParse(k[1], out int dugme))
            GameManager.gameManager.MenuButonKontrol(dugme);
        else if (k.Length == 1 && Enum.TryParse(k[0], out KeyCode tus))
            Input.Press(tus);
        else
            return false;
        // Each accepted command except wait runs exactly one frame. A pressed key is cleared at
        // the end of that frame, so the game sees it once. A held key stays down until "release".
        Engine.Frame(1 / 60f);
        return true;
    }

    public static string Ekran()
    {
        var gm = GameManager.gameManager;
        int sahne = SceneManager.GetActiveScene().buildIndex;
        // Time.time is scaled time, so it stops while paused, that is while timeScale is 0. The
        // fade is the alpha of the black image.
        string ekran = $"scene {sahne} t {Time.time:0.00}{(Time.timeScale == 0 ? " paused" : "")} fade {FadeControl.fadeControl.fadeImage.color.a:0.00}";
        // GameObject.Find returns only active objects, so a hidden enterText prints "off".
        if (sahne == 0)
            ekran += " prompt " + (GameObject.Find("enterText") ? "on" : "off");
        var oyuncu = GameObject.FindWithTag("Player");
        if (oyuncu)
        {
            var p = oyuncu.transform.position;
            // The player faces right when its x scale is positive.
            ekran += $" | player {p.x:0.0},{p.y:0.0} {(oyuncu.transform.localScale.x > 0 ? "right" : "left")} {(oyuncu.GetComponent<PlayerControl>().zemindeMi ? "ground" : "air")}";
            // Only the active arrows are counted. An inactive arrow is one still waiting in the
            // pool.
            ekran += $" arrows {GameObject.Find("ArrowPool").GetComponent<ArrowPool>().arrows.Count(a => a.activeSelf)}";
        }
        if (sahne != 0)
        {
            // This is the index of the first active heart. If no heart is active, FindIndex gives
            // -1 and "-" is printed.
            int kalp = Array.FindIndex(gm.hearts, h => h.activeSelf);
            ekran += $" | health {gm.health:0} bar {(gm.healthSlider.IsActive() ? gm.healthSlider.value.ToString("0") : "hidden")} heart {(kalp < 0 ? "-" : kalp.ToString())}";
        }
        // Each enemy is read through its static instance. Dusman prints nothing when that instance
        // is null or destroyed. The bear and the knight report their health field, because their
        // bars live on GameManager.
        ekran += Dusman("deer", EnemyDeer.enemyDeer, () => EnemyDeer.enemyDeer.healthSlider.value)
            + Dusman("boar", EnemyBoar.enemyBoar, () => EnemyBoar.enemyBoar.healthSlider.value)
            + Dusman("wolf", EnemyWolf.enemyWolf, () => EnemyWolf.enemyWolf.healthSlider.value)
            + Dusman("bear", EnemyBear.enemyBear, () => EnemyBear.enemyBear.health)
            + Dusman("ghost", EnemyGhost.enemyGhost, () => EnemyGhost.enemyGhost.healthSlider.value)
            + Dusman("skeleton", EnemySkeleton.enemySkeleton, () => EnemySkeleton.enemySkeleton.healthSlider.value)
            + Dusman("troll", EnemyTroll.enemyTroll, () => EnemyTroll.enemyTroll.healthSlider.value)
            + Dusman("knight", EnemyDarkKnight.enemyDarkKnight, () => EnemyDarkKnight.enemyDarkKnight.health);
        if (gm.bearHealthSlider.IsActive()) ekran += $" | bear bar {gm.bearHealthSlider.value:0}";
        if (gm.darkKnightHealthSlider.IsActive()) ekran += $" | knight bar {gm.darkKnightHealthSlider.value:0}";
        // Scene 1 looks for "portal" and every other scene for "portal2". Scenes without that
        // object append nothing.
        var portal = GameObject.Find(sahne == 1 ? "portal" : "portal2");
        if (portal) ekran += " | portal " + (portal.GetComponent<Renderer>().enabled ? "open" : "closed");
        // Only the tracks that are playing are listed, each with its playback position in seconds.
        var muzik = new[] { ("level1", gm.level1Muzik), ("level1boss", gm.level1bossMuzik), ("level2", gm.level2Muzik), ("level2boss", gm.level2bossMuzik) }
            .Where(m => m.Item2.isPlaying).Select(m => $"{m.Item1} {m.Item2.time:0.0}s");
        ekran += " | music " + (muzik.Any() ? string.Join(", ", muzik) : "none");
        if (gm.menuPanel.activeSelf) ekran += " | menu";
        var final = GameObject.Find("Final");
        // These are the alphas of the two end-screen texts, which start at 0.
        if (final) ekran += $" | texts {final.GetComponent<Final>().tebriklerYazi.color.a:0.00} {final.GetComponent<Final>().cenneteYazi.color.a:0.00}";
        return ekran;
    }

    // An enemy of this scene with its health (its bar where the health is private) and x, or gone.
    static string Dusman(string ad, MonoBehaviour dusman, Func<float> can) =>
        !dusman ? "" : $" {ad} " + (dusman.gameObject.activeSelf ? $"{can():0} at {dusman.transform.position.x:0.0}" : "gone");
}
