// Stand-in for the in-app browser plug-in: no browser window here. It prints the page it opens with
// the title its window would show, the script it runs in the page, and that its cache was cleared.
// InAppBrowserBridge is the scene object through which the open page's messages arrive.
using System;
using UnityEngine;
using UnityEngine.Events;

public static class InAppBrowser
{
    public class DisplayOptions
    {
        public bool displayURLAsPageTitle = true;
        public string pageTitle;
    }

    public static void OpenURL(string URL, DisplayOptions displayOptions)
    {
        string title = displayOptions.pageTitle ?? (displayOptions.displayURLAsPageTitle ? URL : "");
        Console.WriteLine("browser opens " + URL + " titled \"" + title + "\"");
    }

    public static void ExecuteJS(string JSCommand)
    {
        Console.WriteLine("browser runs " + JSCommand);
    }

    public static void ClearCache()
    {
        Console.WriteLine("browser cache cleared");
    }
}

public class InAppBrowserBridge : MonoBehaviour
{
    public UnityEvent<string> onJSCallback = new UnityEvent<string>();
}
