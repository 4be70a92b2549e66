/*
 * Android bridge for toasts, popups and the exit prompt. The constructor creates the Java object
 * of class Utils.Support, passing it the current activity and this proxy. That Java object then
 * calls back OnDialogEscape, OnDialogClickBut and OnAppTryExit through the Utils.IPopups
 * interface. Those callbacks raise C# events.
 */
using UnityEngine;
using System;

using CyraTo.Common;

namespace CyraTo.Platforms.Android
{
	public class SupportExtra : AndroidJavaProxy, ISupport
	{
		AndroidJavaObject			m_client;

		public SupportExtra() : base(Utils.IPopups)
		{
			AndroidJavaObject unityInstanse = new AndroidJavaClass(Utils.unityPlayer).GetStatic<AndroidJavaObject>("currentActivity");
			// Passing this lets Java call back into the proxy methods below.
			m_client = new AndroidJavaObject(Utils.Support, unityInstanse, this);
		}

		public event Action<string> DialogEscape;

		public event Action<int, string> DialogClickBut;

		public event Action<int> TryQuitApp;

		public void ShowToast(int _showTime, string _message)
		{
			m_client.Call("ToastShow", _showTime, _message);
		}

		/// <summary>
		/// All three overloads call the same Java method name with four, five or six strings, so
		/// the Java side must have a matching overload for each count.
		/// </summary>
		public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes)
		{
			m_client.Call("ShowPopups", _callBackParams, _title, _mess, _butYes);
		}

		public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
		{
			m_client.Call("ShowPopups", _callBackParams, _title, _mess, _butYes, _butNo);
		}

		public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
		{
			m_client.Call("ShowPopups", _callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
		}

		public void ShowAppTryExit(int _language)
		{
			m_client.Call("ShowAppTryExit", _language);
		}

		public void OnDialogEscape(string _callBackParams)
		{
			// With no subscribers the callback is dropped. _callBackParams is the string given to
			// ShowPopups, returned so callers can tell dialogs apart.
			if (DialogEscape != null)
				DialogEscape(_callBackParams);
		}

		public void OnDialogClickBut(int _butIndex, string _callBackParams)
		{
			if (DialogClickBut != null)
				DialogClickBut(_butIndex, _callBackParams);
		}

		/// <summary>
		/// _result is passed through unchanged from Java.
		/// </summary>
		public void OnAppTryExit(int _result)
		{
			if (TryQuitApp != null)
				TryQuitApp(_result);
		}
	}
}
