// The game's scenes, built in code the way Unity would load them from the scene files that are not
// in the repository: every object and field first, then the engine wakes them. Missing art is blank.
using System;
using System.Collections.Generic;
using System.IO;
using PathologicalGames;
using UnityEngine;
using UnityEngine.UI;
using static Player.SceneKit;
using Random = UnityEngine.Random;

namespace Player
{
    public class Options
    {
        public RuntimePlatform Platform = RuntimePlatform.Android;
        public SystemLanguage Language = SystemLanguage.English;
        public bool DebugMenu;
        public bool Cheats;
        public bool SettingsAsset = true;
        public int Seed = 1;
        public string Prefs;
        public string Scene = "Preloader";
    }

    public static class Scenes
    {
        public static readonly string[] Menus = { "MainMenu", "CharacterShopMenu", "GameMenu", "ResultsMenu", "StarShopMenu", "Tutorial" };

        /// <summary>
        /// A fresh world with the options applied, the scenes registered and the first one loaded.
        /// </summary>
        public static void Start(Options options)
        {
            Engine.Reset(options.Prefs);
            Application.platform = options.Platform;
            Application.systemLanguage = options.Language;
            Random.InitState(options.Seed);
            Engine.RegisterScene("Preloader", delegate { BuildPreloader(options); });
            Engine.RegisterScene("Main", delegate { BuildMain(options); });
            Engine.RegisterScene("Samples", BuildSamples);
            Engine.LoadScene(options.Scene);
            Engine.Frame(Engine.FrameLength);
        }

        #region Preloader and Samples
        private static void BuildPreloader(Options options)
        {
            GameObject root = Obj("Preloader", null);
            GameObject splash = Ui("Splash", root.transform, typeof(Image));
            GameObject debugMenu = Ui("DebugMenu", root.transform, typeof(GraphicRaycaster));
            Preloader preloader = root.AddComponent<Preloader>();
            Set(preloader, "_debugMenu", debugMenu);
            Set(preloader, "_splash", splash);
            Set(preloader, "_showDebugMenu", options.DebugMenu);
            string[] buttons = { "FPSDefault", "FPS30", "FPS40", "FPS50", "FPS60", "FPS70", "FPS120", "FPS1000",
                "QualityDefault", "Quality0", "Quality1", "Quality2", "Quality3", "VSyncDefault", "VSync0", "VSync1", "VSync2", "Start" };
            foreach (string name in buttons)
            {
                System.Reflection.MethodInfo handler = typeof(Preloader).GetMethod("On" + name + "Click");
                // No ClickSound here: the Preloader has no Game to play it through.
                Ui(name, debugMenu.transform, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(delegate { handler.Invoke(preloader, null); });
            }
        }

        private static void BuildSamples()
        {
            Obj("Main Camera", null, new Vector3(0, 0, -10), typeof(Camera)).tag = "MainCamera";
            Obj("MoveSample", null, new Vector3(-2, 1, 0), typeof(MoveSample));
            Obj("RotateSample", null, new Vector3(2, -1, 0), typeof(RotateSample));
            Obj("SampleInfo", null, typeof(SampleInfo));
        }
        #endregion

        #region Main
        private static void BuildMain(Options options)
        {
            GameObject prefabs = Prefab(Obj("Prefabs", null));
            GameObject gameObject = Obj("Game", null, typeof(Game), typeof(MobileId));
            Game game = gameObject.GetComponent<Game>();
            Transform managers = gameObject.transform;

            DifficultyManager difficulty = Obj("DifficultyManager", managers, typeof(DifficultyManager)).GetComponent<DifficultyManager>();
            if (options.SettingsAsset)
                difficulty.SettingsJson = new TextAsset(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "Settings.json"))) { name = "Settings" };

            SoundManager sound = Obj("SoundManager", managers, typeof(AudioSource), typeof(SoundManager)).GetComponent<SoundManager>();
            Set(sound, "_source", sound.GetComponent<AudioSource>());
            foreach (string clip in new[] { "_deathSound", "_moneySound", "_clickSound", "_thunderSound", "_unlockingSound", "_obstaclePassSound", "_beatHighScoreSound", "_coinRewardSound" })
                Set(sound, clip, Clip(clip.Substring(1)));
            Set(sound, "_speedUpSound", new[] { Clip("speedUp1"), Clip("speedUp2") });
            Set(sound, "_slowDownSound", new[] { Clip("slowDown1") });
            sound.HitGround = Clip("hitGround");
            MusicManager music = Obj("MusicManager", managers, typeof(AudioSource), typeof(MusicManager)).GetComponent<MusicManager>();
            Set(music, "_source", music.GetComponent<AudioSource>());
            GameObject ambient = Obj("AmbientSounds", managers, typeof(AudioSource), typeof(SoundVolume), typeof(RandomTimeSound));
            Set(ambient.GetComponent<SoundVolume>(), "_volume", 0.4f);
            RandomTimeSound randomSound = ambient.GetComponent<RandomTimeSound>();
            randomSound.ClipsToPlay = new[] { Clip("wind"), Clip("birds") };
            randomSound.TimeRange = Range(4, 10);
            randomSound.Volume = 0.5f;

