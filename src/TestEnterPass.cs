using UnityEngine;

/// <summary>
/// Local-test level picker on the main menu: chooses mainData.beginPass, where "continue" goes in
/// test mode, and can enter it at once.
/// </summary>
public class TestEnterPass : MonoBehaviour
{
    public static TestEnterPass instance;

    public GameObject mainObj;
    public UILabel passLabel;

    private void Awake()
    {
        instance = this;
    }

    public void OpenShow()
    {
        mainObj.SetActive(true);
        setPass(DeskService.instance.mainData.beginPass);
    }

    public void CloseShow()
    {
        mainObj.SetActive(false);
    }

    public void buttonClick_last()
    {
        setPass(DeskService.instance.mainData.beginPass - 1);
    }

    public void buttonClick_next()
    {
        setPass(DeskService.instance.mainData.beginPass + 1);
    }

    public void buttonClick_enter()
    {
        DeskService.instance.setGoonGame();
    }

    private void setPass(int _pass)
    {
        DeskService.instance.mainData.beginPass = Mathf.Clamp(_pass, 1, DataService.instance.passCount);
        passLabel.text = DeskService.instance.mainData.beginPass.ToString();
    }
}
