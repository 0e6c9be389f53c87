/// <summary>
/// Screen, which bringing overlay functionality.
/// 
/// Allows displaying advertisements and promotional screens.
/// </summary>
public interface ICsConnector {
	#region GENERAL_GETTERS
	/// <summary>
	/// Returns game ID.
	/// </summary>
	/// <returns>int</returns>
	int GetGameId();
	#endregion
	#region SETTING_GETTERS
	/// <summary>
	/// Returns value, indicating whether promotion is enabled.
	/// </summary>
	/// <returns>boolean</returns>
	bool GetShowPromotion();

	/// <summary>
	/// Sets value indicating whether promotion should be displayed.
	/// 
	/// !!! This method should NOT open/close promotion, or advertisements !!!
	/// </summary>
	/// <param name="on">true - enable promotion.</param>
	void SetShowPromotion(
		bool on);

	/// <summary>
	/// If the overlay allow to setup sound enabling.
	/// </summary>
	/// <returns>boolean</returns>
	bool HasSoundSettings();
	
	/// <summary>
	/// Returns current setting for the sounds.
	/// </summary>
	/// <returns>boolean. true - enabled</returns>
	bool GetSoundEnabled();
	
	/// <summary>
	/// Sets overlay setting for sounds.
	/// </summary>
	/// <param name="on">Enable sounds.</param>
	void SetSoundEnabled(
		bool on);
	
	/// <summary>
	/// Returns current setting for the music.
	/// </summary>
	/// <returns>boolean. true - enabled</returns>
	bool GetMusicEnabled();
	
	/// <summary>
	/// Sets overlay setting for music.
	/// </summary>
	/// <param name="on">true - enabled</param>
	void SetMusicEnabled(
		bool on);
	#endregion
	#region ACTION_GETTERS
	/// <summary>
	/// Closes parents section and sets main (overlay)
	/// UI page as current.
	/// </summary>
	void CloseParentsPage();
	
	/// <summary>
	/// Opens parents section for landscape orientation. (UIType.initNoLoad)
	/// </summary>
	void OpenParentsPageLandscape();
	
	/// <summary>
	/// Opens parents section for portrait orientation. (UIType.initNoLoad)
	/// </summary>
	void OpenParentsPagePortrait();
	
	/// <summary>
	/// Closes promotion/recommendation page and sets main(overlay) UI
	/// as current.
	/// </summary>
	void ClosePromoPage();
	
	/// <summary>
	/// Opens the promotion/recommendation page which usually contains
	/// ad image and button to link to the Store (e.g. Android Market)
	/// or a web-site. (UIType.InitNoLoad)
	/// 
	/// Displays if condition it true only.
	/// </summary>
	void OpenPromoPage();
	
	/// <summary>
	/// Returns value indicating whether promotion screen OPENED.
	/// </summary>
	/// <returns>boolean</returns>
	bool IsOnScreenPromoPage();
	#endregion
	#region SETTERS
	#region FLURRY
	/// <summary>
	/// Returns the Flurry Key for GooglePlay.
	/// </summary>
	string GetGooglePlayFlurryKey();
	
	/// <summary>
	/// Returns the Flurry Key for iOS version.
	/// </summary>
	string GetIOSFlurryKey();
	
	/// <summary>
	/// Returns the Flurry Key for Samsung version.
	/// </summary>
	string GetSamsungFlurryKey();
	
	/// <summary>
	/// Returns the Flurry Key for Amazon version.
	/// </summary>
	string GetAmazonFlurryKey();
	
	/// <summary>
	/// Returns the Flurry Key for TabletOffice version.
	/// </summary>
	string GetOfficeFlurryKey();
	
	/// <summary>
	/// Returns the Flurry Key for Toys "R" Us version.
	/// </summary>
	string GetToysRUsFlurryKey();
	#endregion
	/// <summary>
	/// Enables Google IAP test mode.
	/// </summary>
	void EnableTestMode();
	
	/// <summary>
	/// Indicates whether InAppPurchase is enabled.
	/// </summary>
	bool GetInAppPurchaseEnabled();
	
	/// <summary>
	/// Sets whether InAppPurchase are enabled.
	/// </summary>
	/// <param name="on">true - enabled</param>
	void SetInAppPurchaseEnabled(
		bool on);
	
	/// <summary>
	/// Indicates whether any other toggle we want to display.
	/// </summary>
	bool HasCustomToggle();
	
	/// <summary>
	/// Returns whether custom setting for toggle is enabled.
	/// </summary>
	bool GetCustomToggleEnabled();
	
	/// <summary>
	/// Sets whether custom setting for Toggle is enabled.
	/// </summary>
	/// <param name="on">true - enabled</param>
	void SetCustomToggleEnabled(
		bool on);
	#endregion

	/// <summary>
	///	Indicates whether any of the Pop-Up screen is open.
	/// </summary>
	bool IsApplicationBusy();
}