            CharacterShopManager shop = Obj("CharacterShopManager", managers, typeof(CharacterShopManager)).GetComponent<CharacterShopManager>();
            List<CharacterShopItem> birds = BuildBirds(prefabs.transform);
            Set(shop, "_items", birds);
            Set(shop, "_bestBirds", birds.GetRange(1, 3));

            Set(game, "_difficulty", difficulty);
            Set(game, "_sound", sound);
            Set(game, "_music", music);
            Set(game, "_characterShop", shop);
            Set(game, "_tutorial", Obj("TutorialManager", managers, typeof(TutorialManager)).GetComponent<TutorialManager>());
            Set(game, "_gameplay", Obj("GameplayManager", managers, typeof(GameplayManager)).GetComponent<GameplayManager>());
            Set(game, "_language", Obj("LanguageManager", managers, typeof(LanguageManager)).GetComponent<LanguageManager>());
            Set(game, "_score", Obj("ScoreManager", managers, typeof(ScoreManager)).GetComponent<ScoreManager>());
            Set(game, "_inApp", Obj("InAppManager", managers, typeof(InAppManager)).GetComponent<InAppManager>());
            Set(game, "_social", Obj("SocialManager", managers, typeof(SocialManager)).GetComponent<SocialManager>());
            CheatManager cheat = Obj("CheatManager", managers, typeof(CheatManager)).GetComponent<CheatManager>();
            cheat.CheatsEnabled = options.Cheats;
            Set(game, "_cheat", cheat);
            GoldRewardAnimation reward = BuildGoldReward(prefabs.transform);
            MoneyManager money = Obj("MoneyManager", managers, typeof(MoneyManager)).GetComponent<MoneyManager>();
            Set(money, "RewardAnimationPrefab", reward);
            Set(game, "_money", money);
            HeyzapManager ads = Obj("AdvertisingManager", managers, typeof(HeyzapManager)).GetComponent<HeyzapManager>();
            Set(ads, "BonusCoinsPrefab", reward);
            Set(game, "_advertising", ads);
            game.WindowSize = new Vector2(540, 960);
            game.GiftNotificationText = Texts("Your gift is ready!", "Подарок ждёт!", "Votre cadeau est prêt !", "Seu presente está pronto!", "礼物准备好了！");

            // The world: the field, the camera running ahead, the hero.
            FieldManager field = Obj("Field", null, typeof(FieldManager), typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<FieldManager>();
            field.GetComponent<MeshRenderer>().sharedMaterial = Material("Surface");
            Set(field, "_surfaceRadius", 3000f);
            SurfaceMesh surfaceMesh = field.gameObject.AddComponent<SurfaceMesh>();
            SetRing(surfaceMesh, 90, 60f);
            Set(game, "_field", field);

            CameraFollow cameraFollow = Obj("CameraHolder", null, typeof(CameraFollow)).GetComponent<CameraFollow>();
            Set(cameraFollow, "_minGap", 300f);
            Set(cameraFollow, "_maxGap", 900f);
            Set(cameraFollow, "_height", 300f);
            Set(cameraFollow, "_cameraSpeed", 700f);
            Set(field, "_camera", cameraFollow);
            GameObject camera = Obj("Main Camera", cameraFollow.transform, new Vector3(0, 0, -500), typeof(Camera), typeof(CameraAspectRatio));
            camera.tag = "MainCamera";
            Set(camera.GetComponent<CameraAspectRatio>(), "_default9X16OrthoSize", 1000f);
            for (int i = 0; i < 2; i++)
            {
                BackgroundParalax layer = Obj("Clouds" + i, camera.transform, new Vector3(i * 1200, 300, 900), typeof(BackgroundParalax)).GetComponent<BackgroundParalax>();
                SpriteArt(layer.gameObject, "farClouds");
                layer.Speed = 0.05f;
                layer.Width = 1200;
            }
            SpriteRenderer gradient = SpriteArt(Obj("BackgroundGradient", camera.transform, new Vector3(0, 0, 1000)), "gradient");
            GameObject spikes = Obj("CatchingSpikes", cameraFollow.transform, new Vector3(-1150, -300, 0), typeof(CatchingSpikes));
            SpriteArt(spikes, "catchingSpikes");

            HeroManager hero = Obj("Hero", null, typeof(HeroManager), typeof(HeroRunner)).GetComponent<HeroManager>();
            HeroRunner runner = hero.GetComponent<HeroRunner>();
            Set(runner, "MenuSpeed", 500f);
            Set(runner, "SlowSpeed", 500f);
            Set(runner, "DefaultSpeed", 700f);
            Set(runner, "FastSpeed", 1000f);
            Set(runner, "Acceleration", 2000f);
            HeroJumper jumper = Obj("Jumper", hero.transform, typeof(HeroJumper)).GetComponent<HeroJumper>();
            Set(jumper, "MinJumpHeight", 60f);
            Set(jumper, "MaxJumpHeight", 420f);
            Set(jumper, "JumpSpeed", 2.5f);
            Set(hero, "_runner", runner);
            Set(hero, "_jumper", jumper);
            Set(game, "_hero", hero);

            BuildDecoration(game, field, cameraFollow, camera.transform, gradient, prefabs.transform);
            BuildGenerators(prefabs.transform);
            BuildCanvas(game, shop, reward, prefabs.transform);
        }

