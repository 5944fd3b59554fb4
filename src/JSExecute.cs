/*
 * Listens for JavaScript messages from the in-app browser. When one equals "ping", it logs it and
 * runs javaScriptCode in the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class JSExecute : MonoBehaviour
{
    public string javaScriptCode = "alert('pong!')";

    // Use this for initialization
    void Start()
    {
        // FindObjectOfType returns null when no bridge exists in the scene.
        InAppBrowserBridge bridge = GameObject.FindObjectOfType<InAppBrowserBridge>();

        // add callback function
        bridge.onJSCallback.AddListener(OnMessageFromJS);
    }

    void OnMessageFromJS(string jsMessage)
    {
        if (jsMessage.Equals("ping"))
        {
            Debug.Log("Ping message received!");
            InAppBrowser.ExecuteJS(javaScriptCode);
        }
    }
}
