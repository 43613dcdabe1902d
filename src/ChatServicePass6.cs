/*
 * Component holding a _DSS reference and a list of chat strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChatServicePass6 : MonoBehaviour
{
    public TishiAnimation_Think _DSS;
    public List<string> _chatcontens;   
    public void Playchat(int i)
    {
    }
}