        private static void SetRing(SurfaceMesh mesh, int lines, float width)
        {
            Set(mesh, "LinesCount", lines);
            Set(mesh, "MainPointRandom", new Vector2(0.3f, 15f));
            Set(mesh, "WidthPointRandom", new Vector2(0.5f, 8f));
            Set(mesh, "Width", width);
        }

        private static readonly string[] BirdNames = { "BirdDefault", "BirdRed", "BirdBlue", "BirdGreen", "BirdYellow", "BirdPink", "BirdOrange",
            "BirdPurple", "BirdWhite", "BirdBlack", "BirdGold", "BirdSilver", "BirdCyan", "BirdBrown", "BirdGrey", "BirdLime", "BirdNavy" };

        private static readonly DecorationType[] Themes = { DecorationType.Rainy, DecorationType.Night, DecorationType.Lava };

        private static List<CharacterShopItem> BuildBirds(Transform prefabs)
        {
            List<CharacterShopItem> birds = new List<CharacterShopItem>();
            for (int i = 0; i < BirdNames.Length; i++)
            {
                GameObject bird = Obj(BirdNames[i], prefabs, typeof(CharacterShopItem), typeof(BirdAnimation), typeof(CircleCollider2D));
                bird.tag = "Hero";
                SpriteArt(bird, BirdNames[i]);
                bird.GetComponent<CircleCollider2D>().radius = 40;
                CharacterShopItem item = bird.GetComponent<CharacterShopItem>();
                Set(item, "_icon", Sprite(BirdNames[i] + "Icon"));
                Set(item, "_parentDecorator", Themes[i % Themes.Length]);
                Set(item, "_unlockedByDefault", i == 0);
                BirdAnimation animation = bird.GetComponent<BirdAnimation>();
                if (i % 2 == 1) animation.AppearClip = Clip(BirdNames[i] + "Appear");
                if (i % 4 == 1) animation.DeadClip = Clip(BirdNames[i] + "Death");
                birds.Add(item);
            }
            return birds;
        }

        private static GoldRewardAnimation BuildGoldReward(Transform prefabs)
        {
            GameObject reward = Ui("GoldReward", prefabs, typeof(GoldRewardAnimation));
            Set(reward.GetComponent<GoldRewardAnimation>(), "_label", Label("RewardLabel", reward.transform, ""));
            return reward.GetComponent<GoldRewardAnimation>();
        }
        #endregion

        #region Generators
        private static void BuildGenerators(Transform prefabs)
        {
            GameObject hitEffect = Obj("HitEffect", prefabs, typeof(ParticleSystem), typeof(DestroyAfterTime));
            Set(hitEffect.GetComponent<DestroyAfterTime>(), "time", 1f);

            ObstacleGenerator obstacles = Obj("Obstacles", null, typeof(SpawnPool), typeof(ObstacleGenerator)).GetComponent<ObstacleGenerator>();
            obstacles.GetComponent<SpawnPool>().poolName = "Obstacles";
            obstacles.Pool = obstacles.GetComponent<SpawnPool>();
            Set(obstacles, "_visibleDistance", 3200f);
            obstacles.Spikes = new[] { Obstacle("Spike", prefabs, hitEffect, 40f) };
            GameObject floating = Obstacle("Floating", prefabs, hitEffect, 250f);
            Jumper bobbing = floating.AddComponent<Jumper>();
            bobbing.MinJumpHeight = 150;
            bobbing.MaxJumpHeight = 380;
            bobbing.MinJumpSpeed = 1;
            bobbing.MaxJumpSpeed = 2;
            obstacles.Floating = new[] { floating };
            obstacles.Vertical = new[] { MovingObstacle("Vertical", prefabs, hitEffect, new Vector2(0, 40), new Vector2(0, 440), false) };
            obstacles.Horizontal = new[] { MovingObstacle("Horizontal", prefabs, hitEffect, new Vector2(-250, 80), new Vector2(250, 400), true) };
            obstacles.Diagonal = new[] { MovingObstacle("Diagonal", prefabs, hitEffect, new Vector2(-200, 60), new Vector2(200, 420), false) };

            GameObject coin = Obj("Coin", prefabs, typeof(Coin), typeof(CircleCollider2D), typeof(VerticalPositioning));
            coin.GetComponent<CircleCollider2D>().radius = 40;
            VerticalPositioning height = coin.GetComponent<VerticalPositioning>();
            height.MinHeight = 80;
            height.MaxHeight = 400;
            GameObject light = Obj("CoinWithLight", coin.transform);
            SpriteArt(light, "coinLight");
            GameObject plain = Obj("CoinSprite", coin.transform, typeof(CoinCollectAnimation));
            Set(coin.GetComponent<Coin>(), "_coinWithLight", light);
            Set(coin.GetComponent<Coin>(), "_coin", SpriteArt(plain, "coin"));

            CoinGenerator coins = Obj("Coins", null, typeof(SpawnPool), typeof(CoinGenerator)).GetComponent<CoinGenerator>();
            coins.GetComponent<SpawnPool>().poolName = "Coin";
            coins.Pool = coins.GetComponent<SpawnPool>();
            Set(coins, "_visibleDistance", 3200f);
            coins.CoinPrefab = coin;
        }

