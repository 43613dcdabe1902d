/*
 * Calls Sucesee_Game whenever any 2D collider enters this object's trigger.
 */
using UnityEngine;

public class MiGongSucSer : MonoBehaviour
{
    public MiGongGameTCService miGongGame;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        
        miGongGame.Sucesee_Game();
    }
}
