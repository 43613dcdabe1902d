/*
 * Lets an animation event end the loading screen by calling the service's skip handler, which also
 * sends its event.
 */
using UnityEngine;

public class LoadAnimation : MonoBehaviour
{
    public GameLoadingService loadingService;
    public void OnAnimationFinish(){
        loadingService.buttonClick_skip();
    }
}
