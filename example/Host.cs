// The host's part of the game: builds the scene and the _YManager prefab (what the scene and prefab
// files would hold), turns typed lines into the player's input and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using CyraTo;
using CyraTo.Common;
using CyraTo.Platforms.Android;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    public class Host
    {
        /// <summary>
        /// One pressable control: the panel it sits on, the name typed after "press", the object
        /// whose pointer handlers are run, and the action run after them. Press matches both the
        /// name and the panel, so the same name, such as "Shop" or "Menu", can appear on several
        /// panels.
        /// </summary>
        private class Button
        {
            public GameObject panel;
            public string name;
            public GameObject gameObject;
            public Action call;
        }

        public Core core;
        public Generator generator;
        /// <summary>
        /// Panels are kept in the order they were made. TopPanel scans this list from the end, so
        /// when two panels are active, the one made later counts as being on top.
        /// </summary>
        private readonly List<GameObject> m_panels = new List<GameObject>();
        private readonly List<Button> m_buttons = new List<Button>();
        /// <summary>
        /// Set only by AdTest. While it is true, Press forwards to GUI.Click, Screen lists
        /// GUI.Drawn, and Execute no longer accepts drag.
        /// </summary>
        private bool m_isAdTest;

        /// <summary>
        /// Writes a non-public instance field of YManager by reflection. A misspelt name makes
        /// GetField return null, and the SetValue call then throws NullReferenceException.
        /// </summary>
        private static void Set(YManager _target, string _field, object _value)
        {
            typeof(YManager).GetField(_field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_target, _value);
        }

        /// <summary>
        /// Creates the object with the given components. A non-null parent places it under that
        /// parent's transform; null leaves it at the root.
        /// </summary>
        private static GameObject Make(string _name, GameObject _parent, params Type[] _components)
        {
            GameObject go = new GameObject(_name, _components);
            if (_parent != null) go.transform.SetParent(_parent.transform);
            return go;
        }

        /// <summary>
        /// Returns the new object's T component instead of the object, for callers that only keep
        /// the component.
        /// </summary>
        private static T Make<T>(string _name, GameObject _parent) where T : Component
        {
            return Make(_name, _parent, typeof(T)).GetComponent<T>();
        }

        /// <summary>The _YManager prefab: every network and callback on, banner at the bottom, placeholder unit ids.</summary>
        private static void RegisterYManager()
        {
            GameObject prefab = Make("_YManager", null, typeof(YManager), typeof(AndroidExtra));
            YManager ym = prefab.GetComponent<YManager>();
            Set(ym, "m_dradetecAdsAccountId", "dradetec-account");
            Set(ym, "m_facebookAppId", "facebook-app");
            // Every name in this list is set to true, which turns on all four network flags, the
            // banner background flag and all four callback flags.
            foreach (string flag in new[] { "m_isAdmob", "m_isFacebook", "m_isUnityAds", "m_isChartboost", "m_bannerIsBackgraund", "m_isBannerCallback", "m_isInterstitialCallback", "m_isRewardCallback", "m_isNativeCallback" })
                Set(ym, flag, true);
            Set(ym, "m_bannerBackgraungColor", Color.black);
            Set(ym, "m_bannerGravity", YManager.BannerGravity.Bottom);
            Set(ym, "m_interstitialPeriodShow", 30);
            AndroidExtra extra = prefab.GetComponent<AndroidExtra>();
            // Fields are read from AdUnitData but written on the AndroidExtra component, so
            // AndroidExtra has to derive from AdUnitData. Each field gets its name minus the first
            // two characters plus "-id"; for example, a field m_banner gets "banner-id". The store
            // identifier is the one exception and gets an empty string.
            foreach (FieldInfo f in typeof(AdUnitData).GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                f.SetValue(extra, f.Name == "m_storeIdentifier" ? string.Empty : f.Name.Substring(2) + "-id");
            Resources.Register("_YManager", prefab);
        }

        private static void Prepare()
        {
            // The invariant culture is used for both the default and the current thread, so
            // numbers format and parse the same on every machine. For example, 0.5 prints as "0.5"
            // and not "0,5", and the float parse in Execute matches.
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Application.identifier = "com.PeldaBex.BlockPuzzleStone";
            RegisterYManager();
        }

        /// <summary>The SDK's own test screen: C_OnGUI on top of the game's scene.</summary>
        public static Host AdTest()
        {
            // The full game scene is built first, and C_OnGUI is loaded on top of it, so the test
            // screen runs with the game behind it.
            Host host = Game();
            Engine.Load(Make("C_OnGUI", null, typeof(C_OnGUI)));
            host.m_isAdTest = true;
            return host;
        }

        private static GameObject MakeNode(string _name, GameObject _parent, bool _isBoard)
        {
            GameObject go = Make(_name, _parent, typeof(Node), typeof(SpriteRenderer), typeof(Animator));
            Node node = go.GetComponent<Node>();
            // The node draws with the SpriteRenderer on its own object. Its overlay is a child
            // renderer that starts fully transparent (alpha 0).
            node.rend = go.GetComponent<SpriteRenderer>();
            node.sp_fishka_fake = Make<SpriteRenderer>("fake", go);
            node.sp_fishka_fake.color = new Color(1, 1, 1, 0);
            // Only board nodes get a 0.488 by 0.488 collider and layer 8; tray cells get neither.
            if (_isBoard)
            {
                go.AddComponent<BoxCollider2D>().size = new Vector2(0.488f, 0.488f);
                go.layer = 8;
            }
            return go;
        }

        private static GameObject MakeEffect(string _name)
        {
            return Make(_name, null, typeof(ParticleSystem), typeof(FXAutoDestroy));
        }

        private FigureGroup MakeGroup(string _name, float _x)
        {
            // A tray slot sits at y -3.4 when shown and at y -8 when hidden, with the same x and z
            // -3 in both cases. It starts at the hidden position.
            GameObject go = Make(_name, null, typeof(BoxCollider2D), typeof(FigureGroup));
            FigureGroup group = go.GetComponent<FigureGroup>();
            group.initPosition = new Vector3(_x, -3.4f, -3f);
            group.hidePosition = new Vector3(_x, -8f, -3f);
            go.transform.position = group.hidePosition;
            // Nine inactive cells at 0.8 scale are pooled in listBufferElements. Form reports a
            // slot as NONE while none of its cells are in listInWorks.
            for (int i = 0; i < 9; i++)
            {
                GameObject cell = MakeNode("cell", go, false);
                cell.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                cell.SetActive(false);
                group.listBufferElements.Add(cell.transform);
            }
            return group;
        }

        private GameObject Panel(string _name, GameObject _canvas, bool _active)
        {
            // Registering panels in creation order sets the stacking that TopPanel uses. In Game,
            // Shop is made last, so it counts as the top panel over Play when both are active.
            GameObject panel = Make(_name, _canvas, typeof(RectTransform));
            panel.SetActive(_active);
            m_panels.Add(panel);
            return panel;
        }

        private Text Label(string _name, GameObject _panel, string _text)
        {
            Text label = Make<Text>(_name, _panel);
            label.text = _text;
            return label;
        }

        private void AddButton(GameObject _panel, string _name, Action _call)
        {
            // The object carries ButtonPressAnim so that Press has pointer handlers to run. The
            // action itself is stored on the Button and called directly.
            GameObject go = Make(_name, _panel, typeof(RectTransform), typeof(ButtonPressAnim));
            m_buttons.Add(new Button { panel = _panel, name = _name, gameObject = go, call = _call });
        }

        /// <summary>The game's scene: Core with its panels, Generator with its board and tray, and the services.</summary>
        public static Host Game()
        {
            // Prepare runs first so that the culture and the _YManager prefab are already in place
            // when the scene loads.
            Prepare();
            Host host = new Host();
            // roots collects the top-level objects. Nothing is loaded until the single Engine.Load
            // call, which comes after all the references are wired.
            List<GameObject> roots = new List<GameObject>();

            GameObject cam = Make("Main Camera", null, typeof(Camera));
            cam.tag = "MainCamera";
            // The camera sits at z -10, in front of the board at z 0. Drag turns world points into
            // screen points through this camera.
            cam.transform.position = new Vector3(0, 0, -10);
            roots.Add(cam);

            GraphicsResources gr = Make<GraphicsResources>("GraphicsResources", null);
            // Every public Sprite field gets a sprite named after the field with the
            // "color_sprite_" prefix cut off; for example, color_sprite_blue gives "blue".
            foreach (FieldInfo f in typeof(GraphicsResources).GetFields())
                if (f.FieldType == typeof(Sprite)) f.SetValue(gr, new Sprite(f.Name.Substring("color_sprite_".Length)));
            gr.color_green = new Color(0.3f, 0.8f, 0.3f);
            gr.color_purple = new Color(0.6f, 0.3f, 0.8f);
            gr.color_yellow = new Color(1f, 0.85f, 0.2f);
            gr.color_pink = new Color(1f, 0.5f, 0.7f);
            gr.color_red = new Color(0.9f, 0.2f, 0.2f);
            gr.color_blue = new Color(0.2f, 0.4f, 0.9f);
            gr.color_orange = new Color(1f, 0.55f, 0.1f);
            roots.Add(gr.gameObject);

            GameObject sound = Make("SoundController", null, typeof(AudioSource), typeof(SoundController));
            SoundController sc = sound.GetComponent<SoundController>();
            // PlaySingle plays every clip through this AudioSource, which lives on the same
            // object.
            sc.efxSource = sound.GetComponent<AudioSource>();
            foreach (FieldInfo f in typeof(SoundController).GetFields())
                if (f.FieldType == typeof(AudioClip)) f.SetValue(sc, new AudioClip(f.Name));
            roots.Add(sound);
            roots.Add(Make("SaveManager", null, typeof(SaveManager)));
            GoogleAdMobManager admob = Make<GoogleAdMobManager>("GoogleAdMobManager", null);
            roots.Add(admob.gameObject);

            Generator gen = Make<Generator>("Generator", null);
            // This board node template is the one with the collider and layer 8 that tray cells
            // lack.
            gen.node_instance = MakeNode("node", null, true);
            gen.effect_put_figure = MakeEffect("effect_put_figure");
            gen.effect__line_expl = MakeEffect("effect_line_expl");
            gen.score_effect = MakeEffect("score_effect");
            gen.scoreTextMeshObject = Make("score_text", null, typeof(TextMesh), typeof(ArrowAlphaEffect));
            // The alpha curve runs from 1 at time 0 to 0 at time 1.
            gen.scoreTextMeshObject.GetComponent<ArrowAlphaEffect>().moveCurveA = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
            // The three slots are placed at x -1.5, 0 and 1.5, so they sit 1.5 units apart.
            gen.figure_group_left = host.MakeGroup("figure_group_left", -1.5f);
            gen.figure_group_bottom = host.MakeGroup("figure_group_bottom", 0f);
            gen.figure_group_right = host.MakeGroup("figure_group_right", 1.5f);
            roots.Add(gen.gameObject);
            roots.Add(gen.figure_group_left.gameObject);
            roots.Add(gen.figure_group_bottom.gameObject);
            roots.Add(gen.figure_group_right.gameObject);

            Core core = Make<Core>("Core", null);
            GameObject canvas = Make("Canvas", null, typeof(RectTransform));
            // Menu is the only panel active at start, so TopPanel first reports Menu. The order of
            // these calls is the stacking order that TopPanel scans.
            GameObject menu = host.Panel("Menu", canvas, true);
            GameObject play = host.Panel("Play", canvas, false);
            GameObject over = host.Panel("GameOver", canvas, false);
            GameObject rotate = host.Panel("Rotate", canvas, false);
            GameObject shop = host.Panel("Shop", canvas, false);
            core.Menu_panel = menu;
            core.Play_panel = play;
            core.GameOver_panel = over;
            core.Rotate_panel = rotate;
            core.Shop_panel = shop;
            core.mc_Menu_panel = menu.AddComponent<Menu_Panel>();
            ColorSmooth title = Make<ColorSmooth>("Title", menu);
            title.txt = title.gameObject.AddComponent<Text>();
            title.txt.text = "Block Puzzle";
            title.speed = 0.6f;
            core.menu_best_score_label = host.Label("MenuBest", menu, "0");
            core.score_label = host.Label("Score", play, "0");
            core.best_score_label = host.Label("Best", play, "0");
            core.rotate_score_label = host.Label("Rotations", play, "0");
            core.InfinitySign = Make<Image>("Infinity", play);
            // The infinity sign starts hidden. Screen reports "unlimited" rotations only while it
            // is active.
            core.InfinitySign.gameObject.SetActive(false);
            core.plus = Make<Image>("PlusIcon", play);
            core.gm_score_label = host.Label("GameOverScore", over, "0");
            core.gm_best_score_label = host.Label("GameOverBest", over, "0");
            core.sp_fader = Make<Image>("Fader", canvas);
            // The fader starts as fully transparent black.
            core.sp_fader.color = new Color(0, 0, 0, 0);
            // Three products are set up. bayRotation -1 goes with the unlimited product and
            // matches ShopBuy(-1) on the BuyUnlimited button.
            core.listPaymentsId.Add(new BuyData { id_Payment = "rotations_20", bayRotation = 20 });
            core.listPaymentsId.Add(new BuyData { id_Payment = "rotations_50", bayRotation = 50 });
            core.listPaymentsId.Add(new BuyData { id_Payment = "rotations_unlimited", bayRotation = -1 });
            roots.Add(canvas);
            roots.Add(core.gameObject);

            host.AddButton(menu, "Play", core.PlayClick);
            host.AddButton(menu, "Like", core.Like_btn);
            host.AddButton(menu, "MoreGames", core.MoreGame_btn);
            for (int i = 1; i <= 3; i++)
            {
                // n is a fresh copy on each pass, so the three lambdas call Bunner_btn with 1, 2
                // and 3. Capturing i itself would give every button 4, the value i holds after the
                // loop.
                int n = i;
                host.AddButton(menu, "Banner" + n, () => core.Bunner_btn(n));
            }
            host.AddButton(menu, "Share", core.SocialShare);
            host.AddButton(menu, "Rating", core.Rating_btn);
            host.AddButton(menu, "RemoveAds", core.RemoveAd_btn);
            host.AddButton(menu, "Shop", core.ShopOpen);
            host.AddButton(play, "Rotate", gen.RotateFigure);
            host.AddButton(play, "Plus", admob.ShowRewardAds);
            host.AddButton(play, "Shop", core.ShopOpen);
            host.AddButton(play, "Menu", core.BackToMenuClick);
            host.AddButton(over, "Retry", core.RetryBtn_Click);
            // This Menu button hides the game-over panel before going back to the menu, so
            // TopPanel stops finding GameOver.
            host.AddButton(over, "Menu", () => { over.SetActive(false); core.BackToMenuClick(); });
            host.AddButton(shop, "Buy20", () => core.ShopBuy(20));
            host.AddButton(shop, "Buy50", () => core.ShopBuy(50));
            host.AddButton(shop, "BuyUnlimited", () => core.ShopBuy(-1));
            host.AddButton(shop, "RemoveAds", core.RemoveAd_btn);
            host.AddButton(shop, "Close", core.ShopClose);
            host.AddButton(rotate, "WatchAd", admob.ShowRewardAds);
            host.AddButton(rotate, "Shop", core.ShopOpen);
            // Close on the rotate panel only hides that panel and calls nothing on Core.
            host.AddButton(rotate, "Close", () => rotate.SetActive(false));
            host.AddButton(rotate, "GiveUp", core.GameOver);

            // Everything is loaded in one call. core and generator are assigned afterwards, and
            // Drag and Screen read them once Game returns.
            Engine.Load(roots.ToArray());
            host.core = core;
            host.generator = gen;
            return host;
        }

        /// <summary>The top-most active panel.</summary>
        public GameObject TopPanel()
        {
            // Scans from the panel made last back to the first. activeInHierarchy means a panel
            // under an inactive parent counts as hidden. Returns null when no panel is active.
            for (int i = m_panels.Count - 1; i >= 0; i--)
                if (m_panels[i].activeInHierarchy) return m_panels[i];
            return null;
        }

        private void Press(string _name)
        {
            if (m_isAdTest)
            {
                GUI.Click(_name);
                return;
            }
            // The button has to belong to the top panel. For example, "press Shop" hits the menu's
            // Shop only while Menu is on top, even though Play and Rotate also have a Shop button.
            Button button = m_buttons.Find(b => b.name == _name && b.panel == TopPanel());
            if (button == null)
            {
                Engine.Print("no button " + _name + " on this screen");
                return;
            }
            // Pointer down and then pointer up go to every handler on the button's object, so
            // ButtonPressAnim sees a full press before the action runs.
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in button.gameObject.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
            foreach (IPointerUpHandler h in button.gameObject.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
            button.call();
        }

        private void Drag(string _slot, int _x, int _y)
        {
            // Any slot name other than "left" or "bottom" selects the right slot.
            FigureGroup group = _slot == "left" ? generator.figure_group_left : _slot == "bottom" ? generator.figure_group_bottom : generator.figure_group_right;
            Camera cam = Camera.main;
            // The mouse goes down over the slot's centre, and one frame is run so the press
            // registers at that spot before the mouse moves.
            Input.SetMouse(cam.WorldToScreenPoint(group.transform.position), true);
            Engine.Frame();
            // The piece hangs one unit above the mouse, so the mouse goes one unit below the cell.
            Vector3 origin = generator.mapNodes[0, 0].transform.position;
            // step is the board spacing measured from node [0,0] to node [1,1], in x and y. For
            // example, with an origin of (-2.25, -1) and a step of (0.5, 0.5), cell (3, 2) puts
            // the mouse at x -2.25+1.5 = -0.75 and y -1+1-1 = -1.
            Vector3 step = generator.mapNodes[1, 1].transform.position - origin;
            Vector3 target = new Vector3(origin.x + _x * step.x, origin.y + _y * step.y - 1f, 0f);
            Input.SetMouse(cam.WorldToScreenPoint(target), true);
            // The mouse is held at the target for 0.1 s and then released there.
            Engine.Run(0.1f);
            Input.SetMouse(cam.WorldToScreenPoint(target), false);
        }

        /// <summary>Runs one typed line, then 4 s of game time.</summary>
        public void Execute(string _line)
        {
            // Splitting into at most two parts keeps the whole rest of the line in arg. "drag left
            // 3 4" gives arg "left 3 4", which is split again into args left, 3 and 4.
            string[] w = _line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            string cmd = w.Length > 0 ? w[0] : string.Empty;
            string arg = w.Length > 1 ? w[1] : string.Empty;
            string[] args = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Commands are tried in turn. A known command with the wrong arguments, such as "drag
            // left 3" or any drag during the ad test, falls through to "unknown command". An empty
            // line prints nothing.
            if (cmd == "press") Press(arg);
            else if (cmd == "drag" && args.Length == 3 && !m_isAdTest && int.TryParse(args[1], out int x) && int.TryParse(args[2], out int y)) Drag(args[0], x, y);
            else if (cmd == "key" && arg == "escape") Input.PressKey(KeyCode.Escape);
            else if (cmd == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Run(seconds);
            else if (cmd == "answer") com.yovostudio.support.Support.Answer(arg);
            else if (cmd == "pause" && (arg == "on" || arg == "off")) Engine.Pause(arg == "on");
            else if (cmd != string.Empty) Engine.Print("unknown command: " + _line);
            // These 4 s of game time run after every line, including unknown and empty ones.
            Engine.Run(4f);
        }

        private static string Letter(Node _node)
        {
            // A busy node's colour value selects a letter from the string, starting at 1; for
            // example, 1 gives the first letter. A value outside 1 to 7 makes Substring throw
            // ArgumentOutOfRangeException. A free node prints ".".
            return _node.isBusy ? "GPYKRBO".Substring((int)_node.colorNode - 1, 1) : ".";
        }

        /// <summary>The form a slot shows; a slot whose cells went back to the pool shows NONE.</summary>
        private static Enums.FigureForm Form(FigureGroup _group)
        {
            return _group.listInWorks.Count > 0 ? _group.current : Enums.FigureForm.NONE;
        }

        public string Screen()
        {
            if (m_isAdTest) return "buttons: " + string.Join(" | ", GUI.Drawn);
            StringBuilder sb = new StringBuilder();
            GameObject top = TopPanel();
            sb.AppendLine("screen: " + (top == null ? "none" : top.name));
            // While the infinity sign is active, the rotation label's text is ignored.
            string rotations = core.InfinitySign.gameObject.activeSelf ? "unlimited" : core.rotate_score_label.text;
            sb.AppendLine("score: " + core.score_label.text + "  best: " + core.best_score_label.text + "  rotations: " + rotations + "  plus: " + (core.plus.gameObject.activeSelf ? "on" : "off"));
            sb.AppendLine("menu best: " + core.menu_best_score_label.text + "  game over score: " + core.gm_score_label.text + "  game over best: " + core.gm_best_score_label.text);
            sb.AppendLine("tray: left=" + Form(generator.figure_group_left) + " bottom=" + Form(generator.figure_group_bottom) + " right=" + Form(generator.figure_group_right));
            // Rows print from y 9 down to y 0, so y 0 is the bottom line of the printout, and x
            // runs left to right, giving a 10 by 10 grid.
            for (int y = 9; y >= 0; y--)
            {
                for (int x = 0; x < 10; x++) sb.Append(Letter(generator.mapNodes[x, y]));
                sb.AppendLine();
            }
            return sb.ToString();
        }
    }
}
