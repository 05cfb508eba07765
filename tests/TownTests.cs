/*
 * Tests the town's touch camera and the scene's props by feeding touches and time to the Host.
 * Touch sets the touches for one 0.1 s frame, Finger builds a touch that moves only along x, and
 * DragRight and Spread combine these into gestures that end with an empty frame. The camera tests
 * cover the pan clamp box, the pinch zoom limits, the locks and the animated PanTo. The other
 * tests cover the canvas scaler, the loading bar's easing, and the citizens, animals and train
 * that animate on their own.
 */
using System.Linq;
using drataVio.town;
using scene;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class TownCameraTests : SceneTest
    {
        private TownCameraController Camera => scene.townCamera;

        private static void Touch(params Touch[] touches)
        {
            Input.SetTouches(touches);
            Host.Step(0.1f);
        }

        private static Touch Finger(float x, float y, TouchPhase phase, float dx = 0)
        {
            return new Touch { position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0), phase = phase };
        }

        /// <summary>
        /// Drags the finger from the middle of the screen to the right edge, as often as asked.
        /// </summary>
        private static void DragRight(int times = 1)
        {
            for (int i = 0; i < times; i++)
            {
                Touch(Finger(960, 540, TouchPhase.Began));
                Touch(Finger(1920, 540, TouchPhase.Moved));
            }
            // The empty frame lifts every finger, so the next gesture starts fresh.
            Touch();
        }

        private static void Spread(float by)
        {
            // For Spread(50) the fingers sit at 910 and 1010 with deltas of -50 and +50, so one
            // frame earlier both were at 960.
            Touch(Finger(960 - by, 540, TouchPhase.Moved, -by), Finger(960 + by, 540, TouchPhase.Moved, by));
            Touch();
        }

        [Fact]
        public void DragMovesAgainstTheFingerInsideTheClampBox()
        {
            DragRight();
            // the ground under the finger stays under it: half the view's width at field of view 12
            Assert.InRange(Camera.transform.localPosition.x, -9.35f, -9.33f);
            Assert.Equal(0, Camera.transform.localPosition.z);

            // a pinch that ends with one finger left pans on from where the camera is
            var at = Camera.transform.localPosition;
            Touch(Finger(960, 540, TouchPhase.Began), Finger(1200, 540, TouchPhase.Began));
            Touch(Finger(1000, 540, TouchPhase.Moved));
            Assert.Equal(at, Camera.transform.localPosition);

            DragRight(5);
            // Five more drags would carry the camera far past the box, so x stops at the edge,
            // -22.
            Assert.Equal(-22f, Camera.transform.localPosition.x, 0.01f);
        }

        [Fact]
        public void SpreadZoomsInWithinLimitsAndWidensTheBox()
        {
            // From a field of view of 12, spreading by 50 on each side narrows the view to 9, and
            // a spread of 500 hits the minimum.
            Spread(50);
            Assert.Equal(9f, Camera.camera.fieldOfView, 0.001f);
            Spread(500);
            Assert.Equal(TownCameraController.MIN_FIELD_OF_VIEW, Camera.camera.fieldOfView);
            // Zoomed in, the box is wider: fifteen drags stop at -38 instead of -22.
            DragRight(15);
            Assert.Equal(-38f, Camera.transform.localPosition.x, 0.01f);

            // Two fingers starting at the screen edges and each moving 960 towards the other pinch
            // the view out to the maximum.
            Touch(Finger(0, 540, TouchPhase.Moved, 960), Finger(1920, 540, TouchPhase.Moved, -960));
            Assert.Equal(TownCameraController.MAX_FIELD_OF_VIEW, Camera.camera.fieldOfView);
        }

        [Fact]
        public void LockedPanningOrOverUiTouchesDoNothing()
        {
            // A drag that starts over UI is ignored.
            EventSystem.pointerOverUI = true;
            DragRight();
            EventSystem.pointerOverUI = false;
            Assert.Equal(Vector3.zero, Camera.transform.localPosition);

            // While PanTo is animating, drags do nothing.
            Camera.PanTo(TownCameraController.STATE_DEFAULT);
            Assert.True(Camera.IsAnimating());
            Touch(Finger(960, 540, TouchPhase.Began));
            Touch(Finger(1920, 540, TouchPhase.Moved));
            Assert.Equal(Vector3.zero, Camera.transform.localPosition);

            // In the battle start state both panning and zoom stay locked, at the state's position
            // and a field of view of 5.5.
            Camera.SetState(TownCameraController.STATE_BATTLE_START);
            DragRight();
            Spread(50);
            Assert.Equal(TownCameraController.STATE_BATTLE_START.position, Camera.transform.localPosition);
            Assert.Equal(5.5f, Camera.camera.fieldOfView);

            Camera.SetState(TownCameraController.STATE_DEFAULT);
            // Back in the default state, drags move the camera again.
            DragRight();
            Assert.NotEqual(Vector3.zero, Camera.transform.localPosition);
        }

        [Fact]
        public void PanToReachesTheStateAndTellsTheListeners()
        {
            int ready = 0;
            bool resolved = false;
            // A second PanTo starts 0.1 s into the first one. The listener added after both calls
            // counts one ready event within 1.1 s, when the camera has reached the battle middle
            // position at a field of view of 6 and is locked.
            Camera.PanTo(TownCameraController.STATE_BATTLE_START);
            Host.Step(0.1f);
            Camera.PanTo(TownCameraController.STATE_BATTLE_MIDDLE).Then(() => resolved = true);
            Camera.OnCameraReady += c => ready++;
            Assert.Equal(0, ready);

            Host.Run(1.1f);
            Assert.True(resolved);
            Assert.Equal(1, ready);
            Assert.Equal(TownCameraController.STATE_BATTLE_MIDDLE.position, Camera.transform.localPosition);
            Assert.Equal(6f, Camera.camera.fieldOfView);
            Assert.True(Camera.IsLocked());
        }
    }

    public class CanvasAndLoadingTests : SceneTest
    {
        [Fact]
        public void ScreenChangesSetTheReferenceResolution()
        {
            var scaler = scene.canvas.canvasScaler;
            // A 2400x1080 screen is kept as given, and a 1440x1080 screen becomes 1920x1440, which
            // has the same 4:3 shape. A reference resolution set to zero is left alone by later
            // screen changes.
            Host.SetScreen(2400, 1080);
            Assert.Equal(new Vector2(2400, 1080), scaler.referenceResolution);
            Host.SetScreen(1440, 1080);
            Assert.Equal(new Vector2(1920, 1440), scaler.referenceResolution);
            Host.SetScreen(2560, 1440, 200, true);
            Assert.Equal(new Vector2(2560, 1440), scaler.referenceResolution);

            scaler.referenceResolution = Vector2.zero;
            Host.SetScreen(2560, 1440, 200, true);
            Assert.Equal(Vector2.zero, scaler.referenceResolution);
        }

        [Fact]
        public void LoadingBarEasesTowardsRealProgressButNeverBack()
        {
            var loading = scene.app.loadingScreen;
            // Showing the screen starts the bar at zero, printed as a percentage.
            loading.Show();
            Assert.Equal(0, loading.slider.value);
            Assert.Equal(0f.ToString("P0"), loading.txtProgress.text);

            loading.SetProgress(0.5f);
            // One 0.1 s frame after the progress is set to 0.5, the bar reads 0.515. A lower
            // progress reported later does not pull it back, and the bar keeps growing.
            Host.Step(0.1f);
            Assert.Equal(0.515f, loading.slider.value, 0.0001f);

            loading.SetProgress(0.1f);
            Host.Step(0.1f);
            Assert.True(loading.slider.value > 0.515f);

            loading.SetProgress(1f);
            // Even with the progress at 1, five seconds leave the bar at 0.99.
            Host.Run(5);
            Assert.Equal(0.99f, loading.slider.value);
        }
    }

    public class TownPropTests : SceneTest
    {
        public TownPropTests() : base(false)
        {
        }

        [Fact]
        public void CitizensStartApartAndWalkBetweenWayPoints()
        {
            // A fixed seed makes the random starts repeatable. After 0.01 s each citizen stands
            // within 0.1 of a waypoint, and the first two stand on different ones.
            Random.InitState(3);
            Host.Step(0.01f);
            var points = scene.citizens.wayPoints.Select(w => w.transform.position).ToArray();
            var starts = scene.citizens.citizens.Select(c => points.First(p => Vector3.Distance(p, c.transform.position) < 0.1f)).ToArray();
            Assert.NotEqual(starts[0], starts[1]);

            var visited = scene.citizens.citizens.Select(c => new System.Collections.Generic.HashSet<Vector3>()).ToArray();
            bool walked = false;
            // 1200 frames of 0.1 s make two simulated minutes. Each citizen must land exactly on
            // at least three waypoints and must walk at some point.
            for (int frame = 0; frame < 1200; frame++)
            {
                Host.Step(0.1f);
                for (int i = 0; i < visited.Length; i++)
                {
                    var citizen = scene.citizens.citizens[i];
                    visited[i].UnionWith(points.Where(p => p == citizen.transform.position));
                    walked |= citizen.animator.GetBool("walk");
                }
            }
            Assert.True(walked);
            Assert.All(visited, v => Assert.True(v.Count >= 3));
        }

        [Fact]
        public void AnimalsKeepPlayingTheirIdleAnimations()
        {
            // 100 s of play must fire at least five idle triggers on each animal, and the cow's
            // triggers may only be lookAround or lookDown.
            Host.Run(100);
            Assert.True(scene.cow.animator.triggers.Count >= 5);
            Assert.True(scene.horse.animator.triggers.Count >= 5);
            Assert.All(scene.cow.animator.triggers, t => Assert.Contains(t, new[] { "lookAround", "lookDown" }));
        }

        [Fact]
        public void TrainRunsFromStartToEndAndHides()
        {
            var train = scene.train;
            Host.Step(0.1f);
            Assert.False(train.train.activeSelf);
            int frames = 0;
            // Waits up to 1900 frames, which is 190 s, for the train to appear.
            while (!train.train.activeSelf && frames++ < 1900)
                Host.Step(0.1f);
            Host.Run(5);
            // Five seconds after it appears, the train is near x 50 with its smoke 0.5 s in. After
            // 5.2 s more, it is hidden at its end point.
            Assert.Equal(50f, train.train.transform.position.x, 1f);
            Assert.Equal(0.5f, train.smoke.time, 0.02f);
            Host.Run(5.2f);
            Assert.False(train.train.activeSelf);
            Assert.Equal(train.end.position, train.train.transform.position);
        }
    }
}
