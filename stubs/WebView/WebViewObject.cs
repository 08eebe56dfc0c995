// Stands in for the web view plug-in's WebViewObject: no browser; it records the page asked for, the margins and the visibility.
using System;
using UnityEngine;

public class WebViewObject : MonoBehaviour
{
	Action<string> callback;

	public string Url { get; private set; }
	public bool Visibility { get; private set; }
	public int[] Margins { get; private set; } = new int[4];

	public void Init(Action<string> cb = null)
	{
		callback = cb;
	}

	public void LoadURL(string url)
	{
		Url = url;
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Margins = new[] { left, top, right, bottom };
	}

	public void SetVisibility(bool v)
	{
		Visibility = v;
	}

	public bool GetVisibility()
	{
		return Visibility;
	}

	/// <summary>No page runs here, so the script is dropped.</summary>
	public void EvaluateJS(string js) { }

	/// <summary>A message from the page, as the plug-in delivers it: handed to Init's callback.</summary>
	public void CallFromJS(string message)
	{
		if (callback != null) callback(message);
	}
}
