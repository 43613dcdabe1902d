/*
 * Shows a floating text tip. It sets the label, sizes up to three background widgets to the label
 * plus padding, and then, after a one-second delay, tweens the tip from a start to an end local
 * position while fading the panel alpha from 1 to 0. Each tween gets a unique name stored in
 * itweenName1 and itweenName2, so a later call can stop the previous move and fade before starting
 * new ones. When the move tween completes, iTween calls closeWindow, which hides mainObj. The fade
 * feeds each value to OnUpdateTween.
 */
using UnityEngine;

public class WYTishiFCService : MonoBehaviour {
	public UILabel contentLaber;
    public UISprite contentBg;
    public UITexture contentBg_texture;
    public UISprite contentBg_sprite;
	public UIPanel uiPanel;
	public GameObject mainObj;

	/// <summary>
	/// Divides the label's integer width and height, so the division is integer division; a value
	/// of 0 would throw on resize.
	/// </summary>
	public int fontScale = 1;
	/// <summary>
	/// Padding in pixels added to the scaled label width; heightChazhi does the same for height.
	/// </summary>
	public int widthChazhi = 30;
	public int heightChazhi = 30;

	public void openTishiWindows(string content , bool isAnimtion = true , float beginPosition = 0 , float endPosition = 100 , float speed = 1.5f){
		mainObj.SetActive (true);
		contentLaber.text = content;
        if (contentBg != null)
        {
            // Example: label width 205, fontScale 2, widthChazhi 30 gives 205 / 2 = 102, plus 30 =
            // 132.
            contentBg.width = (int)(contentLaber.width / fontScale) + widthChazhi;
            contentBg.height = (int)(contentLaber.height / fontScale) + heightChazhi;
        }
        if (contentBg_texture != null)
        {
            contentBg_texture.width = (int)(contentLaber.width / fontScale) + widthChazhi;
            contentBg_texture.height = (int)(contentLaber.height / fontScale) + heightChazhi;
        }
        if (contentBg_sprite != null)
        {
            contentBg_sprite.width = (int)(contentLaber.width / fontScale) + widthChazhi;
            contentBg_sprite.height = (int)(contentLaber.height / fontScale) + heightChazhi;
        }
        // Without animation, the tip stays visible where it is until closeWindow is called.
        if (!isAnimtion) {
			
			return;
		}
		// itweenName1 is null before the first animated call, so Length throws and the empty catch
		// skips the stop.
		try
		{
			if(itweenName1.Length > 0) {
				iTween.StopByName(itweenName1);
			}
		} catch (System.Exception e) {

		}
		try
		{
			if(itweenName2.Length > 0) {
				iTween.StopByName(itweenName2);
			}
		} catch (System.Exception e) {
			
		}
		// Position and alpha are reset so a restarted tip does not keep the previous tween's
		// position or fade.
		mainObj.transform.localPosition = new Vector3 (0 , beginPosition , 0);
		uiPanel.alpha = 1;

		// Name combines object name, instance id and Time.time so StopByName can target this
		// object's current tween.
		itweenName1 = "MoveTo" + gameObject.name + gameObject.GetInstanceID () + Time.time;
		itweenName2 = "ValueTo"+gameObject.name+gameObject.GetInstanceID()+Time.time;
		// Starts after 1 second and runs for speed seconds in local space; on completion iTween
		// sends closeWindow to this gameObject.
		iTween.MoveTo (mainObj , iTween.Hash ("position" , new Vector3 (0 , endPosition , 0) , "name" , itweenName1 , 
			"time" , speed , "delay" , 1f , "islocal" , true , "oncomplete" , "closeWindow" , "oncompletetarget" , gameObject));
		// Fades from 1 to 0 with the same delay and duration as the move, so the tip is
		// transparent when it reaches the end position.
		iTween.ValueTo (gameObject , iTween.Hash("from" , 1 , "to" , 0 , "time" , speed , "name" , itweenName2 , 
			"delay" , 1f , "onupdate" , "OnUpdateTween" , "onupdatetarget" , gameObject));
	}

