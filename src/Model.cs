/*
 * Shows the cell's two indices as "h-l" after the base update.
 */
using UnityEngine;
using UnityEngine.UI;

	public class Model:WYModel{
		public Text text;
		public override void changeContent(int h,int l,WYDataModel d, WYItem item){
		base.changeContent(h,l,d,item);
		text.text=h+"-"+l;
	}
}
