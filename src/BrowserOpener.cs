using UnityEngine;

public class BrowserOpener : MonoBehaviour
{

    public string pageToOpen = "http://www.google.com";

    /// <summary>
    /// Opens pageToOpen in the in-app browser with a fixed title instead of the URL.
    /// </summary>
    public void OnButtonClicked()
    {
        InAppBrowser.DisplayOptions options = new InAppBrowser.DisplayOptions();
        options.displayURLAsPageTitle = false; // Display initial url as title of window
        options.pageTitle = "InAppBrowser example"; // You can show custom title, if you set this, displayURLAsPageTitle will be ignored.
        InAppBrowser.OpenURL(pageToOpen, options);
    }

    public void OnClearCacheClicked()
    {
        InAppBrowser.ClearCache();
    }
}
