// The game scene in code, as the editor would have saved it: LoveMachine (LoadGate, its capture image and
// fall-curve template, a viewport camera, the background effects), and the registration of every prefab
// the game scene loads (GamePrefabs.cs: gates and board pieces; GamePrefabsUi.cs: guides and pop-ups).
using UnityEngine;

namespace Host
{
    static class GameScenes
    {
        public static void Register()
        {
            EngineHost.RegisterScene("LoveMachine", LoveMachine);
            GamePrefabs.Register();
            GamePrefabsUi.Register();
            foreach (string s in CloudSprites) EngineHost.RegisterResource("cloud/" + s, () => new Sprite());
        }

        static void LoveMachine()
        {
            GameObject root = Build.Obj("GamePanel");
            root.AddComponent<UIPanel>();

            // Background: glows that turn, breathe and fade; clouds (sprites the editor action swaps); stars.
            GameObject bg = Build.Obj("Background", root);
            for (int i = 0; i < 4; i++)
            {
                BgEffectControl fx = Build.Add<BgEffectControl>(bg, "BgGlow_" + i, -270 + i * 180, 420 - (i % 2) * 520);
                fx.gameObject.AddComponent<UISprite>().spriteName = "bg_glow";
                fx.rotateValue = i % 2 == 0 ? 12f : -12f;
                fx.scaleValueX = 1.15f;
                fx.scaleValueY = 1.15f;
                fx.alphaBegin = 2;
                fx.alphaEnd = 5;
                fx.rotateDurTime = 3f + i;
                fx.scaleDurTime = 3f;
            }
            for (int i = 0; i < 3; i++)
            {
                CloudControl cloud = Build.Add<CloudControl>(bg, "GameCloud_" + i, -250 + i * 250, 250 - i * 60);
                cloud.gameObject.AddComponent<UISprite>().spriteName = CloudSprites[i];
                cloud.gameObject.AddComponent<AutoChangeSprite>();
                cloud.posSpeed = 5f + i;
                cloud.maxPos = 50f;
                cloud.scaleSpeed = 3f;
                cloud.minScale = 0.95f;
                cloud.maxScale = 1.05f;
            }
            for (int i = 0; i < 4; i++)
            {
                StarControl star = Build.Add<StarControl>(bg, "GameStar_" + i, -300 + i * 200, 600 - (i % 2) * 50);
                star.bgSprite = Build.Add<UISprite>(star.gameObject, "GameStarSprite");
                star.waitTime = 0.4f * i;
            }

            // A second camera fitted by UIViewport to the frame between two corners (the main camera is the kept one).
            GameObject viewCam = Build.Obj("ViewportCamera", root);
            viewCam.AddComponent<Camera>();
            UIViewport vp = viewCam.AddComponent<UIViewport>();
            vp.topLeft = Build.Obj("ViewTopLeft", root, -375, 667).transform;
            vp.bottomRight = Build.Obj("ViewBottomRight", root, 375, -667).transform;
            vp.fullSize = 1f;

            // LoadGate: the gate goes under GateParent; IntroShot is the frozen frame over the sped-up intro;
            // the disabled TweenMoBan only lends its curve to falling hearts and gears.
            LoadGate lg = Build.Add<LoadGate>(root, "LoadGate");
            lg.objParent = Build.Obj("GateParent", lg.gameObject);
            lg.image = Build.Add<UITexture>(lg.gameObject, "IntroShot");
            lg.image.depth = 100;
            lg.image.gameObject.SetActive(false);
            TweenPosition moBan = Build.Add<TweenPosition>(lg.gameObject, "TweenMoBan");
            lg.tweenMoBan = moBan;
            moBan.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 0f));
            moBan.enabled = false;
        }

        // Cloud sprites of the game scene; AutoChangeSprite's editor action loads them from cloud/<name>.
        static readonly string[] CloudSprites = { "game_yun_1", "game_yun_2", "game_yun_3" };
    }
}
