/*
 * Forwards toast, popup and exit-prompt requests to an ISupport client and listens to its dialog
 * and quit events. The client sits in a static field, so constructing another Support redirects
 * every instance to the new client. A static flag lets only one exit prompt be open:
 * ShowAppTryExit sets it, and OnAppTryExit clears it and exits the app when the result is 0.
 */
using UnityEngine;
using CyraTo.Common;

namespace CyraTo.Core
{

    public class Support
    {

        /// <summary>
        /// Replaced by each constructor call; handlers attached to earlier clients stay subscribed.
        /// </summary>
        private static ISupport mc_client = null;

        public Support(ISupport _isupport)
        {

            mc_client = _isupport;

            mc_client.DialogEscape += OnDialogEscape;
            mc_client.DialogClickBut += OnDialogClickBut;
            mc_client.TryQuitApp += OnAppTryExit;

        }

        public void ShowToast(int _showTime, string _message)
        {
            mc_client.ShowToast(_showTime, _message);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes)
        {
            mc_client.ShowPopups(_callBackParams, _title, _mess, _butYes);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo)
        {
            mc_client.ShowPopups(_callBackParams, _title, _mess, _butYes, _butNo);
        }

        public void ShowPopups(string _callBackParams, string _title, string _mess, string _butYes, string _butNo, string _butLaiter)
        {
            mc_client.ShowPopups(_callBackParams, _title, _mess, _butYes, _butNo, _butLaiter);
        }

        static bool m_isFinish = false;
        public void ShowAppTryExit() {
            if (!m_isFinish) {
                m_isFinish = true;
                mc_client.ShowAppTryExit((int)Application.systemLanguage);
            }
        }

        public void OnDialogEscape(string _callBackParams)
        {
            Debug.Log("OnDialogEscape___" + _callBackParams);
        }

        public void OnDialogClickBut(int _butIndex, string _callBackParams)
        {
            Debug.Log("OnDialogClickBut___" + _butIndex + "___" + _callBackParams);
        }

        /// <summary>
        /// Clears the guard for any result, so a cancelled prompt can be shown again; only 0 leads
        /// to YManager.AppExit.
        /// </summary>
        public void OnAppTryExit(int _result)
        {
            Debug.Log("OnTryQuitApp___" + _result);
            m_isFinish = false;
            if (_result == 0)
                YManager.AppExit();
        }
    }
}