        private static GameObject Obstacle(string name, Transform parent, GameObject hitEffect, float height)
        {
            GameObject obstacle = Obj(name, parent, new Vector3(0, height, 0), typeof(Obstacle), typeof(CircleCollider2D));
            obstacle.tag = "Obstacle";
            SpriteArt(obstacle, name.ToLower());
            obstacle.GetComponent<CircleCollider2D>().radius = 60;
            SpriteRenderer glow = SpriteArt(Obj("Glow", obstacle.transform), "glow");
            Set(obstacle.GetComponent<Obstacle>(), "_hitEffect", hitEffect);
            Set(obstacle.GetComponent<Obstacle>(), "GlowSprites", new[] { glow });
            return obstacle;
        }

        private static GameObject MovingObstacle(string name, Transform parent, GameObject hitEffect, Vector2 start, Vector2 end, bool randomY)
        {
            GameObject root = Obj(name, parent);
            GameObject block = Obstacle(name + "Block", root.transform, hitEffect, 0);
            ObstacleMover mover = block.AddComponent<ObstacleMover>();
            mover.StartPosition = start;
            mover.EndPosition = end;
            mover.MoveTime = Range(1.5f, 2.5f);
            mover.YAsRandom = randomY;
            return root;
        }
        #endregion

        #region Decoration
        private static void BuildDecoration(Game game, FieldManager field, CameraFollow cameraFollow, Transform camera, SpriteRenderer gradient, Transform prefabs)
        {
            DecorationManager decoration = Obj("Decoration", null, typeof(DecorationManager)).GetComponent<DecorationManager>();
            Material groundMaterial = Material("Ground");
            GameObject ground = Obj("Ground", cameraFollow.transform, new Vector3(0, -300, 0));
            foreach (string part in new[] { "GroundFront", "GroundBack" })
                SpriteArt(Obj(part, ground.transform), part).sharedMaterial = groundMaterial;
            Set(decoration, "_backgroundGradient", gradient);
            Set(decoration, "_ground", ground);
            Set(decoration, "_groundMaterial", groundMaterial);
            Set(decoration, "_surface", field.GetComponent<MeshRenderer>());
            Set(decoration, "_contrejourMaterials", new[] { Material("Contrejour") });
            Set(decoration, "_groundOccurrenceDepth", 400f);
            Set(game, "_decoration", decoration);

            GameObject hills = Obj("Hills", field.transform, new Vector3(0, 3150, 20), typeof(CameraParalax));
            SpriteArt(hills, "hills");
            Set(hills.GetComponent<CameraParalax>(), "_paralaxCoefficient", 0.1f);

            // Shared scenery prefabs.
            GameObject cloud = Obj("Cloud", prefabs, typeof(CloudShowHide), typeof(VerticalPositioning), typeof(RandomZ), typeof(SpriteRandom), typeof(MoveAround));
            SpriteArt(cloud, "cloud");
            Set(cloud.GetComponent<CloudShowHide>(), "_appearDistance", 600f);
            cloud.GetComponent<VerticalPositioning>().MinHeight = 500;
            cloud.GetComponent<VerticalPositioning>().MaxHeight = 900;
            cloud.GetComponent<VerticalPositioning>().UseApectRatio = true;
            Set(cloud.GetComponent<RandomZ>(), "_zPosition", Range(10, 50));
            Set(cloud.GetComponent<SpriteRandom>(), "PossibleSprites", new List<Sprite> { Sprite("cloud1"), Sprite("cloud2"), Sprite("cloud3") });
            cloud.GetComponent<MoveAround>().MinSpeed = 10;
            cloud.GetComponent<MoveAround>().MaxSpeed = 40;
            GameObject grass = Obj("Grass", prefabs, typeof(GrassShowHide), typeof(SortByHeight));
            SpriteArt(grass, "grass");
            Set(grass.GetComponent<GrassShowHide>(), "_occurrenceDepth", 60f);
            Set(grass.GetComponent<SortByHeight>(), "MinLayer", 5);
            Set(grass.GetComponent<SortByHeight>(), "MaxLayer", 15);
            Set(grass.GetComponent<SortByHeight>(), "MinHeight", -50);
            Set(grass.GetComponent<SortByHeight>(), "MaxHeight", 50);
            GameObject stalactite = Obj("Stalactite", prefabs, typeof(VerticalPositioning));
            SpriteArt(stalactite, "stalactite");
            stalactite.GetComponent<VerticalPositioning>().MinHeight = -20;
            stalactite.GetComponent<VerticalPositioning>().MaxHeight = 20;

            FieldManager topField = BuildTopField(field, cameraFollow);

            Decorator rainy = Theme("Rainy", DecorationType.Rainy, decoration.transform, new Color(0.6f, 0.7f, 0.6f), 0.3f);
            Decorator night = Theme("Night", DecorationType.Night, decoration.transform, new Color(0.3f, 0.3f, 0.5f), 0.8f);
            Decorator lava = Theme("Lava", DecorationType.Lava, decoration.transform, new Color(0.8f, 0.3f, 0.1f), 0.5f);
            decoration.Decorators = new[] { rainy, night, lava };

            Spawner(rainy, "RainyField", null, Pair(cloud, 2, 300), Pair(grass, 3, 150));
            Spawner(rainy, "RainyTop", topField, Pair(stalactite, 1, 400));
            Enabler(rainy, topField.transform.parent.gameObject);
            Events(rainy, Thunder(prefabs), camera, Range(4, 8));
            Single(rainy, Windmill(prefabs, field), field.transform);

            Spawner(night, "NightField", null, Pair(grass, 3, 150), Pair(cloud, 1, 400));
            Enabler(night, Fireflies(camera));
            GameObject brightStar = Obj("BrightStar", prefabs, typeof(BrightStar));
            SpriteArt(brightStar, "brightStar");
            Events(night, brightStar, camera, Range(1, 3));
            GameObject fallingStar = Obj("FallingStar", prefabs, typeof(FallingStar));
            SpriteArt(fallingStar, "fallingStar");
            Events(night, fallingStar, camera, Range(3, 6));
            Single(night, Celestial("Moon", prefabs, true), camera);

            GameObject terminator = Obj("Terminator", prefabs, typeof(Terminator));
            SpriteArt(terminator, "terminator");
            terminator.GetComponent<Terminator>().Delay = 2;
            terminator.GetComponent<Terminator>().Time = 4;
            terminator.GetComponent<Terminator>().Distance = 300;
            Spawner(lava, "LavaField", null, Pair(terminator, 2, 250), Pair(grass, 1, 200));
            GameObject glow = Celestial("LavaGlow", camera, false);
            glow.SetActive(false);
            Enabler(lava, glow);
            Events(lava, LavaBubble(prefabs), field.transform, Range(1, 3));
            Single(lava, Celestial("Sun", prefabs, true), camera);
        }

