// Stand-in for the Java class com.yovostudio.support.Support: toasts, popups with one to three
// buttons and the exit prompt are printed as "dialog: ...". The host's Answer plays the person
// tapping a button of the open dialog (or backing out), which reaches the project through the
// IPopups proxy.
using UnityEngine;

namespace com.yovostudio.support
{
    public class Support
    {
        private static Support s_open;
        private readonly AndroidJavaProxy m_popups;
        private string m_params;
        private int m_buttons;
        private bool m_isExitPrompt;

        public Support(object _activity, AndroidJavaProxy _popups) { m_popups = _popups; }

        public void ToastShow(int _showTime, string _message) { Engine.Print("dialog: toast (" + _showTime + ") " + _message); }

        private void Open(string _params, string _title, string _mess, params string[] _buttons)
        {
            string line = "dialog: " + _title + ": " + _mess;
            for (int i = 0; i < _buttons.Length; i++) line += "  [" + i + "] " + _buttons[i];
            Engine.Print(line);
            m_params = _params;
            m_buttons = _buttons.Length;
            m_isExitPrompt = false;
            s_open = this;
        }

        public void ShowPopups(string _params, string _title, string _mess, string _butYes) { Open(_params, _title, _mess, _butYes); }

        public void ShowPopups(string _params, string _title, string _mess, string _butYes, string _butNo) { Open(_params, _title, _mess, _butYes, _butNo); }

        public void ShowPopups(string _params, string _title, string _mess, string _butYes, string _butNo, string _butLater) { Open(_params, _title, _mess, _butYes, _butNo, _butLater); }

        public void ShowAppTryExit(int _language)
        {
            Open(string.Empty, "exit (language " + _language + ")", "Quit the game?", "yes", "no");
            m_isExitPrompt = true;
        }

        /// <summary>"escape" backs out of the open dialog (the exit prompt takes it as its "no", 1); a number taps that button.</summary>
        public static void Answer(string _answer)
        {
            Support open = s_open;
            if (open == null)
            {
                Engine.Print("dialog: none open");
                return;
            }
            if (_answer == "escape")
            {
                s_open = null;
                if (open.m_isExitPrompt)
                    open.m_popups.CallFromJava("OnAppTryExit", 1);
                else
                    open.m_popups.CallFromJava("OnDialogEscape", open.m_params);
            }
            else if (int.TryParse(_answer, out int index) && index >= 0 && index < open.m_buttons)
            {
                s_open = null;
                if (open.m_isExitPrompt)
                    open.m_popups.CallFromJava("OnAppTryExit", index);
                else
                    open.m_popups.CallFromJava("OnDialogClickBut", index, open.m_params);
            }
            else
            {
                Engine.Print("dialog: no button " + _answer);
            }
        }
    }
}
