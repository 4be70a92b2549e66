/*
 * iOS dialog support that implements ISupport by forwarding each call to an IosBridgeTemp. That
 * bridge only writes log lines, so nothing is shown on screen. The On callbacks raise their events
 * only when some other code invokes them, because nothing here does.
 */
using UnityEngine;
using CyraTo.Common;
using System;

namespace CyraTo.Platforms.Ios
{
	public class SupportExtra : ISupport
	{
		IosBridgeTemp			m_client;
		
		public SupportExtra()
		{
            // A new bridge is created for each SupportExtra, and there is no shared instance.
            m_client = new IosBridgeTemp();
		}

		public event Action<string> DialogEscape;

		public event Action<int, string> DialogClickBut;

		public event Action<int> TryQuitApp;

		public void ShowToast(int _showTime, string _message)
		{
			m_client.ShowToast(_showTime, _message);
		}

		/// <summary>
		/// The overloads mirror the bridge's four-, five- and six-string ShowPopups one for one.
		/// </summary>
		public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes)
		{
			m_client.ShowPopups(_callBackParams, _title, _mess, _butYes);
		}

		public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
		{
			m_client.ShowPopups(_callBackParams, _title, _mess, _butYes, _butNo);
		}

		public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
		{
			m_client.ShowPopups(_callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
		}

		public void ShowAppTryExit(int _language)
		{
			m_client.ShowAppTryExit(_language);
		}

		public void OnDialogEscape(string _callBackParams)
		{
			// The event is skipped when it has no subscribers.
			if (DialogEscape != null)
				DialogEscape(_callBackParams);
		}

		public void OnDialogClickBut(int _butIndex, string _callBackParams)
		{
			if (DialogClickBut != null)
				DialogClickBut(_butIndex, _callBackParams);
		}

		/// <summary>
		/// _result is forwarded as given.
		/// </summary>
		public void OnAppTryExit(int _result)
		{
			if (TryQuitApp != null)
				TryQuitApp(_result);
		}
	}
}
