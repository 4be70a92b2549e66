using System;

namespace CyraTo.Common {

	/// <summary>
	/// A platform's toasts, popups and exit prompt, with the events that bring back the person's answer.
	/// </summary>
	public interface ISupport {
		event Action<string> DialogEscape;
		event Action<int, string> DialogClickBut;
		event Action<int> TryQuitApp;

		void ShowToast(int _showTime, string _message);
		void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes);
		void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo);
		void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter);
		void ShowAppTryExit(int _language);
	}

}
