// The game scene's board prefabs in code, as the editor would have saved them: Gate_1..Gate_26 (built from
// their level sheet the first time one is loaded), the figures and clouds of the hands, the arm pieces,
// the grid cells and step markers, the step eye, the choose button, and the art-only effects.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Register records factories only, so nothing is built until a path is loaded. Gate_N's
    /// factory reads ReadGameConstantInfo.allDataList when it runs, so that list must be filled
    /// before any gate prefab loads. Sub is public for use by other files.
    /// </summary>
    static class GamePrefabs
    {
        // The eight level colours, spread over the 26 gates in runs.
        public static readonly string[] Colors = { "c", "ch", "h", "j", "l", "v", "z", "hj" };

        // The board (GateControl.objParent) in the gate's frame, and the hearts' holder, whose origin
        // is where the step eye shows (top centre).
        const float BoardX = 0f, BoardY = 0f;
        /// <summary>
        /// Offsets for HeartParent inside the board: with the board at the origin it sits at (70,
        /// 540) in the gate's frame.
        /// </summary>
        const float EyeX = 70f, EyeY = 540f;

        public static void Register()
        {
            for (int g = 0; g < 26; g++)
            {
                // A for loop shares one variable across iterations, so this copy is needed;
                // without it every factory would see g after the loop, 26, and read past the
                // sheets.
                int gate = g;
                Build.Prefab("Gate_" + (g + 1), () => Gate(gate));
            }

            // Figures (with their Animator) and clouds of the hands, by colour group as HandControl names them.
            foreach (string c in new[] { "c-ch-j", "h", "l-z", "v" })
                foreach (string side in new[] { "z", "y" })
                {
                    // Eight names such as "angela_c-ch-j_z" and "angela_v_y", each with an
                    // Animator and the marker component.
                    string name = "angela_" + c + "_" + side;
                    Build.Prefab("angela/" + name, () =>
                    {
                        GameObject go = Build.Obj(name);
                        go.AddComponent<UISprite>().spriteName = name;
                        go.AddComponent<Animator>();
                        go.AddComponent<DonghuaMingChengBiaoJi>();
                        return go;
                    });
                }
            // Seven colours, without "hj". Each gets "yun/angela2_yun-c" at alpha 0 and
            // "yun/yun-an/angela2_yun-c-an" at alpha 1.
            foreach (string c in new[] { "c", "ch", "h", "j", "l", "v", "z" })
            {
                string name = "angela2_yun-" + c;
                Build.Prefab("yun/" + name, () => Cloud(name, 0f));
                Build.Prefab("yun/yun-an/" + name + "-an", () => Cloud(name + "-an", 1f));
            }

            // Arm pieces and the chosen hand's marker.
            foreach (string n in new[] { "objArm", "objArmBent", "objArmStart", "objArmStartBent", "ObjWeiBa" })
            {
                // Captured per iteration, so each prefab keeps its own name and sprite.
                string name = n;
                Build.Prefab("weiji/" + name, () =>
                {
                    GameObject go = Build.Obj(name);
                    go.AddComponent<UISprite>().spriteName = name;
                    return go;
                });
            }

            // A grid cell (BgSmallBtnControl sizes it) and the long press's step markers.
            Build.Prefab("bgSmallBtn/SmallBtn", () =>
            {
                GameObject go = Build.Obj("SmallBtn");
                go.AddComponent<UIWidget>();
                go.AddComponent<BoxCollider>();
                // SmallBtnItem is what CommandRunner.Cell finds through its posX and posY, and it
                // keeps these cells out of the `show` button list.
                go.AddComponent<SmallBtnItem>();
                return go;
            });
            foreach (string n in new[] { "ObjStepBtn", "ObjStepDesBtn" })
            {
                string name = n;
                Build.Prefab("bgSmallBtn/" + name, () =>
                {
                    GameObject go = Build.Obj(name);
                    go.AddComponent<UISprite>().spriteName = name;
                    return go;
                });
            }

            // Both prefabs are built by the static methods at the end of this class.
            Build.Prefab("timeEye/ObjTimeEye", TimeEye);
            Build.Prefab("chooseBtn/ObjChooseBtn", ChooseBtn);

            // Four fixed paths, two per colour (16) and four load effects: 24 empty placeholders.
            List<string> blanks = new List<string> { "bgSmallBtn/TriggerBtn", "chooseBtn/ObjChooseBtnEffect",
                "chooseBtn/ObjChooseAngelaEffect", "winEffect/fanxing" };
            foreach (string c in Colors)
            {
                blanks.Add("winEffect/xingZhuan-" + c);
                blanks.Add("winEffect/yueZhuan-" + c);
            }
            for (int i = 1; i <= 4; i++) blanks.Add("LoadEffect_" + i);
            Build.Blank(blanks.ToArray());
        }

        static GameObject Cloud(string name, float alpha)
        {
            GameObject go = Build.Obj(name);
            // The alpha argument is the only difference between the plain and "-an" variants.
            go.AddComponent<UIPanel>().alpha = alpha;
            Build.Add<UISprite>(go, "Yun").spriteName = name;
            return go;
        }

        // Gate_N for gate index g: the pieces of sheet g where the sheet puts them.
        static GameObject Gate(int g)
        {
            // The gate's sheet, each entry a level cell (x, y) and a value. An index past the
            // loaded sheets throws here.
            List<DataStruct> sheet = ReadGameConstantInfo.allDataList[g];
            GameObject root = Build.Obj("Gate_" + (g + 1));
            GateControl gc = root.AddComponent<GateControl>();
            gc.ArmWidth = 75f;
            // Integer division spreads the 8 colours over 26 gates. Gates 0–3 give 0 ("c"), gate 4
            // gives 32/26 = 1 ("ch"), and gate 25 gives 200/26 = 7 ("hj"); runs are 3 or 4 gates
            // long.
            gc.color = Colors[g * Colors.Length / 26];
            gc.leftStartDir = MoveDir.UP;
            gc.rightStartDir = MoveDir.UP;
            gc.objGearList = new List<PostionStruct>();
            // Both lists start empty and are filled from the sheet below, in sheet order.
            gc.objBubbleList = new List<PostionStruct>();

            // The night sky behind, with its stars.
            GameObject sky = Build.Obj("YeKong", root);
            Build.Add<UISprite>(sky, "NightSky").spriteName = "yekong_" + gc.color;
            for (int i = 0; i < 3; i++)
            {
                // Three stars at x −250, 0 and 250, at y 470, 410, 470, starting 0.5 s apart.
                StarControl star = Build.Add<StarControl>(sky, "SkyStar_" + i, -250 + i * 250, 470 - (i % 2) * 60);
                star.bgSprite = Build.Add<UISprite>(star.gameObject, "SkyStarSprite");
                star.waitTime = 0.5f * i;
            }
            gc.objYeKongParent = sky;

            // The buildings below the board: each answers the move's ClickShine with one pulse.
            GameObject town = Build.Obj("JianZhu", root, 0, -560);
            for (int i = 0; i < 3; i++)
            {
                GameObject b = Build.Obj("Building_" + i, town, -220 + i * 220, 0);
                b.AddComponent<UISprite>().spriteName = "jianzhu_" + i;
                // Same pulse as the menu hill's lights: one swell to 1.03–1.08 and back.
                PosScaleRotateAlphaChangeSubsection sub = Sub(b);
                sub.isChangeYiLun = true;
                sub.isScale = true;
                sub.isYueShuBiLi = true;
                sub.scaleX_Min = sub.scaleY_Min = 1.03f;
                sub.scaleX_Max = sub.scaleY_Max = 1.08f;
                sub.scaleDurTime_Go_Min = 0.15f; sub.scaleDurTime_Go_Max = 0.2f;
                sub.scaleDurTime_Back_Min = 0.25f; sub.scaleDurTime_Back_Max = 0.3f;
            }
            gc.objZhenTiJianZhuParent = town;

            // The board: hands, hearts, gears, bubbles, obstacles and thorns on their cells; the grid net.
            GameObject board = Build.Obj("Board", root, BoardX, BoardY);
            gc.objParent = board;
            // HeartParent's local position is the eye point minus the board's, so it sits at the
            // eye whatever BoardX and BoardY are.
            GameObject heartParent = Build.Obj("HeartParent", board, EyeX - BoardX, EyeY - BoardY);
            List<DataStruct> hearts = new List<DataStruct>(), hands = new List<DataStruct>();
            foreach (DataStruct d in sheet)
            {
                // Level cell (x, y) is grid cell (x+13, y+13); the returned position becomes the
                // piece's local position under the board.
                Vector3 p = gc.CalculatePosByArray(d.x + 13, d.y + 13);
                // A suffix such as "_3_5" keeps names unique per cell.
                string at = "_" + d.x + "_" + d.y;
                // Hearts and hands are only collected here; the hearts are placed after sorting.
                if (d.value == GateControl.HEART) hearts.Add(d);
                else if (d.value == GateControl.HAND) hands.Add(d);
                else if (d.value == GateControl.GEAR || d.value == GateControl.BUBBLE)
                {
                    bool gear = d.value == GateControl.GEAR;
                    GameObject o = Build.Obj((gear ? "Gear" : "Bubble") + at, board, p.x, p.y);
                    o.AddComponent<UISprite>().spriteName = gear ? "chilun" : "paopao";
                    PostionStruct ps = o.AddComponent<PostionStruct>();
                    ps.posX = d.x;
                    ps.posY = d.y;
                    if (gear) gc.objGearList.Add(ps);
                    else
                    {
                        gc.objBubbleList.Add(ps);
                        Burst(o);
                    }
                    // Gears and bubbles start inactive, and GateControl reaches them through its
                    // two lists.
                    o.SetActive(false);
                }
                else if (d.value == GateControl.OBSTACLE)
                {
                    ObstacleControl oc = Build.Add<ObstacleControl>(board, "Obstacle" + at, p.x, p.y);
                    oc.sprite = oc.gameObject.AddComponent<UISprite>();
                    oc.starName = "xing";
                    oc.moonName = "yue";
                    oc.loseStarName = "yunxing";
                    oc.loseMoonName = "yunyue";
                    // Alternates in a checkerboard: (2, 4) has an even sum and gets a star, (2, 3)
                    // gets a moon.
                    oc.sprite.spriteName = (d.x + d.y) % 2 == 0 ? oc.starName : oc.moonName;
                    oc.posX = d.x;
                    oc.posY = d.y;
                }
                else if (d.value == GateControl.THORN)
                    Build.Add<UISprite>(board, "Thorn" + at, p.x, p.y).spriteName = "ci";
            }

            // GateControl takes hearts and hands column by column: the first found is heart 1 / the left hand.
            hearts.Sort(ByColumn);
            hands.Sort(ByColumn);
            GameObject[] heartObjs = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // With fewer than two hearts in the sheet the missing one gets Vector3.zero, and
                // hearts past the second are ignored.
                Vector3 p = i < hearts.Count ? gc.CalculatePosByArray(hearts[i].x + 13, hearts[i].y + 13) : Vector3.zero;
                // Subtracting HeartParent's offset puts each heart over its cell in board space: a
                // cell at (100, 200) gives local (30, −340).
                GameObject h = Build.Obj("Heart_" + (i + 1), heartParent, p.x - heartParent.transform.localPosition.x,
                    p.y - heartParent.transform.localPosition.y);
                h.AddComponent<UISprite>().spriteName = i == 0 ? "xing_heart" : "yue_heart";
                // Each heart gets an empty child named "offset".
                Build.Obj("offset", h);
                h.SetActive(false);
                heartObjs[i] = h;
            }
            gc.objHeart_1 = heartObjs[0];
            gc.objHeart_2 = heartObjs[1];

            GameObject net = Build.Obj("gridNet", board);
            net.AddComponent<UISprite>().spriteName = "gridNet";
            // The net starts hidden; the GridBtn below calls gc.ShowGridNet.
            net.SetActive(false);
            gc.gridNet = net;

            // The buttons and gauges (BtnsControl puts pre/next/reset/menu where they belong in its Start).
            GameObject btnsObj = Build.Obj("Btns", root);
            BtnsControl btns = btnsObj.AddComponent<BtnsControl>();
            btns.gateControl = gc;
            // The number picks the sprite, "pre" or "next", and becomes anniuBianHao.
            btns.preBtn = PreNext("PreBtn", btnsObj, btns, "Click_PreLesson", 1);
            btns.nextBtn = PreNext("NextBtn", btnsObj, btns, "Click_NextLesson", 2);
            btns.resetBtn = Build.Button("ResetBtn", btnsObj, btns, "Click_Restart");
            btns.resetBtn.AddComponent<UISprite>().spriteName = "reset";
            // The object named "MenuBtn" here is showGridBtn and calls Click_ShowGrid, so `click
            // MenuBtn` in the game scene reaches it.
            btns.showGridBtn = Build.Button("MenuBtn", btnsObj, btns, "Click_ShowGrid");
            btns.showGridBtn.AddComponent<UISprite>().spriteName = "menu";
            Build.Button("GridBtn", btnsObj, gc, "ShowGridNet", -264, -510).AddComponent<UISprite>().spriteName = "grid";

            for (int i = 0; i < 2; i++)
            {
                bool left = i == 0;
                string side = left ? "Left" : "Right";
                // Left-side pieces stand at x −250, right-side ones at x 250.
                float x = left ? -250 : 250;

                ClockControl clock = Build.Add<ClockControl>(btnsObj, "Clock" + side, x, 420);
                clock.isLeft = left;
                clock.objMinute = Build.Add<UISprite>(clock.gameObject, "Minute").gameObject;
                clock.objHour = Build.Add<UISprite>(clock.gameObject, "Hour").gameObject;

                // The step bar of each side, and its highlight (isAn), shown only while that side is chosen.
                for (int an = 0; an < 2; an++)
                {
                    // Two bars per side, "StepsLeft" and "StepsLeftAn", both at (x, 360); they
                    // differ only in isAn.
                    StepsControl steps = Build.Add<StepsControl>(btnsObj, "Steps" + side + (an == 1 ? "An" : ""), x, 360);
                    steps.gateControl = gc;
                    steps.isleft = left;
                    steps.isAn = an == 1;
                    steps.stepPanel = steps.gameObject.AddComponent<UIPanel>();
                    steps.heObj = Build.Add<UISprite>(steps.gameObject, "StepsHe").gameObject;
                }

                // The arm beside each clock: a click chooses that hand.
                ArmControl arm = Build.Add<ArmControl>(btnsObj, "Arm" + side + "Pieces", x, 300);
                // The click target is a child object "ArmLeft" or "ArmRight", while ArmControl
                // sits on the parent "…Pieces" object.
                Build.Button("Arm" + side, arm.gameObject, arm, "ClickArm");
                arm.gateControl = gc;
                arm.btnControl = btns;
                arm.isLeft = left;
                arm.trangles = new GameObject[6];
                for (int t = 0; t < 6; t++)
                    arm.trangles[t] = Build.Add<UISprite>(arm.gameObject, "Triangle_" + t, -40 + t * 16, 0).gameObject;
            }

            // The two hands (placed on their cells by GateControl), each with the holder of its figure.
            for (int i = 0; i < 2; i++)
            {
                HandControl hand = Build.Add<HandControl>(board, i == 0 ? "HandLeft" : "HandRight");
                // The collider makes the hand hit-testable, and `show` lists it as a button while
                // it is active.
                hand.gameObject.AddComponent<BoxCollider>();
                hand.isLeft = i == 0;
                hand.btnControl = btns;
                hand.angelDir = MoveDir.UP;
                hand.angelaOffSet = Build.Obj("AngelaOffset", hand.gameObject);
                // Both hands start inactive at the board origin.
                hand.gameObject.SetActive(false);
                if (i == 0) gc.handControlLeft = hand;
                else gc.handControlRight = hand;
            }
            return root;
        }

        static int ByColumn(DataStruct a, DataStruct b)
        {
            // Orders by x, then by y: (1, 5) comes before (2, 0), and (1, 2) before (1, 5).
            return a.x != b.x ? a.x.CompareTo(b.x) : a.y.CompareTo(b.y);
        }

        // A bubble's burst, played on the ClickShine sent after it is pushed into a thorn: it swells and fades for good.
        static void Burst(GameObject o)
        {
            PosScaleRotateAlphaChangeOneRound one = o.AddComponent<PosScaleRotateAlphaChangeOneRound>();
            one.moveAnCurve = new AnimationCurve();
            one.scaleAnCurve = new AnimationCurve();
            one.rotateAnCurve = new AnimationCurve();
            one.alphaAnCurve = new AnimationCurve();
            one.colorAnCurve = new AnimationCurve();
            one.isScale = true;
            one.scaleX_Min = one.scaleY_Min = 1.4f;
            one.scaleX_Max = one.scaleY_Max = 1.6f;
            one.scaleDurTime_Go_Min = 0.2f; one.scaleDurTime_Go_Max = 0.3f;
            // The back phases wait 999 seconds, so after the swell and fade the bubble stays large
            // and faded for the rest of any normal session.
            one.scaleDelay_Back_Min = one.scaleDelay_Back_Max = 999f;
            one.isAlpha = true;
            one.alphaDurTime_Go_Min = 0.2f; one.alphaDurTime_Go_Max = 0.3f;
            one.alphaDelay_Back_Min = one.alphaDelay_Back_Max = 999f;
        }

        // A PosScaleRotateAlphaChangeSubsection with its (empty) curves, as the inspector saves them.
        public static PosScaleRotateAlphaChangeSubsection Sub(GameObject go)
        {
            // Empty curves as the inspector saves them; callers set the effect's flags and ranges.
            PosScaleRotateAlphaChangeSubsection sub = go.AddComponent<PosScaleRotateAlphaChangeSubsection>();
            sub.moveAnCurve = new AnimationCurve();
            sub.scaleAnCurve = new AnimationCurve();
            sub.rotateAnCurve = new AnimationCurve();
            sub.alphaAnCurve = new AnimationCurve();
            sub.colorAnCurve = new AnimationCurve();
            return sub;
        }

        // Previous (1) / next (2) gate button: once enabled it breathes (scale), then glows (alpha), from its
        // PreNextBtnPsraChangeGroup chain; PsraChangeGroup holds the template the editor action copies.
        static GameObject PreNext(string name, GameObject parent, BtnsControl btns, string method, int number)
        {
            GameObject go = Build.Button(name, parent, btns, method);
            go.AddComponent<UISprite>().spriteName = number == 1 ? "pre" : "next";
            // The chain steps and waitTimeGroup pair by index: wait 0.5 s, then breathe; wait 4 s,
            // then glow.
            PreNextBtnPsraChangeGroup group = go.AddComponent<PreNextBtnPsraChangeGroup>();
            group.anniuBianHao = number;
            PsraStruct breathe = Psra();
            breathe.isScale = true;
            breathe.scaleX_Min = breathe.scaleY_Min = 1.05f;
            breathe.scaleX_Max = breathe.scaleY_Max = 1.1f;
            breathe.scaleDurTime_Go_Min = breathe.scaleDurTime_Back_Min = 0.8f;
            breathe.scaleDurTime_Go_Max = breathe.scaleDurTime_Back_Max = 1f;
            PsraStruct glow = Psra();
            glow.isAlpha = true;
            glow.alpha_Min = 0.6f;
            glow.alpha_Max = 0.8f;
            glow.alphaDurTime_Go_Min = glow.alphaDurTime_Back_Min = 0.6f;
            glow.alphaDurTime_Go_Max = glow.alphaDurTime_Back_Max = 0.9f;
            group.psraGroup = new[] { breathe, glow };
            group.waitTimeGroup = new[] { 0.5f, 4f };

            PsraStruct template = Psra();
            template.isScale = true;
            template.scaleX_Min = template.scaleY_Min = 1.1f;
            template.scaleX_Max = template.scaleY_Max = 1.2f;
            template.scaleDurTime_Go_Min = template.scaleDurTime_Back_Min = 0.5f;
            template.scaleDurTime_Go_Max = template.scaleDurTime_Back_Max = 0.7f;
            // A separate one-step template of 1.1–1.2 scale, held by PsraChangeGroup.
            go.AddComponent<PsraChangeGroup>().psraGroup = new[] { template };
            return go;
        }

        static PsraStruct Psra()
        {
            PsraStruct p = new PsraStruct();
            // Empty curves, as in Sub, so no curve field is left null.
            p.moveAnCurve = new AnimationCurve();
            p.scaleAnCurve = new AnimationCurve();
            p.rotateAnCurve = new AnimationCurve();
            p.alphaAnCurve = new AnimationCurve();
            p.colorAnCurve = new AnimationCurve();
            return p;
        }

        // The step eye: its sprite stage and the steps left; the budget of each gate from the level data.
        static GameObject TimeEye()
        {
            GameObject go = Build.Obj("ObjTimeEye");
            go.AddComponent<UIPanel>();
            TimeEyeControl eye = go.AddComponent<TimeEyeControl>();
            eye.eyeSprite = Build.Add<UISprite>(go, "Eye");
            eye.eyeSprite.spriteName = "yan180";
            eye.timeLabel = Build.Add<UILabel>(go, "StepsLabel", 0, -60);
            // Clone gives each eye its own array, so changes to moveStepNums never reach
            // Levels.MoveStepNums or other gates.
            eye.moveStepNums = (int[])Levels.MoveStepNums.Clone();
            return go;
        }

        // The choose button at the bottom centre: a click switches hands; the backgrounds and shines show the side.
        static GameObject ChooseBtn()
        {
            GameObject go = Build.Obj("ObjChooseBtn");
            go.AddComponent<UIPanel>();
            ChooseAngelaBtnControl cb = go.AddComponent<ChooseAngelaBtnControl>();
            // The button sits at −594 inside the prefab's panel, and its click calls
            // ClickChooseBtn.
            GameObject btn = Build.Button("ChooseBtn", go, cb, "ClickChooseBtn", 0, -594);
            btn.AddComponent<UISprite>().spriteName = "choose";
            cb.leftBg = Build.Add<UISprite>(btn, "ChooseLeftBg").gameObject;
            cb.righBg = Build.Add<UISprite>(btn, "ChooseRightBg").gameObject;
            cb.winBg = Build.Add<UISprite>(btn, "ChooseWinBg").gameObject;
            cb.loseBg = Build.Add<UISprite>(btn, "ChooseLoseBg").gameObject;
            // The shines sit 60 units left and right of the button centre; the backgrounds stay
            // centred.
            cb.leftShine = Build.Add<UISprite>(btn, "ChooseLeftShine", -60, 0).gameObject;
            cb.rightShine = Build.Add<UISprite>(btn, "ChooseRightShine", 60, 0).gameObject;
            // An empty holder for effects, handed to the control as objParent.
            cb.objParent = Build.Obj("ChooseEffectParent", btn);
            return go;
        }
    }
}
