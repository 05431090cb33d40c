/*
 * Connects this component to the OUYA SDK's menu, pause, resume, gamer-info, product, purchase and
 * receipt callbacks and turns purchase and receipt results into MenuScript.purchased plus a string
 * saved under the "BBGamePurchase2" PlayerPrefs key. Awake registers the listeners and OnDestroy
 * removes them. Update polls controller buttons to quit or to request receipts, and Buy starts a
 * purchase whose result returns through the RequestPurchase callbacks.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class IAPScript : MonoBehaviour,
     OuyaSDK.IMenuAppearingListener,
	OuyaSDK.IPauseListener,
	OuyaSDK.IResumeListener,
	OuyaSDK.IRequestGamerInfoListener,
	OuyaSDK.IRequestProductsListener,
	OuyaSDK.IRequestPurchaseListener,
	OuyaSDK.IRequestReceiptsListener

{
	/// <summary>
	/// Player indices 0 to 3 for OuyaInput.GetButtonUp; Update checks each button on all four
	/// players.
	/// </summary>
	private const int PLAYER_ONE = 0;
	private const int PLAYER_TWO = 1;
	private const int PLAYER_THREE = 2;
	private const int PLAYER_FOUR = 3;

	private const int BUTTON_O = 96;
	private const int BUTTON_U = 99;
	private const int BUTTON_L1 = 102;
	private const int BUTTON_R1 = 103;

	/// <summary>
	/// Registration makes the SDK call the interface methods below on this instance; each has a
	/// matching unregister in OnDestroy.
	/// </summary>
	public virtual void Awake(){
		//Menu
		OuyaSDK.registerMenuAppearingListener(this);
		OuyaSDK.registerPauseListener(this);
		OuyaSDK.registerResumeListener(this);
		OuyaSDK.registerRequestGamerInfoListener(this);
		OuyaSDK.registerRequestProductsListener(this);
		OuyaSDK.registerRequestPurchaseListener(this);
		OuyaSDK.registerRequestReceiptsListener(this);
	}

	/// <summary>
	/// Removes every listener added in Awake so a destroyed component is off the SDK's listener
	/// lists.
	/// </summary>
	public virtual void OnDestroy(){
		OuyaSDK.unregisterMenuAppearingListener(this);
		OuyaSDK.unregisterPauseListener(this);
		OuyaSDK.unregisterResumeListener(this);
		OuyaSDK.unregisterRequestGamerInfoListener(this);
		OuyaSDK.unregisterRequestProductsListener(this);
		OuyaSDK.unregisterRequestPurchaseListener(this);
		OuyaSDK.unregisterRequestReceiptsListener(this);
	}

	//Menu
	public virtual void OuyaMenuAppearing(){
		// Logs the running method's name, found by reflection; the other logging callbacks do the
		// same.
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}

	// Pause
	public virtual void OuyaOnPause()
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}

	// Resume
	public virtual void OuyaOnResume()
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}

	// Request GamerInfo
	public virtual void RequestGamerInfoOnSuccess(String uuid, String username)
	{	
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}

	public virtual void RequestGamerInfoOnFailure(int errorCode, String errorMessage)
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}

	public virtual void RequestGamerInfoOnCancel()
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}

	// Product
	public virtual void RequestProductsOnSuccess(List<OuyaSDK.Product> products)
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
		for (int i = 0; i < products.Count; ++i)
		{
		}
	}

	public virtual void RequestProductsOnFailure(int errorCode, String errorMessage)
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}

	public virtual void RequestProductsOnCancel()
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}

	// Product Purchase		
	public virtual void Buy()
	{			
		// The result is not returned here; it arrives later through RequestPurchaseOnSuccess,
		// OnFailure or OnCancel.
		OuyaSDK.Purchasable purchasable = new OuyaSDK.Purchasable();
		
		purchasable.productId = "banana_brothers_full_game";
		OuyaSDK.requestPurchase(purchasable);
	}

	public virtual void RequestPurchaseOnSuccess(OuyaSDK.Product product)
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());	
		// Update reads this shared flag before letting the O button quit; the string keeps the
		// state in PlayerPrefs.
		MenuScript.purchased = true;
		PlayerPrefs.SetString("BBGamePurchase2","BlaineBananaTreeANDAlbertLoveBananasAndMakeSureYouHonestlyBoughtThis");
	}

	public virtual void RequestPurchaseOnFailure(int errorCode, String errorMessage)
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
		// Failure and cancel both clear the flag and write the same unpurchased string, so they
		// are handled alike.
		MenuScript.purchased = false;
		PlayerPrefs.SetString("BBGamePurchase2","Please Buy this Game");
	}

	public virtual void RequestPurchaseOnCancel()
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
		MenuScript.purchased = false;
		PlayerPrefs.SetString("BBGamePurchase2","Please Buy this Game");
	}

	//receipt
	public virtual void RequestReceiptsOnSuccess(List<OuyaSDK.Receipt> receipts)
	{
		// bool2 is always true, so the test below only asks whether Checked01 is true.
		bool bool2 = true;
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
		// Checked01 is only set to true here, never cleared, so a true value from an earlier call
		// stays; an empty list leaves it unchanged.
		foreach(OuyaSDK.Receipt receipt in receipts){
			if(receipt.identifier =="banana_brothers_full_game")
				MenuScript.Checked01 = true;
		}
		if(MenuScript.Checked01 == bool2){
			MenuScript.purchased = true;
			PlayerPrefs.SetString("BBGamePurchase2","BlaineBananaTreeANDAlbertLoveBananasAndMakeSureYouHonestlyBoughtThis");
		}
		else{
			MenuScript.purchased = false;
			PlayerPrefs.SetString("BBGamePurchase2","Please Buy this Game");
		}
	}
	
	public virtual void RequestReceiptsOnFailure(int errorCode, String errorMessage)
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());	
	}

	public virtual void RequestReceiptsOnCancel()
	{
		Debug.Log(MethodInfo.GetCurrentMethod().ToString());
	}


	public virtual void OnGUI()
	{	
		// Full-screen groups with flexible space on each side centre a label holding a single
		// space.
		GUILayout.BeginVertical(GUILayout.Height(Screen.height));
		GUILayout.FlexibleSpace();
		GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
		GUILayout.FlexibleSpace();
		GUILayout.Label(" ");
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.EndVertical();
	}

	public virtual void Update()
	{

		// O quits only while unpurchased, with MenuScript.selected equal to 1 and neither
		// MenuScript controller field equal to 5; a release by any of the four players counts.
		if (MenuScript.purchased == false)
		{
			if (MenuScript.selected == 1 && MenuScript.BLAINEcontroller !=5 && MenuScript.ALBERTcontroller !=5)
			{
				if(OuyaSDK.OuyaInput.GetButtonUp (PLAYER_ONE, BUTTON_O) || OuyaSDK.OuyaInput.GetButtonUp (PLAYER_TWO, BUTTON_O) ||
				   OuyaSDK.OuyaInput.GetButtonUp (PLAYER_THREE, BUTTON_O) ||OuyaSDK.OuyaInput.GetButtonUp (PLAYER_FOUR, BUTTON_O)){
					Application.Quit();}
			}
		}
		
		if ((OuyaSDK.OuyaInput.GetButtonUp (PLAYER_ONE, BUTTON_R1) || OuyaSDK.OuyaInput.GetButtonUp (PLAYER_ONE, BUTTON_L1)
		     || OuyaSDK.OuyaInput.GetButtonUp (PLAYER_TWO, BUTTON_R1) || OuyaSDK.OuyaInput.GetButtonUp (PLAYER_TWO, BUTTON_L1)
		     || OuyaSDK.OuyaInput.GetButtonUp (PLAYER_THREE, BUTTON_R1) || OuyaSDK.OuyaInput.GetButtonUp (PLAYER_THREE, BUTTON_L1)
		     || OuyaSDK.OuyaInput.GetButtonUp (PLAYER_FOUR, BUTTON_R1) || OuyaSDK.OuyaInput.GetButtonUp (PLAYER_FOUR, BUTTON_L1))
		    && MenuScript.reqRec == false)
		{
			// Setting reqRec stops the shoulder buttons from sending another request on later
			// frames until MenuScript.reqRec is cleared.
			OuyaSDK.requestReceipts();
			MenuScript.reqRec = true;
		}
		else if (OuyaSDK.OuyaInput.GetButtonUp (PLAYER_ONE, BUTTON_U)
		    && MenuScript.purchased ==false)
		{
			// This branch ignores reqRec, so each release of player one's U while unpurchased
			// sends a new request, but only on frames where the shoulder-button branch did not
			// run.
			OuyaSDK.requestReceipts();
			MenuScript.reqRec = true;
		}
	}
}
