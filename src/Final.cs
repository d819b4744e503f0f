/*
 * Fades in tebriklerYazi and then, after a 2 s pause, cenneteYazi, raising each alpha by
 * opaklikHiz per second every frame. At the default 0.5 each fade takes about 2 s. Both fades use
 * scaled time, so they halt while timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Final : MonoBehaviour
{
    public TextMeshProUGUI tebriklerYazi;
    public TextMeshProUGUI cenneteYazi;
    float tmevcutOpaklik;
    float cmevcutOpaklik;
    public float opaklikHiz = .5f;

    void Start()
    {

        StartCoroutine(Opaklik());

    }
    IEnumerator Opaklik()
    {
        while (tmevcutOpaklik < 1)
        {
            tmevcutOpaklik += opaklikHiz * Time.deltaTime;
            tebriklerYazi.color = new Color(tebriklerYazi.color.r, tebriklerYazi.color.g, tebriklerYazi.color.b, tmevcutOpaklik);
            yield return null;
        }

        yield return new WaitForSeconds(2);

        while (cmevcutOpaklik < 1)
        {
            cmevcutOpaklik += opaklikHiz * Time.deltaTime;
            cenneteYazi.color = new Color(cenneteYazi.color.r, cenneteYazi.color.g, cenneteYazi.color.b, cmevcutOpaklik);
            yield return null;
        }
    }


}
