// Stand-in for the Kogarasi web view plug-in: a view holds its page and visibility, and reports
// each navigation to its callback as the plug-in does. No page is drawn.
using UnityEngine;

namespace Kogarasi.WebView
{
	public interface IWebViewCallback
	{
		void onLoadStart(string url);
		void onLoadFinish(string url);
		void onLoadFail(string url);
	}

	public class WebViewView : MonoBehaviour
	{
		public string url;
		public bool visible;
		IWebViewCallback callback;

		// A navigation of the page, whether the game loads it or the player follows a link.
		public void LoadURL(string url)
		{
			this.url = url;
			callback?.onLoadStart(url);
			callback?.onLoadFinish(url);
		}

		public void SetVisibility(bool visible)
		{
			this.visible = visible;
			Debug.Log(GetType().Name + (visible ? " shows " : " hidden ") + url);
		}

		public void setCallback(IWebViewCallback callback) { this.callback = callback; }
	}

	public class WebViewBehavior : WebViewView
	{
	}

	// A second, separate view: not a WebViewBehavior.
	public class WebViewBehavior2 : WebViewView
	{
	}
}
