/*
 * Mirrors Unity log messages into a UI Text while enabled and isViewMachine is set. It keeps a
 * rolling window of the 36 most recent entries and rebuilds the whole text on every message.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DebugLog : MonoBehaviour
{
    public Text log;
    private string myLog;
    public bool isViewEditor = true;
    public bool isViewMachine = true;
    Queue myLogQueue = new Queue(36);
	
	void OnEnable()
	{
		Application.logMessageReceived += HandleLog;
		log.text = string.Empty;
		log.fontSize = 10;
    }
	
	void OnDisable()
	{
		Application.logMessageReceived -= HandleLog;
	}
	

	void HandleLog(string logString, string stackTrace, LogType type)
	{
        if (!isViewMachine) return;

        // PadRight(1) turns an empty message into a single space and leaves longer ones unchanged.
        logString = logString.PadRight(1);
        myLog = logString;
        string newString = "\n [" + type + "] : " + myLog;
        myLogQueue.Enqueue(newString);
        // An exception adds a second entry for its stack trace, so it takes two of the 36 slots.
        if (type == LogType.Exception)
        {
            newString = "\n" + stackTrace;
            myLogQueue.Enqueue(newString);
        }
        // The oldest entries drop first, so with 36 kept the 37th entry pushes out the first.
        while (myLogQueue.Count > 36)
        {
            myLogQueue.Dequeue();
        }
        myLog = string.Empty;

        foreach (string queString in myLogQueue)
        {
            myLog += queString;
        }
        log.text = myLog;
	}
}
