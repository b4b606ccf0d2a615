// Stand-in for the ads and game-services SDK: the scene's BribeviaReadXML becomes the manager when
// it wakes and signs the player in at its start; achievements are recorded in the host's log.
// No ads are shown and no service is reached.
using System;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

public class BribeviaAdsManager : MonoBehaviour
{
	public static BribeviaAdsManager Instance;
}

public class BribeviaReadXML : BribeviaAdsManager
{
	public static event Action<string> authenticationSucceededEvent;

	void Awake() { Instance = this; }

	void Start()
	{
		Debug.Log("signed in: local player");
		authenticationSucceededEvent?.Invoke("local player");
	}

	public void UnlockAchievement(string id) { Debug.Log("achievement unlocked: " + id); }
}

// The SDK's settings, read from LoadXML.xml beside the program when the component wakes.
public class LoadXML : MonoBehaviour
{
	public static bool ForMobile;
	public static string moregameLinkNormal = "", moregamelinkExit = "", exitGame = "";

	void Awake()
	{
		var settings = XElement.Load(Path.Combine(AppContext.BaseDirectory, "LoadXML.xml"));
		ForMobile = (bool)settings.Element("ForMobile");
		moregameLinkNormal = (string)settings.Element("moregameLinkNormal");
		moregamelinkExit = (string)settings.Element("moregamelinkExit");
		exitGame = (string)settings.Element("exitGame");
	}
}
