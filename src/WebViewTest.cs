/*
 * Sets up two web views, one for "more games" and one for the exit prompt, and turns the URLs they
 * load into actions. Each callback takes the text after the first '=' in a loaded URL. The first
 * callback treats it as a store app id, and the second also accepts the commands yes, no and
 * rateit. WebViewTest keeps itself in the static mee field so other scripts can show the views,
 * and ismoreGamesShowing tells them when a view is visible.
 */
using UnityEngine;
using Kogarasi.WebView;
using System;


internal class WebViewCallbackTest : IWebViewCallback
{


    public void onLoadStart(String url)
    {
        // For "…?id=com.example.game", splitNim[1] is "com.example.game" (16 characters), so that
        // store page opens; values of 8 characters or fewer are ignored.
        string[] splitNim = url.Split('=');
        if (splitNim.Length > 1 && splitNim[1].Length > 8)
        {
            string marketUrl = "market://details?id=" + splitNim[1];
            Application.OpenURL(marketUrl);
        }
        else
        {
        }
        
        

    }
    public void onLoadFinish(String url)
    {

    }
    public void onLoadFail(String url)
    {

    }
}
internal class WebViewCallbackTest2 : IWebViewCallback
{


    public void onLoadStart(String url)
    {
        // Stays empty when the URL has no '=', so none of the branches below match.
        string appid=string.Empty;
        string [] splitNim=url.Split('=');
       if(splitNim.Length > 1)
           appid=splitNim[1];
        // "yes" opens the exitGame link if it has more than one character, then quits the
        // application.
        if (appid == "yes")
        {
            if (LoadXML.exitGame.Length > 1)
            {
                Application.OpenURL(LoadXML.exitGame);
            }
            WebViewTest.mee.quietme();
        }
        else if (appid == "no")
        {
            WebViewTest.mee.webview2.SetVisibility(false);
            // Clearing the flag lets Store.Update handle taps again.
            WebViewTest.ismoreGamesShowing = false;
        }

        else if (appid == "rateit"){
            WebViewTest.mee.webview2.SetVisibility(false);
            WebViewTest.ismoreGamesShowing = false;
            Application.OpenURL("market://details?id=" + gameConfigs.APP_ID);
        }
        else if (appid.Length > 8)
        {
            Application.OpenURL("market://details?id=" + appid);
        }
        else
        {
        }
        
        

    }
    public void onLoadFinish(String url)
    {

    }
    public void onLoadFail(String url)
    {

    }
    
}


public class WebViewTest : MonoBehaviour
{
    /// <summary>
    /// Set in Start; callers use it to reach the views, so it is only usable after this component's
    /// Start has run.
    /// </summary>
    public static WebViewTest mee=null;
    WebViewCallbackTest m_callback;
    WebViewCallbackTest2 m_callback2;

    public WebViewBehavior webview;
    public WebViewBehavior2 webview2;
    public static bool ismoreGamesShowing;

    public void Start()
    {
        mee = this;
        // On other platforms the callbacks are not created and the views are not loaded.
        if (LoadXML.ForMobile)
        {
            m_callback = new WebViewCallbackTest();
            m_callback2 = new WebViewCallbackTest2();
            webview = GetComponent<WebViewBehavior>();
            if (webview != null)
            {
                webview.LoadURL(LoadXML.moregameLinkNormal);
                webview.SetVisibility(false);
                webview.setCallback(m_callback);
            }

            webview2 = GetComponent<WebViewBehavior2>();
            if (webview2 != null)
            {

                webview2.LoadURL(LoadXML.moregamelinkExit);
                webview2.SetVisibility(false);
                webview2.setCallback(m_callback2);
            }
        }
    }

    public void myStart()
    {
        if (webview != null)
        {

            webview.SetVisibility(true);
            // The callback is set again each time the view is shown.
            webview.setCallback(m_callback);
            ismoreGamesShowing = true;
        }
    }

	public void hidWebView()
	{
		ismoreGamesShowing = false;
		webview.SetVisibility(false);
		webview2.SetVisibility(false);
		ismoreGamesShowing = false;
	}

    public void myStart2()
    {
        if (webview2 != null)
        {
            webview2.SetVisibility(true);
            webview2.setCallback(m_callback2);
            ismoreGamesShowing = true;
        }
        else
        {
        }
    }
    public void quietme()
    {
        Application.Quit();
    }
    
}
