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

    public static void Git(float x, float y) => Oyuncu.transform.position = new Vector3(x, y, 0);
}