        private static Decorator Theme(string name, DecorationType type, Transform parent, Color groundColor, float contreJour)
        {
            Decorator decorator = Obj(name, parent, typeof(Decorator), typeof(SpawnPool)).GetComponent<Decorator>();
            decorator.GetComponent<SpawnPool>().poolName = name;
            decorator.Pool = decorator.GetComponent<SpawnPool>();
            decorator.Type = type;
            decorator.Ambient = Clip(name + "Ambient");
            decorator.ScoreColor = Color.white;
            decorator.ObstacleShines = contreJour;
            Set(decorator, "_backgroundGradient", Sprite(name + "Gradient"));
            Set(decorator, "_groundColor", groundColor);
            Set(decorator, "_surface", Texture(name + "Surface"));
            Set(decorator, "AmbientVolume", 0.8f);
            Set(decorator, "_blendBackgroundTime", 1f);
            Set(decorator, "_contreJourPower", contreJour);
            return decorator;
        }

        private static object Pair(GameObject prefab, float probability, float minWidth)
        {
            Type settingsType = typeof(DefaultDecorationSpawner).GetNestedType("DecorationSpawnSettings", System.Reflection.BindingFlags.NonPublic);
            object settings = Activator.CreateInstance(settingsType, true);
            Set(settings, "Prefab", prefab);
            Set(settings, "Probability", probability);
            Set(settings, "MinWidth", minWidth);
            return settings;
        }

        private static void Spawner(Decorator decorator, string name, FieldManager field, params object[] decorations)
        {
            DefaultDecorationSpawner spawner = Obj(name, decorator.transform, typeof(DefaultDecorationSpawner)).GetComponent<DefaultDecorationSpawner>();
            Array settings = Array.CreateInstance(decorations[0].GetType(), decorations.Length);
            Array.Copy(decorations, settings, decorations.Length);
            Set(spawner, "_decorator", decorator);
            Set(spawner, "_distanceBetweenDecorations", Range(100, 400));
            Set(spawner, "_field", field);
            Set(spawner, "_decorations", settings);
        }

