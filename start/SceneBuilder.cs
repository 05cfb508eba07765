// The host example's scene: the objects the game's jobs use, wired as the editor would.
using System.Linq;
using drataVio;
using drataVio.animations;
using drataVio.map;
using drataVio.scene.ui;
using drataVio.town;
using drataVio.town.probs;
using battle;
using battle.defense;
using battle.play;
using battle.start;
using prefabs;
using prefabs.profile;
using scene;
using scene.audio;
using scene.ui;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace start
{
    /// <summary>
    /// Build creates one instance, and its public fields keep references to built objects that
    /// callers inspect later; Program, for example, reads app.loadingScreen to know when loading
    /// has ended.
    /// </summary>
    public class SceneBuilder
    {
        public GameObject root;
        public App app;
        public GameController game;
        public CanvasController canvas;
        public TownCameraController townCamera;
        public CitizenSystemController citizens;
        public CowBullController cow;
        public HorseController horse;
        public TrainSystem train;
        public TownBattleController outpostBattle;
        public prefabs.InfoOverlay infoOverlay;

        /// <summary>
        /// Builds everything under an inactive root and wires it, then activates it: Awake runs on
        /// complete objects.
        /// </summary>
        public static SceneBuilder Build(string serverUrl)
        {
            var s = new SceneBuilder();
            s.root = new GameObject("scene");
            // Everything below is created under this inactive root, so objects can be linked to
            // each other in any order before any of them wakes.
            s.root.SetActive(false);

            Add<drataVio.core.TimerController>("timers", s.root);
            var sound = Add<SoundController>("sound", s.root);
            // SoundController.Play plays through this AudioSource, so without it the first sound
            // would fail; the source sits on the sound object itself.
            sound.source = sound.gameObject.AddComponent<AudioSource>();

            var ui = new GameObject("ui");
            ui.transform.SetParent(s.root.transform);
            s.canvas = Add<CanvasController>("canvas", ui);
            s.canvas.canvasScaler = s.canvas.gameObject.AddComponent<CanvasScaler>();

            // Game objects are built before windows; both receive the same ui parent for their
            // screen parts.
            s.BuildGame(ui);
            s.BuildWindows(ui);

            // App is added last, after everything it may refer to exists. AAction.Send builds each
            // request URL as serverUrl plus the action path, for example serverUrl + "getProfile".
            s.app = Add<App>("app", s.root);
            s.app.serverUrl = serverUrl;
            // The loading screen must be set before activation, because Program waits until it
            // goes inactive.
            s.app.loadingScreen = Add<LoadingScreen>("loadingScreen", ui);

            // Unity runs Awake only on objects active in the hierarchy. Everything left inactive
            // before this line, such as windows, the map and templates, wakes only when first
            // shown.
            s.root.SetActive(true);
            return s;
        }

        private void BuildGame(GameObject ui)
        {
            // GameController sits under root and every view sits under it, each view with its own
            // camera rig as a child.
            game = Add<GameController>("game", root);
            game.town = Add<TownController>("town", game.gameObject);
            // The chained assignment stores one controller both in the town and in townCamera.
            townCamera = game.town.cameraController = AddCamera<TownCameraController>(game.town.gameObject);
            BuildTownProps(game.town.gameObject);

            game.map = Add<MapController>("map", game.gameObject);
            game.map.cameraController = AddCamera<MapCameraController>(game.map.gameObject);
            // The map is switched off at once, so among the views only town and outpost wake
            // together with root.
            game.map.gameObject.SetActive(false);

            // The outpost view starts active, so that its camera's Start has run before a battle shows.
            game.outpost = Add<OutpostTownController>("outpost", game.gameObject);
            game.outpost.cameraController = AddCamera<TownCameraController>(game.outpost.gameObject);
            // The battle controller lives under the outpost and points back to it, while its play,
            // start and defense panels are created under ui instead.
            outpostBattle = game.outpost.battleController = Add<TownBattleController>("battle", game.outpost.gameObject);
            outpostBattle.view = game.outpost;
            outpostBattle.battlePlay = Add<BattlePlayController>("battlePlay", ui);
            outpostBattle.battlePlay.battle = outpostBattle;
            // The unit template is switched off, so the template object itself stays hidden.
            outpostBattle.battlePlay.unitPrefab.SetActive(false);
            outpostBattle.battleStart = Add<BattleStartController>("battleStart", ui);
            outpostBattle.battleDefense = Add<BattleDefenseController>("battleDefense", ui);
            // Called while root is still inactive, before any Awake in the scene has run.
            outpostBattle.HideViews();

            // Only town, map and outpost are listed as views; the controllers added after them are
            // plain components on game.
            game.views = new AView[] { game.town, game.map, game.outpost };
            game.battle = Add<BattleController>("battleController", game.gameObject);
            game.npc = Add<NpcTownController>("npc", game.gameObject);
            game.challenge = Add<ChallengeTownController>("challenge", game.gameObject);
            game.groupWar = Add<GroupWarTownController>("groupWarTown", game.gameObject);
            game.transport = Add<TransportTownController>("transport", game.gameObject);
            game.intro = Add<IntroController>("intro", game.gameObject);

            var hud = Add<HeadUpDisplay>("hud", ui);
            // The existing pvpButton is moved under the HUD; false keeps its local position,
            // rotation and scale instead of its world placement.
            game.pvpButton.transform.SetParent(hud.transform, false);
            game.groupWarCountdown = Add<GroupWarCountdown>("groupWarCountdown", hud.gameObject);
            game.groupWarStandings = Add<GroupWarStandings>("groupWarStandings", hud.gameObject);
            infoOverlay = game.infoOverlay = Add<InfoOverlay>("infoOverlay", ui);
            Add<Text>("info", game.infoOverlay.gameObject).text = "info";
        }

        /// <summary>
        /// Every view's camera is built the same way: a rig child holds the controller, its Camera
        /// and a ScreenFader child.
        /// </summary>
        private static T AddCamera<T>(GameObject view) where T : ACameraController
        {
            // The rig looks down on the ground from above; the camera pans in the rig's x and y.
            var rig = new GameObject("rig");
            rig.transform.SetParent(view.transform);
            rig.transform.localPosition = new Vector3(0, 50, 0);
            // Euler(90, 0, 0) turns the forward axis from +z to -y, so a camera 50 units up looks
            // straight down at the ground.
            rig.transform.localRotation = Quaternion.Euler(90, 0, 0);
            var controller = Add<T>("camera", rig);
            controller.camera = controller.gameObject.AddComponent<Camera>();
            controller.screenFader = Add<ScreenFader>("fader", controller.gameObject);
            return controller;
        }

        private void BuildTownProps(GameObject town)
        {
            citizens = Add<CitizenSystemController>("citizens", town);
            // Four way points on the corners of a 10 by 10 square.
            var points = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 10) };
            citizens.wayPoints = new CitizenWayPoint[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                citizens.wayPoints[i] = Add<CitizenWayPoint>("wayPoint" + i, citizens.gameObject);
                citizens.wayPoints[i].transform.position = points[i];
                citizens.wayPoints[i].drunkenChance = 0.2f;
                citizens.wayPoints[i].idleChance = 0.3f;
            }
            // Links are made in a second pass, because all of a point's neighbours must already
            // exist.
            for (int i = 0; i < points.Length; i++)
            {
                // Each point links to its successor and its predecessor around the square: for i =
                // 0 that is points 1 and 3, and for i = 3 it is points 0 and 2, since (i + 3) % 4
                // is i - 1 wrapped.
                citizens.wayPoints[i].nextWayPoints = new[] { citizens.wayPoints[(i + 1) % points.Length], citizens.wayPoints[(i + 3) % points.Length] };
            }
            citizens.citizens = new CitizenController[2];
            for (int i = 0; i < citizens.citizens.Length; i++)
            {
                var citizen = citizens.citizens[i] = Add<CitizenController>("citizen" + i, citizens.gameObject);
                // Each citizen carries its own NavMeshAgent and Animator on its object.
                citizen.navMeshAgent = citizen.gameObject.AddComponent<NavMeshAgent>();
                citizen.animator = citizen.gameObject.AddComponent<Animator>();
                citizen.isAdult = i == 0;
            }

            cow = Add<CowBullController>("cow", town);
            // The cow and horse animators get an AnimationExitBehaviour through AddAnimator; the
            // citizens' and the train's animators do not.
            cow.animator = AddAnimator(cow.gameObject);
            horse = Add<HorseController>("horse", town);
            horse.animator = AddAnimator(horse.gameObject);

            train = Add<TrainSystem>("trainSystem", town);
            // The train is a plain child object that carries the animator and both particle
            // systems, so they move together with it.
            train.train = new GameObject("train");
            train.train.transform.SetParent(train.transform);
            train.trainAnimator = train.train.AddComponent<Animator>();
            train.start = Add<Transform>("trainStart", train.gameObject);
            // trainStart stays at the train system's origin, while trainEnd lies 100 units along
            // local x.
            train.end = Add<Transform>("trainEnd", train.gameObject);
            train.end.localPosition = new Vector3(100, 0, 0);
            train.positionCurve = AnimationCurve.Linear(0, 0, 1, 1);
            // The position curve returns its input on 0 to 1; the wheel curve peaks at 1 halfway
            // and is 0 at both ends.
            train.wheeleCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
            train.smoke = Add<ParticleSystem>("smoke", train.train);
            train.steam = Add<ParticleSystem>("steam", train.train);
            train.speed = 0.1f;
        }

        private static Animator AddAnimator(GameObject go)
        {
            var animator = go.AddComponent<Animator>();
            animator.behaviours.Add(new AnimationExitBehaviour());
            return animator;
        }

        private void BuildWindows(GameObject ui)
        {
            var windows = new GameObject("windows");
            windows.transform.SetParent(ui.transform);
            // These two windows get no content beyond the FullscreenWindow itself.
            foreach (var name in new[] { "verifyEmail", "nameOrLogin" })
            {
                AddWindow<FullscreenWindow>(name, windows);
            }
            AddWindow<PvPDetailsPage>("pvpDetails", windows);
            Add<LogoutSettingEntity>("logout", AddWindow<FullscreenWindow>("settings", windows).gameObject);
            BuildQuests(windows);
            BuildOutposts(windows);
            BuildProfile(windows);

            // Feedback and the dialog sit under ui rather than under windows, and both start
            // inactive.
            Add<Feedback>("feedback", ui).gameObject.SetActive(false);
            var dialog = Add<Dialog>("dialog", ui);
            dialog.gameObject.SetActive(false);
        }

        private static void BuildQuests(GameObject windows)
        {
            // The quest entry below is a template: it is inactive, held as the scroller's
            // entryPrefab, and has three objective slots, a reward and a reward popup.
            var page = AddWindow<QuestsPageController>("quests", windows);
            var scroller = page.scroller = Add<QuestScroller>("scroller", page.gameObject);
            var entry = Add<QuestEntry>("questEntry", scroller.gameObject);
            entry.gameObject.SetActive(false);
            scroller.entryPrefab = entry;
            entry.objectives = new QuestObjective[3];
            for (int i = 0; i < entry.objectives.Length; i++)
            {
                entry.objectives[i] = Add<QuestObjective>("objective" + i, entry.gameObject);
            }
            entry.reward = Add<QuestReward>("reward", entry.gameObject);
            entry.rewardPopup = Add<QuestRewardPopup>("rewardPopup", page.gameObject);
            entry.rewardPopup.gameObject.SetActive(false);
        }

        private static void BuildOutposts(GameObject windows)
        {
            var page = AddWindow<OutpostsPageController>("outposts", windows);
            // Transport and sell share the page's transportAndSell object; buildings, reports and
            // the locked hint sit on the page itself.
            page.transport = Add<OutpostSectionTransport>("transportSection", page.transportAndSell);
            page.sell = Add<OutpostSectionSell>("sellSection", page.transportAndSell);
            page.buildings = Add<OutpostSectionBuildings>("buildingsSection", page.gameObject);
            page.reports = Add<OutpostSectionList>("reportsSection", page.gameObject);
            var scroller = page.reports.scroller = Add<TransportScroller>("reportList", page.reports.gameObject);
            var entry = Add<TransportEntry>("reportEntry", scroller.gameObject);
            // The report entry is an inactive template whose five icons load from Resources by
            // path; a missing file leaves that icon null.
            entry.gameObject.SetActive(false);
            entry.returnIcon = Resources.Load<Sprite>("icons/return");
            entry.razziaIcon = Resources.Load<Sprite>("icons/razzia");
            entry.patrolIcon = Resources.Load<Sprite>("icons/patrol");
            entry.blockIcon = Resources.Load<Sprite>("icons/block");
            entry.robberyIcon = Resources.Load<Sprite>("icons/robbery");
            scroller.entryPrefab = entry;
            page.lockedPane = Add<OutpostSectionHint>("lockedHint", page.gameObject);
            // Creates one nav item per ware type plus reports, in this order, each tagged with its
            // type and linked back to the page.
            page.navItems = new[] { "fur", "gold", "wood", "cattle", "reports" }.Select(type =>
            {
                var item = Add<OutpostNavItem>("nav_" + type, page.gameObject);
                item.tag = type;
                item.page = page;
                return item;
            }).ToArray();
            AddWindow<TransportDetailsPage>("transportDetails", windows);
        }

        /// <summary>
        /// The profile window with its four pages, the ranks window and the group window. Pages and
        /// entry templates start inactive.
        /// </summary>
        private static void BuildProfile(GameObject windows)
        {
            T Off<T>(string name, Component parent) where T : Component
            {
                var c = Add<T>(name, parent.gameObject);
                c.gameObject.SetActive(false);
                return c;
            }

            var w = AddWindow<ProfilePagesController>("profile", windows);
            var p = w.profile = Off<ProfilePageController>("profilePage", w);
            p._parent = w;
            p.image = Add<ProfileImage>("image", p.gameObject);
            p.groupIcon = Add<Logo>("groupIcon", p.gameObject);
            // The achievement template is built as an inactive Image object with
            // ProfileAchievement added to the same object.
            p.acvPrefab = Off<Image>("acv", p).gameObject.AddComponent<ProfileAchievement>();
            p.medalPrefab = Off<ProfileMedal>("medal", p);

            var m = w.medals = Off<MedalsPageController>("medals", w);
            m._parent = w;
            m.medalPrefab = Off<Medal>("medal", m);
            m.medalPrefab.gameObject.AddComponent<CanvasGroup>();

            var a = w.achievements = Off<AchievementsPageController>("achievements", w);
            a._parent = w;
            a.acvScroller = Add<AchievementScroller>("acvScroller", a.gameObject);
            // A row template holds two cards, left and right, both built by the local Card helper.
            var row = Off<AchievementRowEntity>("row", a);
            AchievementEntity Card(string name)
            {
                var card = Add<AchievementEntity>(name, row.gameObject);
                // The card is its own content, so hiding it hides its texts too.
                card._content = card.gameObject;
                card.gameObject.AddComponent<CanvasGroup>();
                return card;
            }
            row.left = Card("left");
            row.right = Card("right");
            // The inactive row becomes the achievement scroller's template.
            a.acvScroller.entryPrefab = row;

            var v = w.avatar = Off<AvatarPageController>("avatar", w);
            v._parent = w;
            // The item box and the cart each point back to the avatar page and hold an inactive
            // template created under that page.
            v.itemBox = Add<ItemBoxController>("itemBox", v.gameObject);
            v.itemBox.pageController = v;
            v.itemBox.avatarItemPrefab = Off<AvatarItemController>("item", v);
            v.cart = Add<CartItemListController>("cart", v.gameObject);
            v.cart.pageController = v;
            v.cart.cartItemPrefab = Off<CartItemController>("cartItem", v);
            v.preview = Add<PreviewImageController>("preview", v.gameObject);

            AddWindow<FullscreenWindow>("ranks", windows);
            var g = AddWindow<GroupWindow>("group", windows);
            // The group window, opened by GroupHelpers.DisplayProfile, gets a Logo child.
            g.logo = Add<Logo>("logo", g.gameObject);
        }

        private static T AddWindow<T>(string name, GameObject windows) where T : FullscreenWindow
        {
            var window = Add<T>(name, windows);
            window.gameObject.SetActive(false);
            return window;
        }

        public static T Add<T>(string name, GameObject parent) where T : Component
        {
            var go = new GameObject(name);
            // false keeps the identity local transform, so the child lands exactly on its parent's
            // position.
            go.transform.SetParent(parent.transform, false);
            // A component the new object already has is reused, so Add<Transform> returns the
            // Transform every GameObject owns; any other type goes to Host.AddFilled.
            return go.GetComponent<T>() ?? Host.AddFilled<T>(go);
        }
    }
}
