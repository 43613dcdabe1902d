/*
 * Opening this view starts the suipian mini-game through _gamecontrol.StartGame.
 */
using UnityEngine;

public class SuipianService : ViewWindowService {
    public GameControl_Pass6suipian _gamecontrol;
    protected override void OpenInit(){
        _gamecontrol.StartGame();
    }
}
