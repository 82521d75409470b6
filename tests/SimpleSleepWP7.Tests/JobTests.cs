/*
 * Drives Game1 through App from an empty isolated store in each test, tapping fixed points on the
 * 480 by 800 screen and checking the saved settings, private fields, the exiting flag and pixel
 * colours. Accepted leads past the notice by tapping Allow, and FiveMinutesStarted builds on it to
 * set five minutes and start the count. App.Tap steps 0.1 s after the press and again after the
 * release, so every tap adds 0.2 s of game time, and the timer ranges below allow for that.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using Microsoft.Advertising.Mobile.Xna;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Xunit;

namespace SimpleSleepWP7.Tests
{
    /// <summary>
    /// One test a job, each from an empty store, with the placeholder art's colours read off the
    /// screen.
    /// </summary>
    public class JobTests : IDisposable
    {
        /// <summary>
        /// These are the placeholder art colours and screen points for the notice, arrows,
        /// start-stop and reset; the tests tell screen areas apart by these colours.
        /// </summary>
        private static readonly Color Notice = new Color(0x30, 0x38, 0x48);
        private static readonly Color Background = new Color(0x10, 0x18, 0x30);
        private static readonly Color Banner = Color.LightGray;
        private static readonly Point Allow = new Point(240, 580);
        private static readonly Point Down = new Point(80, 255);
        private static readonly Point Up = new Point(415, 255);
        private static readonly Point StartStop = new Point(240, 500);
        private static readonly Point Reset = new Point(45, 680);

        /// <summary>
        /// Clearing the store and the location variable gives each test first-start defaults and no
        /// location fix; the banner test sets its own.
        /// </summary>
        public JobTests()
        {
            App.ClearStore();
            Environment.SetEnvironmentVariable("SIMPLESLEEP_LOCATION", null);
        }

        public void Dispose()
        {
            App.ClearStore();
        }

        /// <summary>
        /// Tapping Allow on the notice makes the test begin on the timer screen.
        /// </summary>
        private static App Accepted()
        {
            App app = new App();
            app.Tap(Allow.X, Allow.Y);
            return app;
        }

        [Fact]
        public void FirstStartSavesDefaultsAndCoversTheScreenWithTheNotice()
        {
            using (App app = new App())
            {
                Assert.True(IsolatedStorageFile.GetUserStoreForApplication().DirectoryExists("SimpleSleepWP7"));
                Assert.False(App.Saved().shownNotice);
                Assert.Equal(30, App.Saved().lastTimerSetting);
                // The middle and the bottom strip, where the banner sits once the notice is
                // accepted, both show the notice colour.
                Assert.Equal(Notice, app.Pixel(240, 300));
                Assert.Equal(Notice, app.Pixel(240, 760));
            }
        }

        [Fact]
        public void AllowAcceptsTheNoticeWhileTapsElsewhereChangeNothing()
        {
            using (App app = new App())
            {
                // A tap near the top and one at the start-stop x but lower down both miss Allow.
                app.Tap(240, 100);
                app.Tap(StartStop.X, 625);
                Assert.False(App.Saved().shownNotice);
                Assert.False(app.Exiting);
                Assert.Equal(Notice, app.Pixel(240, 300));

                app.Tap(Allow.X, Allow.Y);
                Assert.True(App.Saved().shownNotice);
                Assert.True(app.Get<DrawableAd>("bannerAd").Visible);
                Assert.Equal(Background, app.Pixel(240, 150));
            }
        }

        [Fact]
        public void ExitOnTheNoticeClosesTheApp()
        {
            using (App app = new App())
            {
                // A tap at 240,670 while the notice shows asks the game to exit.
                app.Tap(240, 670);
                Assert.True(app.Exiting);
            }
        }

        [Fact]
        public void ArrowsStepTheMinutesWithinFiveTo180AndTheChoiceIsSavedWhileStopped()
        {
            using (App app = Accepted())
            {
                // From the default 30, a tap adds 5 and one hold adds 30 here: 30+5 gives 35, then
                // 65, then 60 after a Down tap.
                app.Tap(Up.X, Up.Y);
                Assert.Equal(35, app.Get<int>("sleepTimer"));
                app.Hold(Up.X, Up.Y);
                Assert.Equal(65, app.Get<int>("sleepTimer"));
                app.Tap(Down.X, Down.Y);
                Assert.Equal(60, app.Get<int>("sleepTimer"));
                // The saved value stays 30 until 10.5 s pass while stopped, and then becomes 60.
                Assert.Equal(30, App.Saved().lastTimerSetting);
                app.Step(10.5);
                Assert.Equal(60, App.Saved().lastTimerSetting);

                // Five holds would reach 60+150=210, so 180 is the top; seven holds down from 180
                // would reach -30, so 5 is the bottom.
                for (int i = 0; i < 5; i++)
                {
                    app.Hold(Up.X, Up.Y);
                }
                Assert.Equal(180, app.Get<int>("sleepTimer"));
                for (int i = 0; i < 7; i++)
                {
                    app.Hold(Down.X, Down.Y);
                }
                Assert.Equal(5, app.Get<int>("sleepTimer"));
            }
        }

        [Fact]
        public void StartSavesTheMinutesAndCountsDownAndStopKeepsTheTimeCounted()
        {
            using (App app = Accepted())
            {
                // Start saves 35 at once, unlike the arrows, and 20 s later there are particles in
                // zList.
                app.Tap(Up.X, Up.Y);
                app.Tap(StartStop.X, StartStop.Y);
                Assert.True(app.Get<bool>("timerStarted"));
                Assert.Equal(35, App.Saved().lastTimerSetting);
                app.Step(20);
                app.Step(0.1);
                Assert.NotEmpty(app.Get<List<Particle>>("zList"));

                // While the count runs, Up leaves 35. After Stop, the timer holds the 20 s step
                // plus the taps' 0.1 s steps, and 30 more seconds do not move it.
                app.Tap(Up.X, Up.Y);
                Assert.Equal(35, app.Get<int>("sleepTimer"));
                app.Tap(StartStop.X, StartStop.Y);
                Assert.False(app.Get<bool>("timerStarted"));
                float counted = app.Get<float>("timer");
                Assert.InRange(counted, 20, 21);
                app.Step(30);
                Assert.Equal(counted, app.Get<float>("timer"));
            }
        }

        [Fact]
        public void ResetStartsTheFullPeriodAgain()
        {
            using (App app = Accepted())
            {
                // After 100 s of counting, Reset keeps the timer running and brings it back to at
                // most the 0.2 s its own tap adds.
                app.Tap(StartStop.X, StartStop.Y);
                app.Step(100);
                app.Tap(Reset.X, Reset.Y);
                Assert.True(app.Get<bool>("timerStarted"));
                Assert.InRange(app.Get<float>("timer"), 0, 0.2f);
            }
        }

        /// <summary>
        /// Five Down taps take the default 30 to 5 minutes, which is 300 s; the Start tap's release
        /// step leaves the timer near 0.1.
        /// </summary>
        private static App FiveMinutesStarted()
        {
            App app = Accepted();
            for (int i = 0; i < 5; i++)
            {
                app.Tap(Down.X, Down.Y);
            }
            app.Tap(StartStop.X, StartStop.Y);
            Assert.InRange(app.Get<float>("timer"), 0.09f, 0.11f);
            return app;
        }

        [Fact]
        public void TheReminderFlashesOnlyInTheLastThirtySecondsRisingSlowlyAndFallingFast()
        {
            using (App app = FiveMinutesStarted())
            {
                // The count is about 268.85 s of 300 here, with alpha still 0. Each 0.25 s step
                // then raises it by 50, up to 200, before it drops to 154 and 58 and rises again
                // to 108.
                app.Step(268.75);
                Assert.Equal(0, app.Get<float>("snoozeAlpha"));
                float[] flash = { 50, 100, 150, 200, 154, 58, 108 };
                foreach (float alpha in flash)
                {
                    app.Step(0.25);
                    Assert.Equal(alpha, app.Get<float>("snoozeAlpha"), 2);
                }
            }
        }

        [Fact]
        public void TimeUpClosesTheAppOnceLessThanASecondIsLeft()
        {
            using (App app = FiveMinutesStarted())
            {
                // The count reaches about 298.85 s, 1.15 s short of 300, and the game runs on; 0.3
                // s more leaves 0.85 s and the game exits.
                app.Step(298.75);
                Assert.False(app.Exiting);
                app.Step(0.3);
                Assert.True(app.Exiting);
            }
        }

        [Fact]
        public void NextStartSkipsTheNoticeAndBringsBackTheLastMinutes()
        {
            // Start saves 35 and the accepted notice before the first game is disposed, and the
            // second game reads both back.
            using (App app = Accepted())
            {
                app.Tap(Up.X, Up.Y);
                app.Tap(StartStop.X, StartStop.Y);
            }
            using (App app = new App())
            {
                Assert.Equal(35, app.Get<int>("sleepTimer"));
                Assert.Equal(Background, app.Pixel(240, 150));
            }
        }

        [Fact]
        public void TheBannerTakesTheLocationAndShowsOnceTheNoticeIsAccepted()
        {
            // The stub watcher reads this fix on Start, and the banner must carry it.
            Environment.SetEnvironmentVariable("SIMPLESLEEP_LOCATION", "47.61,-122.33");
            using (App app = new App())
            {
                DrawableAd banner = app.Get<DrawableAd>("bannerAd");
                Assert.True(AdGameComponent.Current.Enabled);
                Assert.Equal(47.61, banner.LocationLatitude);
                Assert.Equal(-122.33, banner.LocationLongitude);
                // Before Allow the notice also hides the bottom strip; after it, the banner shows
                // light gray at y 760 with the background at 715 above it.
                Assert.Equal(Notice, app.Pixel(240, 760));

                app.Tap(Allow.X, Allow.Y);
                Assert.Equal(Banner, app.Pixel(240, 760));
                Assert.Equal(Background, app.Pixel(240, 715));
            }
        }

        [Fact]
        public void StartKeepsTheScreenOn()
        {
            // Both modes are set to Enabled first, and creating the game alone, with no tap, must
            // turn them to Disabled.
            PhoneApplicationService.Current.ApplicationIdleDetectionMode = IdleDetectionMode.Enabled;
            PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Enabled;
            using (App app = new App())
            {
                Assert.Equal(IdleDetectionMode.Disabled, PhoneApplicationService.Current.ApplicationIdleDetectionMode);
                Assert.Equal(IdleDetectionMode.Disabled, PhoneApplicationService.Current.UserIdleDetectionMode);
            }
        }
    }
}
