/*
 * Shows either the login or the logout button from the Facebook session state and repeats this
 * check every half second while enabled. Clicking login hides both buttons until the next check;
 * clicking logout shows login at once, then deactivates Facebook and logs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

namespace pririTo
{

/// <summary>
/// Fb UI Script
/// if toggle the FB Button
/// </summary>
public class FbButton : MonoBehaviour {

	public GameObject logintButton;
	public GameObject logoutButton;

	// Use this for initialization
	void OnEnable () {
		// Stops any earlier check loop, so enabling the button again does not run two loops at
		// once.
		StopAllCoroutines();
		CheckLoginStatus();
	}
	
	private void CheckLoginStatus(){
		if(SocialNetworkingInterface.instance.isSessionValid()){
			ShowLogoutButton();
		}else{
			ShowLoginButton();
		}
		
		StartCoroutine(CheckRoutine());
	}

	private IEnumerator CheckRoutine(){
		yield return new WaitForSeconds(0.5f);
		CheckLoginStatus();
	}

	private void ShowLogoutButton(){
		logintButton.SetActive(false);
		logoutButton.SetActive(true);
	}

	private void ShowLoginButton(){
		logintButton.SetActive(true);
		logoutButton.SetActive(false);
	}

	private void HideButtons(){
		logintButton.SetActive(false);
		logoutButton.SetActive(false);
	}

	public void clickLogin(){
		HideButtons();
		SocialNetworkingInterface.instance.LoginAndActivate();
	}
	
	public void clickLogout(){
		ShowLoginButton();
		SocialNetworkingInterface.instance.DeactivateFacebook("fbButton");
		SocialNetworkingInterface.instance.Logout();
	}
	
}
}
