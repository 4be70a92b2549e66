/*
 * Draws a grid of test buttons with immediate-mode GUI, and each press calls one static YManager
 * action. The actions cover rating, the site and more-games links, a toast, banner show, hide,
 * background and gravity, an interstitial, a rewarded ad, three popup variants and the exit
 * prompt. Start sizes every cell at a sixth of the screen and calls YManager.Create. The rewarded
 * button names methodCallback on this object, which later receives the result through Unity's
 * SendMessage.
 */
using UnityEngine;

namespace CyraTo {

    public class C_OnGUI : MonoBehaviour {

        private int m_width;
        private int m_height;
        private int m_widthSpace;
        private int m_heightSpace;

        private bool m_isBannerBackgraund;

        private void Start() {

            // Cells are a sixth of the screen in each direction, so a 1920x1080 screen gives
            // 320x180 cells and the six columns and rows used below fill it. The sizes are set
            // only here and are not recomputed on rotation or resize.
            m_width = Screen.width / 6;
            m_height = Screen.height / 6;

            YManager.Create();
        }

        private void OnGUI() {

            /// 1
            if (GUI.Button(new Rect(0, m_height * 1, m_width, m_height), "Rate"))
                YManager.RateApp();
            if (GUI.Button(new Rect(0, m_height * 2, m_width, m_height), "Site"))
                YManager.OpenSite();
            if (GUI.Button(new Rect(0, m_height * 3, m_width, m_height), "MoreGames"))
                YManager.MoreGames();
            if (GUI.Button(new Rect(0, m_height * 4, m_width, m_height), "Toast"))
                YManager.ToastShow(1, "Toast test");

            /// 2
            if (GUI.Button(new Rect(m_width * 1, m_height * 1, m_width, m_height), "b_Show"))
                YManager.BannerShow();
            if (GUI.Button(new Rect(m_width * 1, m_height * 2, m_width, m_height), "b_Hide"))
                YManager.BannerHide();
            if (GUI.Button(new Rect(m_width * 1, m_height * 3, m_width, m_height), "setBg"))
                YManager.BannerSetBackground(m_isBannerBackgraund = !m_isBannerBackgraund);
            if (GUI.Button(new Rect(m_width * 1, m_height * 4, m_width, m_height), "SetBgColor")) {

                // Range with int arguments excludes the upper bound, giving 0 to 4; index 3 picks
                // gray and 4 falls through to yellow.
                int randColorIndex = Random.Range(0, 5);
                Color color = randColorIndex == 0 ? Color.red : randColorIndex == 1 ? Color.green : randColorIndex == 2 ? Color.blue : randColorIndex == 3 ? Color.gray : Color.yellow;
                YManager.BannerSetBackgroundColor(color);
            }
            if (GUI.Button(new Rect(m_width * 1, m_height * 5, m_width, m_height), "Gravity"))
                YManager.BannerSetGravity((YManager.BannerGravity)Random.Range(0, 7));

            /// 3
            if (GUI.Button(new Rect(m_width * 2, m_height * 1, m_width, m_height), "i_Show"))
                YManager.InterstitialShow();

            /// 4
            if (GUI.Button(new Rect(m_width * 3, m_height * 1, m_width, m_height), "r_Show")) 
                YManager.RewardShow(this.gameObject, "methodCallback", "rewardKeyTest", "rewardValueTest");

            /// 5
            if (GUI.Button(new Rect(m_width * 5, m_height * 0, m_width, m_height), "popups_1")) 
                YManager.PopupsShow("Test popup", "title", "mess", "ok");
            if (GUI.Button(new Rect(m_width * 5, m_height * 1, m_width, m_height), "popups_2")) 
                YManager.PopupsShow("Test popup", "title", "mess", "ok", "cancel");
            if (GUI.Button(new Rect(m_width * 5, m_height * 2, m_width, m_height), "popups_3")) 
                YManager.PopupsShow("Test popup", "title", "mess", "ok", "cancel", "laiter");
            if (GUI.Button(new Rect(m_width * 5, m_height * 3, m_width, m_height), "popups _tryA")) 
                YManager.AppTryExit();
            

        }

        /// <summary>
        /// Invoked by name through SendMessage, so it must stay public and keep this exact name.
        /// The array holds the success flag, the reward key and the reward value in that order, as
        /// both NotifierReward and Dummy build it.
        /// </summary>
        public void methodCallback(object[] _data) {

            if (bool.Parse(_data[0].ToString()))
                Debug.Log("REWARDED FINISH -> key=" + _data[1] + " value=" + _data[2]);
            else
                Debug.Log("NOT SHOW REWARDED -> key=" + _data[1] + " value=" + _data[2]);
        }
    }

}
