/*
 * Plays one of four chat modules chosen by Pass6_NewData._chatstate, which PlayChat never lowers.
 * Each call moves the camera, shows the chat for the resulting state and clears _isFirstInPass.
 */
using System.Collections.Generic;
using UnityEngine;
public class Pass6_ChatService : MonoBehaviour
{
    public List<ChatModule_pass11_1> _chat1;
    public Pass6_NewData data;
    private int _count;


    public void PlayChat(int _index)
    {
       // Keeps the larger of the request and the saved state; for example, saved 2 with request 1
       // still plays chat 2.
       data._chatstate=_index> data._chatstate ? _index : data._chatstate;
        Pass6_NewService.instance.MoveCamrea(450, 0.6f, true);
        switch (data._chatstate)
        {
            case 0:
                _chat1[0].ShowString_dubai();
                data._isFirstInPass = false;
                break;
            case 1:
                _chat1[1].ShowString_dubai();
                data._isFirstInPass = false;
                break;
            case 2:
                _chat1[2].ShowString_dubai();
                data._isFirstInPass = false;
                break;
            case 3:
                _chat1[3].ShowString_dubai();
                data._isFirstInPass = false;
                break;
            // States above 3 show no chat, although the camera has already been moved.
            default:
                return;
        }
    }

    public void Play()
    {
        PlayChat(data._chatstate);
    }

    public void CloseAllChates()
    {
        for(int i = 0; i < _chat1.Count; i++)
        {
            _chat1[i].CloseChat();
        }
    }
}
