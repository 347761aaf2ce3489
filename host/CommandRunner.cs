// Runs the host's typed commands against a fresh world: frames, NGUI touches on named objects and grid cells,
// and `show`, the screen as text. Used by Program (standard input) and by the tests in-process.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Each runner starts its own world in the constructor. Run cleans and splits one line, and
    /// Execute dispatches it. Everything printed, including the world's Debug lines through the
    /// Print callback, lands in captured and, when set, in Output.
    /// </summary>
    public class CommandRunner
    {
        public TextWriter Output;          // each printed line is also written here (may be null)
        public bool Quit { get; private set; }
        /// <summary>
        /// Cleared at the start of every Run, so Run returns only the output of that one line.
        /// </summary>
        StringBuilder captured = new StringBuilder();
        /// <summary>
        /// Holds the joined target words of the last press, such as "Start" or "3 4", so that a
        /// release of the same target can be recognised after the object has gone.
        /// </summary>
        string pressed;                    // what the last `press` held, until its `release`

        public CommandRunner(HostOptions options, TextWriter output = null)
        {
            Output = output;
            // Print is handed to the world here, which is how Debug output ends up in captured and
            // Output; a null options argument becomes a default HostOptions.
            World.Start(options ?? new HostOptions(), Print);
        }

        // Runs every line until `quit` or the end of input.
        public void RunAll(TextReader input)
        {
            // Quit is checked before each read, so after a `quit` line the remaining input is left
            // unread.
            string line;
            while (!Quit && (line = input.ReadLine()) != null) Run(line);
        }

        // Runs one command line; returns what it printed (Debug lines and the command's own output).
        public string Run(string line)
        {
            captured.Clear();
            // Everything from the first '#' on is dropped: "wait 1 # settle" runs as "wait 1", and
            // a line holding only a comment returns "".
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            // A null separator array splits on any whitespace, and RemoveEmptyEntries folds runs
            // of spaces, so "tap  2   3" gives three words.
            string[] a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 0) return "";
            try
            {
                Execute(a);
            }
            catch (Exception e)
            {
                // The command is abandoned but the run goes on. HostError prints only its message,
                // while anything else, such as a FormatException from "wait abc", prints in full
                // with its stack trace.
                Print("error: " + (e is HostError ? e.Message : e.ToString()));
            }
            return captured.ToString();
        }

        /// <summary>
        /// Marks failures found by the runner's own argument and lookup checks, so Run can print
        /// them briefly.
        /// </summary>
        class HostError : Exception { public HostError(string m) : base(m) { } }

        void Print(string s)
        {
            captured.AppendLine(s);
            if (Output != null) Output.WriteLine(s);
        }

        void Execute(string[] a)
        {
            int x, y;
            // True when the second and third words both parse as integers. "press 3 4" then
            // addresses grid cell (3, 4) and "press Start" a named object; Cell parses the numbers
            // again itself.
            bool cell = a.Length >= 3 && int.TryParse(a[1], out x) && int.TryParse(a[2], out y);
            switch (a[0])
            {
                case "wait":
                    Need(a, 2);
                    Wait(F(a[1]));
                    break;
                case "click":
                    Need(a, 2);
                    Click(Find(a[1]));
                    break;
                case "tap":
                    Need(a, 3);
                    Click(Cell(a));
                    break;
                case "press":
                case "release":
                    bool down = a[0] == "press";
                    // The key compared at release: words 1–2 joined for a cell ("3 4"), word 1
                    // alone for a name. Need only checks for two words; cell already guarantees
                    // three.
                    string what = string.Join(" ", Need(a, 2), 1, cell ? 2 : 1);
                    if (!down)
                    {
                        // The finger lifts even when the pressed object is gone (NGUI then tells nobody).
                        EngineHost.SetMouseButton(0, false);
                        // Releasing the same target after it vanished only clears pressed and
                        // sends nothing. A missing target in any other case falls through to Find
                        // or Cell, which throws.
                        if (what == pressed && !Exists(a, cell)) { pressed = null; break; }
                    }
                    GameObject target = cell ? Cell(a) : Find(a[1]);
                    Pointer(target);
                    // The button goes down only after Pointer has moved the mouse, so the held
                    // button is seen at the object's screen point.
                    if (down) EngineHost.SetMouseButton(0, true);
                    pressed = down ? what : null;
                    // DontRequireReceiver lets objects without an OnPress handler be pressed
                    // without an error.
                    target.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
                    break;
                case "drag":
                    // "drag 2 3 0 -40" (five words or more) drags cell (15, 16) by (0, −40); "drag
                    // Hand 10 0" (four words) drags a named object. The delta is always the last
                    // two words.
                    GameObject d = a.Length >= 5 ? Cell(a) : Find(Need(a, 4)[1]);
                    Vector2 delta = new Vector2(F(a[a.Length - 2]), F(a[a.Length - 1]));
                    Pointer(d);
                    // Moving the mouse after Pointer leaves it at the object's screen point plus
                    // the delta.
                    Input.mousePosition += new Vector3(delta.x, delta.y, 0);
                    d.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
                    break;
                case "show":
                    Show();
                    break;
                case "ads":
                    Need(a, 2);
                    if (a[1] != "on" && a[1] != "off") throw new HostError("ads on|off");
                    AdsStandIn.Available = a[1] == "on";
                    break;
                case "quit":
                    Quit = true;
                    break;
                default:
                    throw new HostError("unknown command " + a[0]);
            }
        }

        static string[] Need(string[] a, int n)
        {
            if (a.Length < n) throw new HostError(a[0] + ": missing arguments");
            return a;
        }

        static float F(string s)
        {
            return float.Parse(s, CultureInfo.InvariantCulture);
        }

        // S seconds of real time at 60 frames a second.
        public void Wait(float seconds)
        {
            // For example, 0.5 s gives 30 frames and 0.01 s rounds 0.6 up to 1, while 0.005 s
            // rounds 0.3 to 0 and runs nothing.
            int frames = (int)Math.Round(seconds * 60);
            for (int i = 0; i < frames; i++) EngineHost.Frame(1 / 60f);
        }

        // NGUI's click: pointer on the object, OnPress(true), one frame with the button held, OnPress(false), OnClick.
        void Click(GameObject go)
        {
            Pointer(go);
            EngineHost.SetMouseButton(0, true);
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            // One frame passes with the button held, so per-frame code sees the press before it is
            // released.
            EngineHost.Frame(1 / 60f);
            // NGUI tells of the release before the click (MenuStartPress relies on it).
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            EngineHost.SetMouseButton(0, false);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }

        static void Pointer(GameObject go)
        {
            Camera cam = Camera.main;
            // With a main camera the object's world position is projected to the screen; without
            // one the pointer goes to the screen centre.
            Vector3 p = cam != null ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
            Input.mousePosition = new Vector3(p.x, p.y, 0);
        }

        // The active scene object named NAME, or matched by the end of its path (A/B).
        public GameObject Find(string path)
        {
            string[] parts = path.Split('/');
            foreach (GameObject go in EngineHost.SceneObjects)
            {
                // Inactive objects count as absent, so hidden objects cannot be clicked or
                // pressed.
                if (!go.activeInHierarchy) continue;
                Transform t = go.transform;
                int i = parts.Length - 1;
                // This walks from the object up through its parents, comparing path parts from the
                // last. "Btns/ResetBtn" matches a ResetBtn whose parent is Btns, and ancestors
                // above the path are not checked. The first match in SceneObjects order wins.
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0) return go;
            }
            throw new HostError("no active object " + path);
        }

        bool Exists(string[] a, bool cell)
        {
            // Reuses the lookups and turns their HostError into false; other exceptions still
            // propagate.
            try { if (cell) Cell(a); else Find(a[1]); return true; }
            catch (HostError) { return false; }
        }

        // The SmallBtnItem of level cell (X, Y): grid cell (X+13, Y+13).
        GameObject Cell(string[] a)
        {
            // "tap 0 0" looks for posX 13, posY 13. A word that is not an integer throws
            // FormatException, which Run prints in full.
            int x = int.Parse(a[1]) + 13, y = int.Parse(a[2]) + 13;
            foreach (GameObject go in EngineHost.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                SmallBtnItem sb = go.GetComponent<SmallBtnItem>();
                if (sb != null && sb.posX == x && sb.posY == y) return go;
            }
            throw new HostError("no grid cell " + a[1] + " " + a[2]);
        }

        public void Show()
        {
            string scene = EngineHost.ActiveScene;
            GameManager gm = GameManager.GetInstance();
            GateControl gate = scene == "LoveMachine" ? UnityEngine.Object.FindObjectOfType<GateControl>() : null;
            MenuControl menu = scene == "Menu" ? UnityEngine.Object.FindObjectOfType<MenuControl>() : null;
            StringBuilder head = new StringBuilder("scene=" + scene);
            if (menu != null)
            {
                // The menu's gate is the chosen button's (the one Start starts), before that GameManager's.
                int chosen = gm.curGateIndex;
                // If several buttons are chosen the last one in the array wins; if none is, the
                // GameManager's index stays.
                foreach (MenuBtnControl b in menu.menuBtnControls) if (b != null && b.isChoose) chosen = b.curIndex;
                head.Append(" gate=" + chosen + " canClick=" + B(menu.isCanClick));
            }
            if (gate != null)
            {
                head.Append(" gate=" + gm.curGateIndex + " stage=" + gm.jieDuanBig + " canClick=" + B(gate.isCanClick));
                // Prints "-" while the gate has no step eye.
                head.Append(" steps=" + (gate.timeEyeControl != null ? gate.timeEyeControl.curHaveStepNum.ToString() : "-"));
                head.Append(" hand=" + gate.chooseDirValue);
            }
            Print(head.ToString());
            if (gate != null) foreach (string row in Board(gate)) Print(row);
            foreach (GameObject go in EngineHost.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                UILabel label = go.GetComponent<UILabel>();
                // Newlines are escaped so each label stays on one output line, and null text
                // prints as empty.
                if (label != null) Print("label " + go.name + ": " + (label.text ?? "").Replace("\n", "\\n"));
            }
            foreach (GameObject go in EngineHost.SceneObjects)
                if (go.activeInHierarchy && go.GetComponent<BoxCollider>() != null && go.GetComponent<SmallBtnItem>() == null) Print("button " + go.name);
        }

        static string B(bool b)
        {
            // Lowercase on purpose, unlike bool.ToString, which gives "True".
            return b ? "true" : "false";
        }

        // Level cells x 0..15, y 0..17 (grid x+13, y+13), one row a line.
        static IEnumerable<string> Board(GateControl gate)
        {
            // Key gx*100+gy is unique while both stay below 100; for example, cell (15, 20)
            // becomes 1520.
            Dictionary<int, char> arms = new Dictionary<int, char>();
            Mark(arms, gate.leftArmList, 'L', 'l');
            Mark(arms, gate.rightArmList, 'R', 'r');
            for (int y = 0; y < 18; y++)
            {
                StringBuilder row = new StringBuilder();
                for (int x = 0; x < 16; x++)
                {
                    int gx = x + 13, gy = y + 13;
                    char c;
                    // Arm marks take precedence over the grid contents under them.
                    if (!arms.TryGetValue(gx * 100 + gy, out c))
                    {
                        switch (gate.gridArrray[gx, gy])
                        {
                            case GateControl.SPACE: c = '.'; break;
                            case GateControl.OBSTACLE: c = '#'; break;
                            case GateControl.THORN: c = '^'; break;
                            case GateControl.BUBBLE: c = 'o'; break;
                            case GateControl.GEAR: c = '*'; break;
                            case GateControl.HEART: c = 'H'; break;
                            // '?' marks any grid value not listed above.
                            default: c = '?'; break;
                        }
                    }
                    row.Append(c);
                }
                yield return row.ToString();
            }
        }

        // The hand is the list's last node, the arm pieces the nodes before it.
        static void Mark(Dictionary<int, char> arms, List<NodeStruct> list, char hand, char piece)
        {
            if (list == null) return;
            // Writes in list order, so the last node gets the hand letter. The right list is
            // marked after the left, so on a shared cell the right side's letter remains.
            for (int i = 0; i < list.Count; i++) arms[list[i].x * 100 + list[i].y] = i == list.Count - 1 ? hand : piece;
        }
    }
}
