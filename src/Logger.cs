using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Sends every Unity log message to a remote log service as one GET request per message.
/// </summary>
public class Logger : MonoBehaviour
{

	public string key = "YOUR_API_KEY"; ////Paste your api here
	public string appRefference = "RALVEVIA";  ///Put an app refference or your company's name

	void OnEnable()
	{
		DontDestroyOnLoad(gameObject); ////Essential, if not used you will find your logs incompleted.
		Application.logMessageReceived += HandleLog; ///Handing log to a fuction.
	}

	void OnDisable()
	{
		Application.logMessageReceived -= HandleLog;
	}

	void HandleLog(string logString, string stackTrace, LogType type)
	{
		Log(type.ToString(), logString); //Sends the log to be printed on the remotelogcat servers
	}

	public void Log(string type, string log_message)
	{
		////Yes, that's it, just push the log to the given url!
		string url = "http://www.remotelogcat.com/log.php?apikey=" + key + "&channel=" + appRefference + "_" + type + "&log=" + WWW.EscapeURL(log_message ?? string.Empty);
		// The request is started and its result is never read.
		new WWW(url);

	}



}