        private static void Enabler(Decorator decorator, GameObject target)
        {
            EnablerSpawner spawner = Obj(decorator.name + "Enabler", decorator.transform, typeof(EnablerSpawner)).GetComponent<EnablerSpawner>();
            Set(spawner, "_decorator", decorator);
            Set(spawner, "_objectToEnable", target);
        }

        private static void Events(Decorator decorator, GameObject prefab, Transform parent, MinMaxFloat interval)
        {
            EventObjectSpawner spawner = Obj(decorator.name + prefab.name + "Events", decorator.transform, typeof(EventObjectSpawner)).GetComponent<EventObjectSpawner>();
            Set(spawner, "_decorator", decorator);
            Set(spawner, "_appearInterval", interval);
            Set(spawner, "_objectToSpawn", prefab);
            Set(spawner, "_parent", parent);
        }

        private static void Single(Decorator decorator, GameObject prefab, Transform parent)
        {
            SingleObjectSpawner spawner = Obj(decorator.name + prefab.name, decorator.transform, typeof(SingleObjectSpawner)).GetComponent<SingleObjectSpawner>();
            Set(spawner, "_decorator", decorator);
            Set(spawner, "_prefab", prefab);
            Set(spawner, "_parent", parent);
        }

        private static FieldManager BuildTopField(FieldManager field, CameraFollow cameraFollow)
        {
            GameObject top = Obj("TopField", field.transform, typeof(TopField));
            top.SetActive(false);
            FieldManager topField = Obj("TopFieldSurface", top.transform, typeof(FieldManager), typeof(MeshFilter), typeof(MeshRenderer)).GetComponent<FieldManager>();
            topField.GetComponent<MeshRenderer>().sharedMaterial = Material("TopSurface");
            Set(topField, "_surfaceRadius", 4500f);
            Set(topField, "_camera", cameraFollow);
            SetRing(topField.gameObject.AddComponent<SurfaceMesh>(), 120, 80f);
            GameObject ground = Obj("TopGround", top.transform);
            SpriteArt(ground, "topGround");
            Set(top.GetComponent<TopField>(), "_ground", ground.transform);
            Set(top.GetComponent<TopField>(), "_surface", topField.GetComponent<MeshRenderer>());
            Set(top.GetComponent<TopField>(), "_surfaceTexture", Texture("topSurface"));
            return topField;
        }

