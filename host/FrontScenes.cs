// The front scenes in code, as the editor would have saved them: the objects the Logo scene keeps for the
// whole run, the Logo, Menu and ArmCreateTest scenes, and the prefabs and music clips they load.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Register hands the three scene builders and the resource factories to EngineHost; BuildKept
    /// instead builds the persistent objects directly when it is called.
    /// </summary>
    static class FrontScenes
    {
        // Background tracks GameAudio.Play loads from music/bgm/.
        static readonly string[] Tracks = { "004", "009", "012", "014", "090", "095", "103", "115", "118" };

        public static void Register()
        {
            EngineHost.RegisterScene("Logo", Logo);
            EngineHost.RegisterScene("Menu", Menu);
            EngineHost.RegisterScene("ArmCreateTest", ArmTest);
            foreach (string t in Tracks)
            {
                // The lambda captures this per-iteration copy, so each registered resource keeps
                // its own track name.
                string name = t;
                // Registers the paths "music/bgm/004" through "music/bgm/118", and each load calls
                // Clip to make a new clip.
                EngineHost.RegisterResource("music/bgm/" + name, () => Clip(name));
            }
            // The credits prefab: a panel with a title label 300 units above a text label, built
            // inside PrefabScope by Build.Prefab.
            Build.Prefab("zhiZuoMingDan/zhiZuoMingDan", () =>
            {
                GameObject go = Build.Obj("zhiZuoMingDan");
                go.AddComponent<UIPanel>();
                Build.Add<UILabel>(go, "CreditsTitle", 0, 300).text = "Credits";
                Build.Add<UILabel>(go, "CreditsText", 0, 0).text = "Design, art, music and code: the team";
                return go;
            });
        }

        static AudioClip Clip(string name)
        {
            // One second long: 44100 samples at 44100 Hz, one channel, with stream set to false.
            AudioClip clip = AudioClip.Create(name, 44100, 1, 44100, false);
            return clip;
        }

        // The Logo scene's objects that live for the whole run (their scripts mark them DontDestroyOnLoad
        // in Start/Awake; marked here too, since a run may start in another scene before those run).
        public static void BuildKept()
        {
            // The UI root with its camera as a child; the whole tree is kept together by the one
            // Keep(root) below.
            GameObject root = Build.Obj("UI Root");
            root.AddComponent<UIRoot>();
            root.AddComponent<AdjustToScreen>();
            GameObject cam = Build.Obj("Camera", root);
            // The MainCamera tag is what makes Camera.main return this camera, which
            // CommandRunner.Pointer uses to project objects onto the screen.
            cam.tag = "MainCamera";
            // 667 is half of 1334, so the orthographic view spans 1334 units vertically.
            cam.AddComponent<Camera>().orthographicSize = 667f;   // UI units are screen pixels at 750x1334
            Keep(root);

            GameManager gm = Build.Add<GameManager>(null, "GameManager");
            // One entry for each of the 26 gates; GameManager reads these values.
            gm.resetTimeThresholdList = new int[26];
            for (int i = 0; i < 26; i++) gm.resetTimeThresholdList[i] = i == 0 ? 4095 : 3;
            Keep(gm.gameObject);

            Keep(Build.Add<ReadGameConstantInfo>(null, "ReadGameConstantInfo").gameObject);
            Keep(Build.Add<LoadAds>(null, "Ads").gameObject);

            GameObject audio = Build.Obj("Audio");
            AudioSource bgm = audio.AddComponent<AudioSource>();
            // With playOnAwake off the source stays silent until GameAudio plays a track on it.
            bgm.playOnAwake = false;
            audio.AddComponent<GameAudio>().bgm_cur = bgm;
            Keep(audio);

            GameObject yinXiao = Build.Obj("AudioYinXiao");
            GameAudioYinXiao yx = yinXiao.AddComponent<GameAudioYinXiao>();
            // Every public field of type AudioSource gets its own child object named after the
            // field. Its clip is named after the field name with the first six characters removed,
            // and the new source is written back into that field on yx.
            foreach (System.Reflection.FieldInfo f in typeof(GameAudioYinXiao).GetFields())
            {
                if (f.FieldType != typeof(AudioSource)) continue;
                AudioSource src = Build.Obj(f.Name, yinXiao).AddComponent<AudioSource>();
                src.playOnAwake = false;
                // Substring(6) assumes each such field name is longer than six characters; a
                // shorter one would throw ArgumentOutOfRangeException.
                src.clip = Clip(f.Name.Substring(6));
                f.SetValue(yx, src);
            }
            Keep(yinXiao);

            GameObject oneShot = Build.Obj("AudioSource");
            AudioSource cur = oneShot.AddComponent<AudioSource>();
            cur.playOnAwake = false;
            // The one-shot player and its source live on the same kept object.
            oneShot.AddComponent<GameAudioPlayOnShot>().curAudio = cur;
            Keep(oneShot);
        }

        static void Keep(GameObject go)
        {
            // DontDestroyOnLoad lets the object survive later scene loads.
            Object.DontDestroyOnLoad(go);
        }

        static void Logo()
        {
            GameObject root = Build.Obj("LogoPanel");
            root.AddComponent<UIPanel>();
            // With a null target Build.Button adds only a BoxCollider, so no onClick delegate
            // exists; a `click Logo` still sends OnPress and OnClick to LogoControl and the
            // sprite.
            GameObject logo = Build.Button("Logo", root, null, null);
            logo.AddComponent<UISprite>();
            logo.AddComponent<LogoControl>().waitTime = 10f;
            LogoClockZhuan clock = Build.Add<LogoClockZhuan>(root, "LogoClock", 0, -200);
            clock.objMinute = Build.Add<UISprite>(clock.gameObject, "Minute").gameObject;
            clock.objHour = Build.Add<UISprite>(clock.gameObject, "Hour").gameObject;
            // The clock's minute and hour hands are child sprites; runTime and waitTime are the
            // only tuning values set.
            clock.runTime = 0.5f;
        }

        static void Menu()
        {
            GameObject root = Build.Obj("MenuPanel");
            root.AddComponent<UIPanel>();
            MenuControl menu = root.AddComponent<MenuControl>();

            // Behind everything: a tap on the space closes the credits.
            Build.Button("Space", root, menu, "ClickSpace").AddComponent<UIWidget>();

            // The hill and what shines on it when something is clicked (ClickShine broadcasts).
            GameObject hill = Build.Obj("Hill", root, 0, -300);
            hill.AddComponent<UISprite>();
            // The hill is handed to the menu as objJianZhuShan, and its two children below carry
            // the glow effects.
            menu.objJianZhuShan = hill;
            GameObject glow = Build.Obj("HillGlow", hill);
            glow.AddComponent<UISprite>();
            // The curve fields get empty AnimationCurves, as the inspector saves them, so they are
            // never null.
            PosScaleRotateAlphaChangeOneRound one = glow.AddComponent<PosScaleRotateAlphaChangeOneRound>();
            one.moveAnCurve = new AnimationCurve(); one.scaleAnCurve = new AnimationCurve();
            one.rotateAnCurve = new AnimationCurve(); one.alphaAnCurve = new AnimationCurve(); one.colorAnCurve = new AnimationCurve();
            one.isAlpha = true; one.alpha_Min = 0.5f; one.alpha_Max = 1f;
            one.alphaDurTime_Go_Min = 0.15f; one.alphaDurTime_Go_Max = 0.25f;
            one.alphaDurTime_Back_Min = 0.3f; one.alphaDurTime_Back_Max = 0.4f;
            GameObject lights = Build.Obj("HillLights", hill);
            lights.AddComponent<UISprite>();
            // A second, scale-only effect on the lights: one swell to 1.03–1.08, going out in
            // 0.15–0.2 s and back in 0.25–0.3 s.
            PosScaleRotateAlphaChangeSubsection sub = lights.AddComponent<PosScaleRotateAlphaChangeSubsection>();
            sub.moveAnCurve = new AnimationCurve(); sub.scaleAnCurve = new AnimationCurve();
            sub.rotateAnCurve = new AnimationCurve(); sub.alphaAnCurve = new AnimationCurve(); sub.colorAnCurve = new AnimationCurve();
            sub.isChangeYiLun = true; sub.isScale = true; sub.isYueShuBiLi = true;
            sub.scaleX_Min = 1.03f; sub.scaleX_Max = 1.08f; sub.scaleY_Min = 1.03f; sub.scaleY_Max = 1.08f;
            sub.scaleDurTime_Go_Min = 0.15f; sub.scaleDurTime_Go_Max = 0.2f;
            sub.scaleDurTime_Back_Min = 0.25f; sub.scaleDurTime_Back_Max = 0.3f;

            // The 26 gate buttons, on the hill from the bottom up; each blinks (TweenAlpha) until chosen.
            menu.menuBtnControls = new MenuBtnControl[26];
            // Five per row, 120 apart from x −240, with rows 140 apart from y −450. Button 7 sits
            // at (0, −310) and button 25 at (−240, 250).
            for (int i = 0; i < 26; i++)
            {
                GameObject b = Build.Button("MenuBtn_" + i, root, null, null, -240 + (i % 5) * 120, -450 + (i / 5) * 140);
                b.AddComponent<UISprite>();
                // Each gate button gets its own UIPanel, besides its sprite and blink.
                b.AddComponent<UIPanel>();
                TweenAlpha blink = b.AddComponent<TweenAlpha>();
                // Alpha runs 1 → 0.4 → 1, one second each way, until something stops the tween.
                blink.from = 1f; blink.to = 0.4f; blink.duration = 1f; blink.style = UITweener.Style.PingPong;
                MenuBtnControl mb = b.AddComponent<MenuBtnControl>();
                // The back reference and index let the button report its gate to the menu; Show
                // reads curIndex of the chosen one.
                mb.menuControl = menu;
                mb.curIndex = i;
                menu.menuBtnControls[i] = mb;
            }
            menu.objSelect = Build.Add<UISprite>(root, "Select").gameObject;

            // Start: its press shows the two glow objects (MenuStartPress); it fades while the credits show.
            GameObject start = Build.Button("Start", root, menu, "ClickStart", 0, -560);
            start.AddComponent<UISprite>();
            // Both press glows start hidden, and MenuStartPress shows them when the button is
            // pressed.
            MenuStartPress press = start.AddComponent<MenuStartPress>();
            press.obj_1 = Build.Add<UISprite>(start, "StartPress_1").gameObject;
            press.obj_2 = Build.Add<UISprite>(start, "StartPress_2").gameObject;
            press.obj_1.SetActive(false);
            press.obj_2.SetActive(false);
            menu.objStart = start;
            menu.startPress = press;

            // The credits button at (300, 600) calls ClickOnSLM; its NoChoose sprite shows and its
            // Choose sprite starts hidden.
            GameObject credits = Build.Button("Credits", root, menu, "ClickOnSLM", 300, 600);
            menu.noChooseObj = Build.Add<UISprite>(credits, "NoChoose").gameObject;
            menu.chooseObj = Build.Add<UISprite>(credits, "Choose").gameObject;
            menu.chooseObj.SetActive(false);
            // An empty holder handed to the menu as objParentZhiZuoMingDan.
            menu.objParentZhiZuoMingDan = Build.Obj("CreditsParent", root);

            // Six clocks: 0 turns for every choice, 1/2 for gates 0-5/6-12, 3 with 4/5 for gates 13-19/20-25.
            menu.menuClockControls = new MenuClockControl[6];
            // Clocks stand at x −300, −180, … 300 in a row at y 450, and each knows its
            // clockIndex.
            for (int i = 0; i < 6; i++)
            {
                MenuClockControl c = Build.Add<MenuClockControl>(root, "MenuClock_" + i, -300 + i * 120, 450);
                c.clockIndex = i;
                c.objMinute = Build.Add<UISprite>(c.gameObject, "Minute").gameObject;
                c.objHour = Build.Add<UISprite>(c.gameObject, "Hour").gameObject;
                menu.menuClockControls[i] = c;
            }

            for (int i = 0; i < 4; i++)
            {
                // Four clouds at x −300, −100, 100 and 300, alternating between y 200 and 280,
                // with posSpeed from 6 to 9.
                CloudControl cloud = Build.Add<CloudControl>(root, "Cloud_" + i, -300 + i * 200, 200 + (i % 2) * 80);
                cloud.gameObject.AddComponent<UISprite>();
                cloud.posSpeed = 6f + i; cloud.maxPos = 40f;
                cloud.scaleSpeed = 3f; cloud.minScale = 0.95f; cloud.maxScale = 1.05f;
            }
            for (int i = 0; i < 6; i++)
            {
                // Six stars at x −320 to 320 in steps of 128, with y cycling 560, 520, 480.
                // waitTime staggers them from 0 to 1.5 s.
                StarControl star = Build.Add<StarControl>(root, "Star_" + i, -320 + i * 128, 560 - (i % 3) * 40);
                star.bgSprite = Build.Add<UISprite>(star.gameObject, "StarSprite");
                star.waitTime = 0.3f * i;
            }

            // The moon drifts and glows on its own, for ever (PosScaleRotateAlphaChange).
            GameObject moon = Build.Obj("Moon", root, 250, 520);
            moon.AddComponent<UISprite>();
            PosScaleRotateAlphaChange loop = moon.AddComponent<PosScaleRotateAlphaChange>();
            // Drifts within 8 units each way over 2–3 s and fades between 0.5 and 0.9 alpha over
            // 1.5–2.5 s.
            loop.isMove = true; loop.moveX = 8f; loop.moveY = 8f; loop.moveDurTimeMin = 2f; loop.moveDurTimeMax = 3f;
            loop.isAlpha = true; loop.alpha_Min = 0.5f; loop.alpha_Max = 0.9f; loop.alphaDurTime_Min = 1.5f; loop.alphaDurTime_Max = 2.5f;

            // The captured frame shown during a sped-up intro.
            menu.image = Build.Add<UITexture>(root, "Screenshot");
            // Starts hidden; the menu holds it as image.
            menu.image.gameObject.SetActive(false);
        }

        static void ArmTest()
        {
            // A test scene: ArmCreateTest gets an "Arms" holder 400 below the centre and an
            // inactive arm template.
            GameObject root = Build.Obj("ArmCreateTest");
            root.AddComponent<UIPanel>();
            ArmCreateTest test = root.AddComponent<ArmCreateTest>();
            test.objParent = Build.Obj("Arms", root, 0, -400);
            GameObject arm = Build.Obj("ArmTemplate", root);
            ArmControl ac = arm.AddComponent<ArmControl>();
            ac.trangles = new GameObject[6];
            // Six triangles at x −40, −24, −8, 8, 24 and 40.
            for (int i = 0; i < 6; i++) ac.trangles[i] = Build.Add<UISprite>(arm, "Triangle_" + i, -40 + i * 16, 0).gameObject;
            arm.SetActive(false);
            test.objArmTemplate = arm;
        }
    }
}
