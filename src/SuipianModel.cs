/*
 * Represents one puzzle piece. index stays fixed, while init sets posId and enables the button
 * unless the game is over; a click passes index to the puzzle service's changeValue.
 */
using UnityEngine;
 
public class SuipianModel : MonoBehaviour {
    //在推模式的数据
    private SuipianPuzzleServie suipianPuzzleService;
    //物体id
    public int index;

    //所在位置
    public int posId;

    public UIButton button;
  
  
    public void init(int _posId,bool _isGameOver, SuipianPuzzleServie _suipianPuzzleService) {
        posId = _posId;
        suipianPuzzleService = _suipianPuzzleService;
        if (_isGameOver) {
            closeButton();
            return;
        }
        openButton();
    }


    public void buttonCLick_suipian() {
        suipianPuzzleService.changeValue(index);
    }

    /// <summary>
    /// closeButton and openButton only turn clicks off and on, while closeShow and openShow hide or
    /// show the whole button object. All four do nothing when button is unassigned.
    /// </summary>
    public void closeButton() {
        if (button != null) {
            button.enabled = false;
        }

    }
    public void openButton() {
        if (button != null) {
            button.enabled = true;
        }
    }

    public void closeShow() {
        if (button != null) {
            button.gameObject.SetActive(false);
        }
    }

    public void openShow() {
        if (button != null) {
            button.gameObject.SetActive(true);
        }
    }
}