        private static GameObject Thunder(Transform prefabs)
        {
            GameObject thunder = Obj("Thunder", prefabs, typeof(Thunder));
            Thunder flash = thunder.GetComponent<Thunder>();
            Set(flash, "_sprite", SpriteArt(thunder, "lightning"));
            Set(flash, "_foregroundColor", new Color(0.8f, 0.8f, 1f));
            Set(flash, "_backgroundColor", new Color(0.6f, 0.6f, 0.9f));
            Set(flash, "_lightValue", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 1), new Keyframe(1, 0)));
            return thunder;
        }

        private static GameObject Windmill(Transform prefabs, FieldManager field)
        {
            GameObject windmill = Obj("Windmill", prefabs, new Vector3(0, 3050, 5), typeof(AEAnimationController), typeof(AEAnimationShowAndHide), typeof(ColorToForegroundTint), typeof(AnimationMaterial));
            windmill.GetComponent<AnimationMaterial>().Material = Material("Windmill");
            GameObject clip = Obj("ShowClip", windmill.transform, typeof(AfterEffectsAnimation));
            SpriteArt(clip, "windmillFrames");
            clip.GetComponent<AfterEffectsAnimation>().totalFrames = 20;
            windmill.GetComponent<AEAnimationController>().clips = new List<AEClipTemplate> { new AEClipTemplate { name = "Show", anim = clip.GetComponent<AfterEffectsAnimation>(), wrapMode = AEWrapMode.Once } };
            GameObject blades = Obj("Blades", windmill.transform, new Vector3(0, 120, -1), typeof(Rotate));
            SpriteArt(blades, "blades");
            blades.GetComponent<Rotate>().RotateSpeed = 45;
            GameObject sign = Obj("Sign", blades.transform, typeof(AntiRotate), typeof(LocateObject));
            SpriteArt(sign, "sign");
            Set(sign.GetComponent<LocateObject>(), "_position", new Vector3(0, -60, -1));
            return windmill;
        }

        private static GameObject Fireflies(Transform camera)
        {
            GameObject fireflies = Obj("Fireflies", camera, new Vector3(0, -200, 100), typeof(ParticleSystem), typeof(ParticleSystemRenderer),
                typeof(ParticleSystemShowHide), typeof(SetParticleSystemSprite), typeof(EnableParticlesOnStart), typeof(RandomTimeEmit), typeof(ColorToForegroundTint));
            fireflies.GetComponent<ParticleSystemRenderer>().sharedMaterial = Material("Particles");
            fireflies.GetComponent<SetParticleSystemSprite>().SpriteTexture = Texture("firefly");
            Set(fireflies.GetComponent<RandomTimeEmit>(), "emitTime", Range(0.5f, 1.5f));
            ParticleSystemShowHide showHide = fireflies.GetComponent<ParticleSystemShowHide>();
            Set(showHide, "ShowTime", 1f);
            Set(showHide, "ShowSpeedMultiplier", 3f);
            Set(showHide, "HideSpeedMultiplier", 3f);
            fireflies.SetActive(false);
            return fireflies;
        }

        /// <summary>
        /// A body in the sky; a spawned one is placed in front of the camera by LocateObject.
        /// </summary>
        private static GameObject Celestial(string name, Transform parent, bool spawned)
        {
            GameObject body = Obj(name, parent, new Vector3(250, 550, 800), typeof(SunMoonShowHide));
            SpriteArt(body, name.ToLower());
            body.GetComponent<SunMoonShowHide>().Scale = new Vector3(1.5f, 1.5f, 1);
            if (spawned) Set(body.AddComponent<LocateObject>(), "_position", body.transform.localPosition);
            return body;
        }

        private static GameObject LavaBubble(Transform prefabs)
        {
            GameObject bubble = Obj("LavaBubble", prefabs, typeof(LavaBubble));
            LavaBubble lava = bubble.GetComponent<LavaBubble>();
            Set(lava, "_renderer", SpriteArt(bubble, "lavaBubble"));
            Set(lava, "_particles", Obj("Splash", bubble.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>());
            Set(lava, "_occurrenceDepth", 80f);
            Set(lava, "_appearDuration", 1f);
            Set(lava, "_visibleArea", 800f);
            return bubble;
        }
        #endregion

        #region Menus
        private static void BuildCanvas(Game game, CharacterShopManager shop, GoldRewardAnimation reward, Transform prefabs)
        {
            GameObject canvas = Ui("Canvas", null, typeof(GraphicRaycaster));
            MenuManager menu = canvas.AddComponent<MenuManager>();
            Set(game, "_menu", menu);
            Image tone = Ui("BackgroundTone", canvas.transform, typeof(Image)).GetComponent<Image>();
            tone.material = Material("Tone");
            tone.gameObject.SetActive(false);
            Set(menu, "BackgroundTone", tone);
            Set(menu, "ToneAppearTime", 0.5f);
            Set(menu, "Raycaster", canvas.GetComponent<GraphicRaycaster>());
            Set(menu, "MoneyPanelHideDistance", 300f);

            GameObject moneyPanel = Ui("MoneyPanel", canvas.transform, typeof(Image));
            Label("MoneyLabel", moneyPanel.transform, "");
            GameObject moneyIcon = Ui("MoneyIcon", moneyPanel.transform, typeof(Image));
            Set(game.GetComponentInChildren<MoneyManager>(), "_moneyIcon", moneyIcon);
            Set(menu, "MoneyPanel", moneyPanel);

            GameObject main = MenuObject("MainMenu", canvas.transform);
            GameObject title = Label("Title", main.transform, "").gameObject;
            title.AddComponent<LocalizeTextMesh>().Text = Texts("Around the World", "Вокруг света", "Le tour du monde", "Volta ao mundo", "环游世界");
            title.GetComponent<LocalizeTextMesh>().Text.RussianBold = true;
            title.AddComponent<TweenDefault>();
            Set(title.GetComponent<TweenDefault>(), "_duration", 0.5f);
            Set(title.GetComponent<TweenDefault>(), "_startScale", Vector3.zero);
            GameObject logo = Ui("Logo", main.transform, typeof(Image), typeof(LocalizeImage));
            LocalizedSprite logos = new LocalizedSprite();
            foreach (string language in new[] { "English", "Russian", "French", "Portuguese", "Chinese" })
            {
                Set(logos, language, Sprite("logo" + language));
                Set(logos, language + "Material", Material("logo" + language));
            }
            logo.GetComponent<LocalizeImage>().Sprites = logos;
            Button("Play", main.transform, menu.OnPlayClick).gameObject.AddComponent<TweenDefault>();
            Button("Shop", main.transform, menu.OpenCharacterShopMenu);
            Button("Stars", main.transform, menu.OpenStarShopMenu);
            Button("Leaderboard", main.transform, delegate { Game.Social.ShowLeaderboard(); });
            Button("Achievements", main.transform, delegate { Game.Social.ShowAchievements(); });
            Button("Sound", main.transform, delegate { Game.Sound.IsOn = !Game.Sound.IsOn; });
            Button("TestSuite", main.transform, HeyzapManager.TestSuite);
            GameObject gift = Button("Gift", main.transform, null).gameObject;
            AwardButton award = gift.AddComponent<AwardButton>();
            gift.GetComponent<Button>().onClick.AddListener(award.OnAwardClick);
            Set(award, "TimeToNextLabel", Label("GiftTime", gift.transform, ""));
            ParticleSystem giftParticles = Obj("GiftParticles", gift.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            Set(award, "Particles", giftParticles);
            Set(game, "_awardButton", award);
            Set(menu, "MainMenu", main);

            GameObject gameMenu = MenuObject("GameMenu", canvas.transform);
            Label("Hint", gameMenu.transform, "").gameObject.AddComponent<LocalizeTextMesh>().Text =
                Texts("Hold to fly fast", "Держи, чтобы лететь быстрее", "Maintenez pour voler vite", "Segure para voar rápido", "按住快速飞行");
            Set(menu, "GameMenu", gameMenu);

            GameObject results = MenuObject("ResultsMenu", canvas.transform);
            Button("Replay", results.transform, menu.OnPlayClick);
            Button("Home", results.transform, menu.OpenMainMenu);
            Button("Share", results.transform, delegate
            {
                Game.Gameplay.TakeSnapshot();
                Game.Social.Share("Around the World", "I flew around the world!", Game.Gameplay.GameOverTexture);
            });
            Button("Video", results.transform, delegate { Game.Advertising.ShowRewardedVideo(); });
            Button("Leaderboard", results.transform, delegate { Game.Social.ShowLeaderboard(); });
            Set(menu, "ResultsMenu", results);

            GameObject stars = MenuObject("StarShopMenu", canvas.transform);
            Button("Stars500", stars.transform, delegate { Game.InApp.BuyProduct(MobileId.InAppStars500); });
            Button("Stars1500", stars.transform, delegate { Game.InApp.BuyProduct(MobileId.InAppStars1500); });
            Button("Stars4000", stars.transform, delegate { Game.InApp.BuyProduct(MobileId.InAppStars4000); });
            Button("NoAds", stars.transform, delegate { Game.InApp.BuyProduct(MobileId.InAppNoAds); });
            Button("Restore", stars.transform, delegate { Game.InApp.Restore(); });
            Button("Back", stars.transform, menu.OpenMainMenu);
            Set(menu, "StarShopMenu", stars);

            Set(menu, "CharacterShopMenu", BuildShopMenu(canvas.transform, prefabs));

            GameObject tutorial = MenuObject("Tutorial", canvas.transform);
            tutorial.AddComponent<Image>();
            Label("TutorialText", tutorial.transform, "").gameObject.AddComponent<LocalizeTextMesh>().Text =
                Texts("Tap to start. Hold to fly fast, let go to slow down.", "Коснись, чтобы начать.", "Touchez pour commencer.", "Toque para começar.", "点击开始。");
            Set(menu, "TutorialMenu", tutorial.AddComponent<Tutorial>());

            GameObject awardAnimation = Ui("AwardAnimation", canvas.transform, typeof(AwardAnimation));
            awardAnimation.GetComponent<AwardAnimation>().BirdHolder = Ui("AwardBird", awardAnimation.transform, typeof(Image)).GetComponent<Image>();
            awardAnimation.GetComponent<AwardAnimation>().Particles = Obj("AwardParticles", awardAnimation.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
            Button("Close", awardAnimation.transform, awardAnimation.GetComponent<AwardAnimation>().OnCloseClick);
            awardAnimation.SetActive(false);
            menu.AwardAnimation = awardAnimation.GetComponent<AwardAnimation>();
        }

        private static GameObject MenuObject(string name, Transform canvas)
        {
            GameObject menu = Ui(name, canvas, typeof(CanvasGroup));
            menu.SetActive(false);
            return menu;
        }

        private static GameObject BuildShopMenu(Transform canvas, Transform prefabs)
        {
            GameObject shopMenu = MenuObject("CharacterShopMenu", canvas);
            GameObject pages = Ui("Pages", shopMenu.transform, typeof(HorizontalScrollSnap));
            GameObject toggles = Ui("PageToggles", shopMenu.transform);
            CharacterShopUI shopUi = shopMenu.AddComponent<CharacterShopUI>();
            Set(shopUi, "_backButton", Button("Back", shopMenu.transform, shopUi.OnBackClick));
            Set(shopUi, "_pagePanel", pages);
            Set(shopUi, "_rectSnap", pages.GetComponent<HorizontalScrollSnap>());
            Set(shopUi, "_toggleHolder", toggles);
            Set(shopUi, "_appearTime", 1f);
            Set(shopUi, "_gridPrefab", Ui("Grid", prefabs, typeof(GridLayoutGroup)).GetComponent<GridLayoutGroup>());
            Set(shopUi, "_togglePrefab", Ui("PageToggle", prefabs, typeof(Toggle)).GetComponent<Toggle>());
            GameObject button = Ui("CharacterButton", prefabs, typeof(Image), typeof(ClickSound), typeof(TweenCircleButton), typeof(CharacterButton));
            Set(button.GetComponent<CharacterButton>(), "_icon", Ui("Icon", button.transform, typeof(Image)).GetComponent<Image>());
            Set(button.GetComponent<CharacterButton>(), "_lock", Ui("Lock", button.transform, typeof(Image)));
            Set(shopUi, "_buttonPrefab", button.GetComponent<CharacterButton>());
            return shopMenu;
        }
        #endregion
    }
}
