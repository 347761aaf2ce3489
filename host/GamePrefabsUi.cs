// The game scene's guide and pop-up prefabs in code, as the editor would have saved them: the tap and
// long-press markers, the hints of gates 2-26, the hint offer / no-ads / continue pop-ups of each colour,
// the watch-ads pop-up, the screenshot view with its score labels, and the level's child menu.
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    static class GamePrefabsUi
    {
        /// <summary>
        /// Each Build.Prefab call pairs a resource path with a builder delegate. The lambdas and
        /// method groups here run only when invoked, so registering builds nothing yet.
        /// </summary>
        public static void Register()
        {
            Build.Prefab("yindao/dianji_z", () => TapMarker("dianji_z"));
            Build.Prefab("yindao/dianji_y", () => TapMarker("dianji_y"));
            Build.Prefab("yindao/dianji_h", HoldMarker);
            // Loops n = 2..26, which gives 25 hint prefabs. For example, n = 2 maps to gate index
            // 1, and its hint "R R R" becomes three single right taps.
            for (int n = 2; n <= 26; n++)
            {
                // Each lambda captures this per-iteration local. Capturing the for variable n
                // instead would leave every builder seeing its final value, 27.
                int gate = n - 1;
                // For n = 5, the path is yindao/TiShis/TiShi_5, the object is named TiShi_5, and
                // it carries the hint of gate index 4.
                Build.Prefab("yindao/TiShis/TiShi_" + n, () =>
                {
                    GameObject go = Build.Obj("TiShi_" + (gate + 1));
                    TiShiData data = go.AddComponent<TiShiData>();
                    data.tishiList = new List<TiShiDataStruct>();
                    Levels.FillHint(data, gate);
                    return go;
                });
            }

            // Pop-ups by colour group, as GateControl and TiShiData name them; gate index 1 has its own hint offer.
            Build.Prefab("yindao/TiShiPopUp/ObjPopUpGuide-kts-c", () => HintOffer("ObjPopUpGuide-kts-c", "Take a hint?"));
            // The six groups give eighteen prefabs, three per group, in addition to the kts-c
            // offer above.
            foreach (string c in new[] { "c-ch", "j-hj", "h", "l", "v", "z" })
            {
                // These names are locals of the loop body, so each of the three lambdas keeps its
                // own group's name. For c = "h", the hint offer is registered at
                // yindao/TiShiPopUp/hts/ObjPopUpGuide-hts-h.
                string hts = "ObjPopUpGuide-hts-" + c, wts = "ObjPopUpGuide-wts-" + c, jts = "ObjPopUpGuide-jts-" + c;
                Build.Prefab("yindao/TiShiPopUp/hts/" + hts, () => HintOffer(hts, "Watch an ad for a hint?"));
                Build.Prefab("yindao/TiShiPopUp/wts/" + wts, () => NoAds(wts));
                Build.Prefab("yindao/TiShiPopUp/jts/" + jts, () => Continue(jts));
            }

            Build.Prefab("watchAds/ObjWatchAds", WatchAds);
            Build.Prefab("captureScreen/ObjCapture", Capture);
            Build.Prefab("captureScreen/ObjShareScoreLabels", () =>
            {
                GameObject go = Build.Obj("ObjShareScoreLabels");
                ShareScoreLabelControl c = go.AddComponent<ShareScoreLabelControl>();
                // The night and score labels share the position (0, 420), and the best label sits
                // 60 lower, at 360.
                c.shareLabel_1 = Build.Add<UILabel>(go, "ShareNight", 0, 420);
                c.shareLabel_2 = Build.Add<UILabel>(go, "ShareScore", 0, 420);
                c.shareLabel_3 = Build.Add<UILabel>(go, "ShareBest", 0, 360);
                return go;
            });
            Build.Prefab("captureScreen/ObjShareScoreLabels_StartLose", () =>
            {
                GameObject go = Build.Obj("ObjShareScoreLabels_StartLose");
                // Unlike ObjShareScoreLabels, the start/lose and win label sets each get their own
                // UIPanel on the root.
                go.AddComponent<UIPanel>();
                ShareScoreStartLoseControl c = go.AddComponent<ShareScoreStartLoseControl>();
                c.curLevel = Build.Add<UILabel>(go, "StartLoseNight", 0, -560);
                c.bestScore = Build.Add<UILabel>(go, "StartLoseBest", 0, -560);
                return go;
            });
            Build.Prefab("captureScreen/ObjShareScoreLabels_Win", () =>
            {
                GameObject go = Build.Obj("ObjShareScoreLabels_Win");
                go.AddComponent<UIPanel>();
                ScoreLabelWinControl c = go.AddComponent<ScoreLabelWinControl>();
                // The win score sits at height 300, and the best score sits 60 below it, at 240.
                c.curScoreLabel = Build.Add<UILabel>(go, "WinScore", 0, 300);
                c.bestScoreLabel = Build.Add<UILabel>(go, "WinBest", 0, 240);
                return go;
            });
            Build.Prefab("menuTwo/ChildMenuPanel", ChildMenu);
        }

        /// <summary>
        /// Every marker, pop-up and menu root in this class starts here, as a new object carrying a
        /// UIPanel.
        /// </summary>
        static GameObject Panel(string name)
        {
            GameObject go = Build.Obj(name);
            go.AddComponent<UIPanel>();
            return go;
        }

        /// <summary>
        /// Adds a label child centred at the given height and sets its text; the label is not
        /// returned.
        /// </summary>
        static void Text(GameObject parent, string name, string text, float y)
        {
            Build.Add<UILabel>(parent, name, 0, y).text = text;
        }

        /// <summary>
        /// Returns the same object it was given. This lets one expression build a new child, give
        /// it a sprite and store it in a field.
        /// </summary>
        static GameObject Sprite(GameObject go, string spriteName)
        {
            go.AddComponent<UISprite>().spriteName = spriteName;
            return go;
        }

        // A tap marker: its rings copied over and over from the two hidden templates; GuideTap takes the tap.
        static GameObject TapMarker(string name)
        {
            GameObject go = Panel(name);
            GuideStepControl step = go.AddComponent<GuideStepControl>();
            step.objQuan_s = Sprite(Build.Obj("Quan_s", go), "quan_s");
            step.objQuan_x = Sprite(Build.Obj("Quan_x", go), "quan_x");
            step.objQuan_s.SetActive(false);
            step.objQuan_x.SetActive(false);
            step.waitTimeAll = 1f;
            // The tap area is a child button whose click goes to ClickEvent on the same
            // GuideStepControl. Its sprite takes the marker's name, so dianji_z shows the sprite
            // dianji_z.
            Sprite(Build.Button("GuideTap", go, step, "ClickEvent"), name);
            return go;
        }

        // The long-press marker: 13 effects lit one after another; GuideHold takes the press (GuideLongPress).
        static GameObject HoldMarker()
        {
            GameObject go = Panel("dianji_h");
            GuideLongPressControl hold = go.AddComponent<GuideLongPressControl>();
            hold.effectObjs = new GameObject[13];
            for (int i = 0; i < 13; i++)
            {
                // Effect i sits at height 10 + 6i: i = 0 is at 10 and i = 12 is at 82, making a
                // column of 13 dots spaced 6 apart.
                hold.effectObjs[i] = Sprite(Build.Obj("HoldEffect_" + i, go, 0, 10 + 6 * i), "dian");
                hold.effectObjs[i].SetActive(false);
            }
            // No click target or method is passed for this button.
            Sprite(Build.Button("GuideHold", go, null, null), "dianji_h").AddComponent<GuideLongPress>();
            return go;
        }

        // Hint offer: Yes shows an ad and reloads with the hint, No reloads.
        static GameObject HintOffer(string name, string question)
        {
            // The kts-c offer and all six hts offers share this builder; only the root name and
            // the question text differ.
            GameObject go = Panel(name);
            TiShiChoosePopUpConrol c = go.AddComponent<TiShiChoosePopUpConrol>();
            Text(go, "HintText", question, 120);
            // Yes sits left at x -120 and No sits right at x 120, both 80 below centre, with the
            // question above them at 120.
            Sprite(Build.Button("HintYes", go, c, "ClickOnYes", -120, -80), "yes");
            Sprite(Build.Button("HintNo", go, c, "ClickOnNo", 120, -80), "no");
            return go;
        }

        // No ad ready: OK closes; four quick taps on the hidden spot give the hint anyway.
        static GameObject NoAds(string name)
        {
            GameObject go = Panel(name);
            TiShiNoAdsPopUpControl c = go.AddComponent<TiShiNoAdsPopUpControl>();
            Text(go, "NoAdsText", "No ad is ready now", 120);
            Sprite(Build.Button("NoAdsOk", go, c, "ClickOnYes", 0, -80), "ok");
            // The spot is a button with no click target, placed at (300, 600). It gets a UIWidget,
            // and the TiShiHouMengControl on it is handed this pop-up's control to act on.
            GameObject spot = Build.Button("NoAdsSpot", go, null, null, 300, 600);
            spot.AddComponent<UIWidget>();
            spot.AddComponent<TiShiHouMengControl>().tiShiNoAdControl = c;
            return go;
        }

        // Continue the hint: Yes shows an ad and plays the next part, No ends the hint.
        static GameObject Continue(string name)
        {
            GameObject go = Panel(name);
            // Built like the hint offer but with its own control type and texts. Yes and No call
            // the same-named methods, ClickOnYes and ClickOnNo.
            TiShiJiXuPopUpControl c = go.AddComponent<TiShiJiXuPopUpControl>();
            Text(go, "ContinueText", "Watch an ad for the rest of the hint?", 120);
            Sprite(Build.Button("ContinueYes", go, c, "ClickOnYes", -120, -80), "yes");
            Sprite(Build.Button("ContinueNo", go, c, "ClickOnNo", 120, -80), "no");
            return go;
        }

        // More steps for an ad; the left-top button shows or hides the tip.
        static GameObject WatchAds()
        {
            GameObject go = Panel("ObjWatchAds");
            WatchAdsControl c = go.AddComponent<WatchAdsControl>();
            Sprite(Build.Button("AdsWatch", go, c, "ClickOnAds", 0, -300), "watch");
            Sprite(Build.Button("AdsClose", go, c, "ClickClose", 120, -300), "close");
            // The left-top button and its open image share the point (-320, 600). The open image
            // and the tip label both start inactive.
            Sprite(Build.Button("AdsLeftTop", go, c, "ClickLeftTopBtn", -320, 600), "lefttop");
            c.objLeftTop = Sprite(Build.Obj("AdsLeftTopOpen", go, -320, 600), "lefttop_open");
            c.objTips = Build.Obj("AdsTips", go, -200, 560);
            c.objTips.AddComponent<UILabel>().text = "Watch an ad for more steps";
            c.objLeftTop.SetActive(false);
            c.objTips.SetActive(false);
            return go;
        }

        // The screenshot view: the shot at 90 %, then its frame and buttons; OK saves, the share buttons write the shared file.
        static GameObject Capture()
        {
            GameObject go = Panel("ObjCapture");
            CaptureScreenControl c = go.AddComponent<CaptureScreenControl>();
            // The shot texture and its frame share the point (0, 60), and both start inactive.
            c.image = Build.Add<UITexture>(go, "CaptureShot", 0, 60);
            c.image.gameObject.SetActive(false);
            c.objCapturePic = Sprite(Build.Obj("CapturePic", go, 0, 60), "capture_frame");
            c.objCapturePic.SetActive(false);
            // All six buttons are children of CaptureBtns, so deactivating it, as done below,
            // hides them together. The share row sits 90 above OK and Cancel.
            c.objBtn = Build.Obj("CaptureBtns", go, 0, -560);
            Sprite(Build.Button("CaptureOk", c.objBtn, c, "ClickOnOK", 120, 0), "ok");
            Sprite(Build.Button("CaptureCancel", c.objBtn, c, "ClickOnCancel", -120, 0), "cancel");
            Sprite(Build.Button("ShareWeiBo", c.objBtn, c, "ShareWeiBo", -240, 90), "weibo");
            Sprite(Build.Button("ShareWeChat", c.objBtn, c, "ShareWeChat", -80, 90), "wechat");
            Sprite(Build.Button("ShareMoments", c.objBtn, c, "ShareWeChatMoments", 80, 90), "moments");
            Sprite(Build.Button("ShareFacebook", c.objBtn, c, "ShareFaceBook", 240, 90), "facebook");
            c.objBtn.SetActive(false);
            c.noInstallLabel = Build.Add<UILabel>(go, "NoInstallLabel", 0, -480);
            c.noInstallLabel.text = "The app to share with is not installed";
            return go;
        }

        // The level's menu: two doors that close on the space tap (ClickShine), sound, back and capture.
        static GameObject ChildMenu()
        {
            GameObject go = Panel("ChildMenuPanel");
            ChildMenuControl c = go.AddComponent<ChildMenuControl>();
            // ClickSpace on the menu control is sent from this button, which also gets a UIWidget.
            Build.Button("MenuSpace", go, c, "ClickSpace").AddComponent<UIWidget>();
            // Builds two doors. For i = 0, DoorLeft is placed at x -190 with moveX set to -380.
            // For i = 1, DoorRight is placed at 190 with moveX set to 380. Both use a go duration
            // of 1.2.
            for (int i = 0; i < 2; i++)
            {
                GameObject door = Sprite(Build.Obj(i == 0 ? "DoorLeft" : "DoorRight", go, i == 0 ? -190 : 190, 0), "door");
                PosScaleRotateAlphaChangeSubsection sub = GamePrefabs.Sub(door);
                sub.isChangeYiLun = true;
                sub.isMove = true;
                sub.moveX_Min = sub.moveX_Max = i == 0 ? -380 : 380;
                sub.moveDurTime_Go_Min = sub.moveDurTime_Go_Max = 1.2f;
                sub.moveDelay_Back_Min = sub.moveDelay_Back_Max = 999f;
            }
            GameObject voice = Sprite(Build.Button("MenuVoice", go, c, "ClickVoice", 0, 150), "voice");
            // The sound-off image is a child of the sound button, so it moves with the button and
            // is hidden whenever the button is.
            c.objVoiceClose = Sprite(Build.Obj("VoiceOff", voice), "voice_off");
            Sprite(Build.Button("MenuBack", go, c, "ClickBack", 0, 0), "back");
            Sprite(Build.Button("MenuCapture", go, c, "ClickCapture", 0, -150), "capture");
            return go;
        }
    }
}
