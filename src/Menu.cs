/*
 * On the title scene (build index 0), a prompt text blinks until Return is pressed. The key press
 * starts a fade through FadeControl, waits 3 seconds, then loads scene 1 and starts the fade back.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    public TextMeshProUGUI enterText;
    void Start()
    {
        StartCoroutine(EnterText());
    }

    void Update()
    {
        if(SceneManager.GetActiveScene().buildIndex==0 && Input.GetKeyDown(KeyCode.Return))
        {
            FadeControl.fadeControl.Matlastir();
            StartCoroutine(SahneGecMenu());
            // Later presses are ignored; the coroutines go on while the script is disabled.
            enabled = false;
        }    
    }
    IEnumerator SahneGecMenu() //SAHNE GEÇİŞİ İÇİN
    {
        yield return new WaitForSeconds(3f);
        // LoadSceneAsync returns at once, so the fade back begins in the same frame the load
        // starts, not after it finishes.
        SceneManager.LoadSceneAsync(1);
        FadeControl.fadeControl.Seffaflastir();
        yield return null;
    }
    IEnumerator EnterText()
    {
        // Nothing sets durum to false, so the 1.6 s off/on cycle runs until the coroutine stops
        // along with its object.
        bool durum = true;
        while (durum)
        {
            enterText.gameObject.SetActive(false); 
            yield return new WaitForSeconds(0.8f);
            enterText.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.8f);
        }
    }
}
