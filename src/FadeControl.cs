using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a full-screen black image in and out between scenes. It sits on GameManager's object, so it
/// outlives scene loads.
/// </summary>
public class FadeControl : MonoBehaviour
{
    public static FadeControl fadeControl;
    public Image fadeImage; //EKRANI KAPLAYAN SİYAH RESİM
    float mevcutOpaklik;
    public float opaklikHiz = 1f;

    private void Awake()
    {
        fadeControl = this;
    }

    public void Matlastir() //EKRANI KARART
    {
        StartCoroutine(Opaklik(1));
    }

    public void Seffaflastir() //EKRANI AÇ
    {
        StartCoroutine(Opaklik(0));
    }

    /// <summary>
    /// After a death no Matlastir came first, so the fade starts from black.
    /// </summary>
    public void SiyahtanSeffaflastir()
    {
        mevcutOpaklik = 1;
        Seffaflastir();
    }

    IEnumerator Opaklik(float hedef)
    {
        // Alpha moves by opaklikHiz per second, so at 1 a fade takes 1 second, within the 3 seconds
        // its callers wait before the next one.
        while (mevcutOpaklik != hedef)
        {
            mevcutOpaklik = Mathf.MoveTowards(mevcutOpaklik, hedef, opaklikHiz * Time.deltaTime);
            fadeImage.color = new Color(0, 0, 0, mevcutOpaklik);
            yield return null;
        }
    }
}
