/*
 * Hides one randomly chosen bird and shows another. The two picks are independent, so the same
 * bird can be chosen for both and end up shown.
 */
using UnityEngine;

public class BirdShow : MonoBehaviour
{
    public GameObject[] birdObjs;

    public void ShowBird(){
        birdObjs[Random.Range(0,birdObjs.Length)].SetActive(false);
        birdObjs[Random.Range(0,birdObjs.Length)].SetActive(true);
    }
}
