/*
 * Handles the menu's store, share and policy links. Start reads the app's identifier and company
 * name, which the rate, more-apps and share actions put into store web addresses. The Store field
 * picks the address form; only Google_Play and Amazon_Store have branches. Sharing goes through
 * Android's intent system and so runs only on an Android device. The privacy policy and licence
 * buttons open links set in the Inspector.
 */
using UnityEngine;

/// <summary>
/// Class that handles privacy policy options and visiting app page in app stroe
/// </summary>
public class RateMe : MonoBehaviour 
{
	// Singleton
	public static RateMe instance;

	// Link to web with all rules
    [Header("Privacy Policy Link")]
	public string privacyPolicy;

	// Select store from dropdown list
	public enum SelectStore{
		/// <summary>
		/// The declaration order gives the values 0, 1 and 2, which Unity saves for the Store
		/// field.
		/// </summary>
		Google_Play,
		Amazon_Store,
		App_Store
	};

	public SelectStore Store;

    public string licenceLink;

	/// <summary>
	/// Set in Start, so the buttons need Start to have run first.
	/// </summary>
	private string bundleIdentifier;
	private string emailSubject;
	/// <summary>
	/// Company name, used as the developer id on the more-apps page.
	/// </summary>
	private string channelName;

	private void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		bundleIdentifier = Application.identifier;
		channelName = Application.companyName;
	}

	// On rate button pressed
	public void OnButton_Rate()
	{
		if (Store == SelectStore.Google_Play) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=" + bundleIdentifier);
		} else if (Store == SelectStore.Amazon_Store) {
			Application.OpenURL ("http://www.amazon.com/gp/mas/dl/android?p=" + bundleIdentifier);
		}
	}

	// More apps button pressed
	public void OnButton_MoreApps()
	{
		// Spaces become "+" for the web address; the result is saved back, and later calls find no
		// spaces to replace.
		channelName = channelName.Replace (" ", "+");
		if (Store == SelectStore.Google_Play) {
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=" + channelName);
		} else if (Store == SelectStore.Amazon_Store) {
			// Amazon has no developer page form here, so the app's own entry is opened with
			// "showAll=1".
			Application.OpenURL ("http://www.amazon.com/gp/mas/dl/android?p=" + bundleIdentifier + "&showAll=1");
		}
	}

	// On share button pressed
	public void OnButton_Share()
	{
		string subject = Application.productName;
		// Stays empty when neither store branch applies, so the shared text has no link.
		string body = string.Empty;

		if (Store == SelectStore.Google_Play) 
		{
			body = "https://play.google.com/store/apps/details?id=" + bundleIdentifier;
		} 
		else if (Store == SelectStore.Amazon_Store) 
		{
			body = "http://www.amazon.com/gp/mas/dl/android?p=" + bundleIdentifier;
		}

		// Builds an ACTION_SEND intent of type text/plain with the product name as subject and the
		// store link as text.
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject>("setType", "text/plain");
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

		// The chooser lets the user pick the sharing app and is started from Unity's current
		// Android activity.
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, Application.productName);
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityPlayerActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		unityPlayerActivity.Call("startActivity", chooser);
	}

	// Go to link
	public void PrivacyPolicy()
	{
		Application.OpenURL (privacyPolicy);
	}

    public void CustomLinkLicence()
    {
        Application.OpenURL(licenceLink);
    }

}
