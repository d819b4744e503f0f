/*
 * Fires the first inactive arrow in a fixed set. The arrow is placed at the spawn point and pushed
 * right or left by the sign of the shooter's x scale. If every arrow is active, nothing is fired.
 */
using UnityEngine;

public class ArrowPool : MonoBehaviour
{
    public GameObject[] arrows;
    /// <summary>
    /// Set in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static ArrowPool arrowPool;
    private void Start()
    {
        arrowPool = this;
    }

    public void ArrowsPool(Transform olusmaNoktasi, Transform parent)
    {
        for (int i = 0; i < arrows.Length; i++)
        {
            if (!arrows[i].activeInHierarchy)
            {
                arrows[i].SetActive(true);
                arrows[i].transform.position = olusmaNoktasi.transform.position;
                // A reused arrow keeps no speed from its last shot.
                arrows[i].GetComponent<Rigidbody2D>().velocity = Vector2.zero;

                if (parent.localScale.x > 0)
                {
                    arrows[i].GetComponent<Rigidbody2D>().AddForce(Vector2.right * 425f); break;
                }

                else
                {
                    arrows[i].GetComponent<Rigidbody2D>().AddForce(Vector2.left * 425f);
                    break;
                }

            }
        }

    }
}