	/// <summary>
	/// Same flow with explicit start and end vectors and always animated; contentBg_sprite is not
	/// resized here.
	/// </summary>
	public void openWindows(string content , Vector3 beginPosition , Vector3 endPosition, float speed = 1){
		mainObj.SetActive(true);
		contentLaber.text = content;
        if (contentBg != null)
        {
            contentBg.width = (int)(contentLaber.width / fontScale) + widthChazhi;
            contentBg.height = (int)(contentLaber.height / fontScale) + heightChazhi;
        }
        if (contentBg_texture != null)
        {
            contentBg_texture.width = (int)(contentLaber.width / fontScale) + widthChazhi;
            contentBg_texture.height = (int)(contentLaber.height / fontScale) + heightChazhi;
        }
        try
		{
			if(itweenName1.Length > 0) {
				iTween.StopByName(itweenName1);
			}
		} catch (System.Exception e) {
			
		}
		try
		{
			if(itweenName2.Length > 0) {
				iTween.StopByName(itweenName2);
			}
		} catch (System.Exception e) {
			
		}
		mainObj.transform.localPosition = beginPosition;
		uiPanel.alpha = 1;

		itweenName1 = "MoveTo" + gameObject.name + gameObject.GetInstanceID () + Time.time;
		itweenName2 = "ValueTo"+gameObject.name+gameObject.GetInstanceID()+Time.time;
		iTween.MoveTo (mainObj , iTween.Hash ("position" , endPosition, "name" , itweenName1 , 
			"time" , speed , "delay" , 1f , "islocal" , true , "oncomplete" , "closeWindow" , "oncompletetarget" , gameObject));
		iTween.ValueTo (gameObject , iTween.Hash("from" , 1 , "to" , 0 , "time" , speed , "name" , itweenName2 , 
			"delay" , 1f , "onupdate" , "OnUpdateTween" , "onupdatetarget" , gameObject));
	}

    /// <summary>
    /// Same as the vector overload, but the padding comes from widthC and heightC instead of the
    /// fields.
    /// </summary>
    public void openWindows(string content, Vector3 beginPosition, Vector3 endPosition ,int widthC , int heightC, float speed = 1)
    {
        mainObj.SetActive(true);
        contentLaber.text = content;
        if (contentBg != null)
        {
            contentBg.width = (int)(contentLaber.width / fontScale) + widthC;
            contentBg.height = (int)(contentLaber.height / fontScale) + heightC;
        }
        if (contentBg_texture != null)
        {
            contentBg_texture.width = (int)(contentLaber.width / fontScale) + widthC;
            contentBg_texture.height = (int)(contentLaber.height / fontScale) + heightC;
        }
        try
        {
            if (itweenName1.Length > 0)
            {
                iTween.StopByName(itweenName1);
            }
        }
        catch (System.Exception e)
        {

        }
        try
        {
            if (itweenName2.Length > 0)
            {
                iTween.StopByName(itweenName2);
            }
        }
        catch (System.Exception e)
        {

        }
        mainObj.transform.localPosition = beginPosition;
        uiPanel.alpha = 1;

        itweenName1 = "MoveTo" + gameObject.name + gameObject.GetInstanceID() + Time.time;
        itweenName2 = "ValueTo" + gameObject.name + gameObject.GetInstanceID() + Time.time;
        iTween.MoveTo(mainObj, iTween.Hash("position", endPosition, "name", itweenName1,
            "time", speed, "delay", 1f, "islocal", true, "oncomplete", "closeWindow", "oncompletetarget", gameObject));
        iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", speed, "name", itweenName2,
            "delay", 1f, "onupdate", "OnUpdateTween", "onupdatetarget", gameObject));
    }

    /// <summary>
    /// Names of the running move and fade tweens; both are null until the first animated open.
    /// </summary>
    protected string itweenName1 ;
	protected string itweenName2 ;

	/// <summary>
	/// Reached only through the fade tween's onupdate callback, which passes the current alpha.
	/// </summary>
	private void OnUpdateTween(float value){
		uiPanel.alpha = value;
	}

	/// <summary>
	/// Hides the tip but leaves the panel alpha at whatever the fade reached.
	/// </summary>
	public void closeWindow(){
		mainObj.SetActive (false);
	}
}
