using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The tests' host: the example's scene builders, frames of 1/60 s and pressed keys.</summary>
static class Oyun
{
    /// <summary>Starts at the title and loads each scene up to the given one, as play would.</summary>
    public static void Baslat(int sahne)
    {
        Sahneler.Kaydet();
        Engine.Start(0);
        for (int i = 1; i <= sahne; i++)
        {
            SceneManager.LoadScene(i);
            Engine.Frame(1 / 60f);
        }
        Engine.Frame(1 / 60f);
    }

    public static void Bas(KeyCode tus)
    {
        Input.Press(tus);
        Engine.Frame(1 / 60f);
    }

    public static GameManager Gm => GameManager.gameManager;
    public static PlayerControl Oyuncu => PlayerControl.playerControl;
    public static int Sahne => SceneManager.GetActiveScene().buildIndex;
    public static float Karartma => FadeControl.fadeControl.fadeImage.color.a;

    public static void Tut(KeyCode tus, float saniye)
    {
        Input.Hold(tus);
        Engine.Run(saniye);
        Input.Release();
    }

    /// <summary>Puts the player on the ground at x, as the host's part places objects.</summary>
    public static void Git(float x, float y)
    {
        Oyuncu.transform.position = new Vector3(x, y, 0);
        Engine.Run(0.1f);
    }

    public static Vector2 Hiz => Oyuncu.rb.velocity;
    public static int Kalp => System.Array.FindIndex(Gm.hearts, h => h.activeSelf);
    public static int UcanOk => ArrowPool.arrowPool.arrows.Count(o => o.activeSelf);
}
