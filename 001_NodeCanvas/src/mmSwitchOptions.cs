/*
 * Runs the options menu: shows one tab's widget group at a time, mirrors the jump and punch labels
 * for swapped controls, and sets the control label and help target. Start stores each tab's on
 * flag under its button and opens tab 0, and show opens tab 0 again.
 */
using UnityEngine;
using System.Collections.Generic;

public class mmSwitchOptions : MonoBehaviour {

	
	public GameObject root;
	public btnOptions[] optionMenues;
	public UIWidget bgImg;
	
	public Texture2D[] bgTex;
	public Texture2D[] bgTex_Alpha;
	
	public bool[] graphicOpts;
	public Texture2D[] graphicImgTexs;
	public UIWidget graphicImg;
	
	public GameObject jumpLabel;
	public GameObject punchLabel;
	
	
	public UILabel ctrlLabel;
	public cButton helpButton;

	
	private int graphicImgIndex;
	private GameObject target;
	private GameObject targetBtn;
	private bool menuState;
	private bool graphicOptions;
	
	public Dictionary<GameObject, bool> options = new Dictionary<GameObject, bool>();
	
	void Start () {
		graphicOptions = false;
		
		foreach ( btnOptions menu in optionMenues ){
			// Tabs that share a button object overwrite each other's entry, so the last one wins.
			options[menu.optWidgetsBtn] = menu.on;
		}
		
		setOptionsState(0);
	}
	
	private void initState(){
	}
	
	public void hide(){
		root.SetActive(false);
	}
	
	public void show(){
		root.SetActive(true);
		setOptionsState(0);
	}
	
	/// <summary>
	/// optIndex must be a valid index whose widgets are assigned, or this throws; unassigned groups
	/// are only skipped while hiding.
	/// </summary>
	public void setOptionsState(int optIndex){

		foreach ( btnOptions bo in optionMenues ){
			if ( bo.optWidgets ){
				bo.optWidgets.SetActive(false);
			}
		}
		
		optionMenues[optIndex].optWidgets.SetActive(true);

		langManager.instance.setLabelText();
	}
	
	void changeBtns(forwardFuncDef param){
		// Negating x mirrors each label across its parent's origin, so calling this twice restores
		// the layout.
		jumpLabel.transform.localPosition = new Vector3(jumpLabel.transform.localPosition.x * -1f, jumpLabel.transform.localPosition.y,jumpLabel.transform.localPosition.z );
		punchLabel.transform.localPosition = new Vector3(punchLabel.transform.localPosition.x * -1f, punchLabel.transform.localPosition.y,punchLabel.transform.localPosition.z );
	}
	
	void changeBtnOpt(){
		jumpLabel.transform.localPosition = new Vector3(jumpLabel.transform.localPosition.x * -1f, jumpLabel.transform.localPosition.y,jumpLabel.transform.localPosition.z );
		punchLabel.transform.localPosition = new Vector3(punchLabel.transform.localPosition.x * -1f, punchLabel.transform.localPosition.y,punchLabel.transform.localPosition.z );
	}
	
	private void changeCtrl(int index)
	{
		if ( null == helpButton|| null == ctrlLabel ) return;
		
		// Index 1 selects the tilt text and help; any other index selects the stick ones.
		if ( index == 1 ){
			
			ctrlLabel.text = langManager.instance.getText("button","label_ctrlTilt");
			helpButton.showGUI = "HelpTilt";
		
		} else {
			
			ctrlLabel.text = langManager.instance.getText("button","label_ctrlStick");
			helpButton.showGUI = "HelpStick";
		}
	}
	
	public void changeGraphicsOptImg(){

	}
	
}
