/*
 * Runs a phone sleep timer: the user picks a length in minutes, starts a countdown, and the game
 * exits when the countdown reaches zero. While it runs, falling Z particles and a flashing warning
 * are drawn over the background. Each Update first loads settings from isolated storage, then
 * shows a one-time notice that must be accepted before the timer screen and ad banner appear. Taps
 * and holds are read as gestures and hit-tested against fixed screen rectangles, and Draw renders
 * from the same fields that Update changes. Settings are written as XML when the notice is
 * accepted, when the timer starts and every ten idle seconds, and a location lookup decides when
 * the ad component is enabled.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Device.Location;
using Microsoft.Phone.Shell;
using Microsoft.Advertising.Mobile.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Media;

namespace SimpleSleepWP7
{
    ///<summary>
    /// This is the main type for your game
    ///</summary>
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        private Texture2D backGround;
        private SpriteFont font;
        /// <summary>
        /// False until the first Update runs DoInitialLoad; while it is false, Update reads no
        /// input.
        /// </summary>
        bool settingsLoaded;

        /// <summary>
        /// Starts as defaults and is replaced by Load when a saved file is deserialized; Draw
        /// checks its notice flag even before loading has happened.
        /// </summary>
        private GameSettings gameSettings = new GameSettings();
        DrawableAd bannerAd;
        /// <summary>
        /// Created in CreateAd and disposed in Dispose; its first position fix supplies the
        /// banner's location.
        /// </summary>
        GeoCoordinateWatcher gcw = null;

        private Texture2D start;
        private Texture2D stop;
        private Texture2D arrows;
        private Texture2D background;
        private Texture2D reset;
        private Texture2D zTex;
        private Texture2D notice;

        private SoundEffect menuPing;
        private SoundEffect pop;
        private SoundEffect shimmer;
        private SoundEffectInstance menuPingInstance;
        private SoundEffectInstance popInstance;
        private SoundEffectInstance shimmerInstance;


        private SpriteFont timerFont;
        private SpriteFont consolas;

        /// <summary>
        /// True while the countdown runs; the start/stop button toggles it, and while it is true
        /// the arrow buttons are locked.
        /// </summary>
        bool timerStarted;
        /// <summary>
        /// Seconds counted since the start or the last reset; stopping keeps this value, so a later
        /// start resumes the same countdown.
        /// </summary>
        float timer;
        /// <summary>
        /// Chosen length in minutes, changed by 5 per tap or 30 per hold, and clamped to 5..180 at
        /// the end of each timer-screen Update.
        /// </summary>
        int sleepTimer = 30;
        List<Particle> zList = new List<Particle>();
        /// <summary>
        /// Seconds until the next Z particle spawns; after each spawn it is reset to a random value
        /// between 0.2 and 0.5 s.
        /// </summary>
        float zTimer;
        /// <summary>
        /// Selects which third of the screen width (0, 1 or 2) gets the next particle; it advances
        /// on every spawn, so spawns cycle across the width.
        /// </summary>
        int region;
        /// <summary>
        /// +1 while snoozeAlpha rises and -1 while it falls; see Snooze.
        /// </summary>
        int snoozeDir = 1;
        float snoozeAlpha;
        bool ready;
        public TouchCollection TouchState;
        float volume;
        /// <summary>
        /// Seconds accumulated while the timer is stopped; a save happens each time this passes 10.
        /// </summary>
        float saveTimer;
        /// <summary>
        /// Refilled each frame with every gesture queued by the touch panel, so each tap is handled
        /// exactly once.
        /// </summary>
        public readonly List<GestureSample> Gestures = new List<GestureSample>();
        private Random random = new Random();
        /// <summary>
        /// Hit areas in 480x800 screen coordinates, matching where Draw places the arrows, reset
        /// and start/stop images; the allow and exit areas are tested only while the notice is
        /// unaccepted.
        /// </summary>
        readonly Rectangle downArrow = new Rectangle(35, 210, 90, 90);
        readonly Rectangle upArrow = new Rectangle(370, 210, 90, 90);
        readonly Rectangle resetButton = new Rectangle(0, 640, 95, 75);
        readonly Rectangle startStop = new Rectangle(130, 400, 220, 205);
        readonly Rectangle allowButton = new Rectangle(15, 540, 450, 81);
        readonly Rectangle exitButton = new Rectangle(15, 630, 450, 81);

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // Fixed portrait 480x800 back buffer; all hit rectangles and draw positions assume
            // this size.
            graphics.PreferredBackBufferWidth = 480;
            graphics.PreferredBackBufferHeight = 800;
            graphics.IsFullScreen = true;
            Content.RootDirectory = "Content";
            // 333333 ticks of 100 ns is about 33.3 ms, so the game targets 30 frames per second;
            // all timing code scales by real elapsed seconds, not by frames.
            TargetElapsedTime = TimeSpan.FromTicks(333333);
            // While the game is inactive, it sleeps one second between frames.
            InactiveSleepTime = TimeSpan.FromSeconds(1);

        }

        /// <summary>
        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        /// </summary>
        protected override void Initialize()
        {
            // Only taps and holds are reported; a hold gives the larger 30-minute steps in Update.
            TouchPanel.EnabledGestures = GestureType.Tap | GestureType.Hold;
            // The ad component must be initialized and registered as a game component before
            // CreateAd asks it for a banner.
            AdGameComponent.Initialize(this, ApplicationId);
            Components.Add(AdGameComponent.Current);

            CreateAd();

            base.Initialize();
        }

        /// <summary>
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        /// </summary>
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);

            backGround = Content.Load<Texture2D>("background");
            start = Content.Load<Texture2D>("start");
            stop = Content.Load<Texture2D>("stop");
            arrows = Content.Load<Texture2D>("arrows");
            background = Content.Load<Texture2D>("background");
            reset = Content.Load<Texture2D>("refresh");
            zTex = Content.Load<Texture2D>("zTex");
            notice = Content.Load<Texture2D>("notice");
            timerFont = Content.Load<SpriteFont>("timerFont");
            consolas = Content.Load<SpriteFont>("consolas");

            menuPing = Content.Load<SoundEffect>("menuping");
            // Each sound gets one reusable, non-looping instance at 75% volume, which Update plays
            // on button presses.
            menuPingInstance = menuPing.CreateInstance();
            menuPingInstance.Volume = .75f;
            menuPingInstance.IsLooped = false;
            pop = Content.Load<SoundEffect>("pop");
            popInstance = pop.CreateInstance();
            popInstance.Volume = .75f;
            popInstance.IsLooped = false;
            shimmer = Content.Load<SoundEffect>("shimmer");
            shimmerInstance = shimmer.CreateInstance();
            shimmerInstance.Volume = .75f;
            shimmerInstance.IsLooped = false;
            // Called here so the phone does not lock or idle out while the countdown runs.
            DisableIdleDetection();
        }

        protected override void UnloadContent()
        {
        }

        /// <summary>
        /// Reads gameSettings from SimpleSleepWP7\gameSettings.dat in isolated storage and copies
        /// the saved minutes into sleepTimer. If the folder is absent, it writes a defaults file
        /// and leaves the in-memory settings as they are; if the folder exists but the file does
        /// not, nothing changes.
        /// </summary>
        private void Load()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.DirectoryExists("SimpleSleepWP7"))
                {
                    GameSettings newSet = new GameSettings();
                    string path = string.Format(@"{0}\{1}", "SimpleSleepWP7", "gameSettings.dat");
                    if (storage.FileExists(path))
                    {
                        using (IsolatedStorageFileStream file = storage.OpenFile(path, FileMode.Open))
                        {
                            XmlSerializer xml = new XmlSerializer(typeof(GameSettings));
                            // Deserialize throws on XML that does not describe a GameSettings, and
                            // the exception leaves this method with gameSettings unchanged.
                            newSet = (GameSettings)xml.Deserialize(file);
                        }
                        gameSettings = newSet;
                        settingsLoaded = true;
                        // The restored minutes are not clamped here; the timer-screen branch of
                        // Update clamps them to 5..180 on its first pass.
                        sleepTimer = gameSettings.lastTimerSetting;
                    }
                }
                else
                {
                    CreateNewFile(storage);
                }
            }
        }

        /// <summary>
        /// Writes the current gameSettings as XML, creating the folder first if needed; CreateFile
        /// replaces any existing file, so the file holds only the latest settings.
        /// </summary>
        private void Save()
        {
            bool directoryExists = false;
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.DirectoryExists("SimpleSleepWP7"))
                {
                    directoryExists = true;
                }
                else
                {
                    storage.CreateDirectory("SimpleSleepWP7");
                    directoryExists = true;
                }
                if (directoryExists)
                {
                    string path = string.Format(@"{0}\{1}", "SimpleSleepWP7", "gameSettings.dat");
                    using (IsolatedStorageFileStream file = storage.CreateFile(path))
                    {
                        XmlSerializer xml = new XmlSerializer(typeof(GameSettings));
                        xml.Serialize(file, gameSettings);
                    }
                }
            }
           
        }

        /// <summary>
        /// Creates the folder and writes a default GameSettings (notice not shown, 30 minutes);
        /// both callers invoke it only after finding the folder missing.
        /// </summary>
        private void CreateNewFile(IsolatedStorageFile storage)
        {
            GameSettings defaults = new GameSettings();
            storage.CreateDirectory("SimpleSleepWP7");
            string path = string.Format(@"{0}\{1}", "SimpleSleepWP7", "gameSettings.dat");
            using (IsolatedStorageFileStream file = storage.CreateFile(path))
            {
                XmlSerializer xml = new XmlSerializer(typeof(GameSettings));
                xml.Serialize(file, defaults);
            }
           
        }

        /// <summary>
        /// On a first run, makes sure the folder and a defaults file exist, then calls Load, which
        /// reads back the defaults just written.
        /// </summary>
        private void DoInitialLoad()
        {
            bool directoryExists = false;
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.DirectoryExists("SimpleSleepWP7"))
                {
                    directoryExists = true;
                }
                else
                {
                    CreateNewFile(storage);
                    directoryExists = true;
                }
            }
            if (directoryExists)
            {
                Load();
            }
        }

        /// <summary>
        /// Deletes every file in the settings folder but keeps the folder. GetFileNames returns
        /// bare names, so each is joined back onto the folder path. Afterwards Load finds the
        /// folder but no file, so it keeps the in-memory settings.
        /// </summary>
        private void DeleteState()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (storage.DirectoryExists("SimpleSleepWP7"))
                {
                    string[] files = storage.GetFileNames("SimpleSleepWP7\\*");
                    foreach (string file in files)
                    {
                        storage.DeleteFile(Path.Combine("SimpleSleepWP7", file));
                    }
                }
            }
        }

        /// <summary>
        /// Places a 480x80 banner at y 720, the bottom strip of the 800-high screen, hidden and
        /// with the ad component disabled. The location watcher started here enables the component,
        /// and Update makes the banner visible once the notice is accepted.
        /// </summary>
        private void CreateAd()
        {
            int virtualWidth = 480;
            int virtualHeight = 80;
            bannerAd = AdGameComponent.Current.CreateAd(
                    AdUnitId,
                    new Rectangle(0, 720, virtualWidth, virtualHeight),
                    true);
            bannerAd.ErrorOccurred += new EventHandler<Microsoft.Advertising.AdErrorEventArgs>(bannerAd_ErrorOccurred);
            bannerAd.AdRefreshed += new EventHandler(bannerAd_AdRefreshed);
            bannerAd.DropShadowEnabled = false;
            bannerAd.Visible = false;
            AdGameComponent.Current.Enabled = false;
            // The watcher is kept in a field so its handlers can stop it and Dispose can release
            // it.
            gcw = new GeoCoordinateWatcher();
            gcw.PositionChanged += new EventHandler<GeoPositionChangedEventArgs<GeoCoordinate>>(gcw_PositionChanged);
            gcw.StatusChanged += new EventHandler<GeoPositionStatusChangedEventArgs>(gcw_StatusChanged);
            gcw.Start();
        }


        private void bannerAd_AdRefreshed(object sender, EventArgs e)
        {
        }

        private void bannerAd_ErrorOccurred(object sender, Microsoft.Advertising.AdErrorEventArgs e)
        {
           
        }

        private void gcw_PositionChanged(object sender, GeoPositionChangedEventArgs<GeoCoordinate> e)
        {
            // The watcher stops after the first fix, so the banner receives a single location
            // before the component is enabled.
            gcw.Stop();
            bannerAd.LocationLatitude = e.Position.Location.Latitude;
            bannerAd.LocationLongitude = e.Position.Location.Longitude;
            AdGameComponent.Current.Enabled = true;
        }

        private void gcw_StatusChanged(object sender, GeoPositionStatusChangedEventArgs e)
        {
            // Disabled covers location services being off, so ads are still enabled when no
            // position will ever arrive.
            if (e.Status == GeoPositionStatus.Ready || e.Status == GeoPositionStatus.Disabled)
            {
                AdGameComponent.Current.Enabled = true;
            }
        }

        /// <summary>
        /// Releases the location watcher after the base game disposes; setting it to null keeps a
        /// second Dispose call from disposing it twice.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing && gcw != null)
            {
                gcw.Dispose();
                gcw = null;
            }
        }

        public float RandomBetween(float min, float max)
        {
            // Gives a uniform value in [min, max), since NextDouble is in [0, 1); for example, min
            // 0.2, max 0.5 and a draw of 0.5 give 0.35.
            return min + (float)random.NextDouble() * (max - min);
        }

        /// <summary>
        /// Disabling user idle detection keeps the screen from locking, and disabling application
        /// idle detection lets the app keep running under the lock screen. An
        /// InvalidOperationException from the service is swallowed, so startup continues.
        /// </summary>
        public void DisableIdleDetection()
        {
            try
            {
                PhoneApplicationService.Current.ApplicationIdleDetectionMode = IdleDetectionMode.Disabled;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void ExitProgram(float elapsed)
        {
            // Stops any media playback before exiting when the countdown ends.
            MediaPlayer.Stop();
            Exit();
        }

        //this allows the snooze text in the Draw method to flash
        //SnoozeDir is the directional multiplier that says
        //whether to increment or decrement the alpha (transparency)
        private void Snooze(float elapsed)
        {
            // Rising at 200 per second from 60 to past 220 takes 0.8 s, and falling at 384 per
            // second back below 60 takes about 0.42 s, so the text pulses roughly every 1.2 s.
            if (snoozeDir == 1)
            {
                snoozeAlpha += 200 * elapsed;
                if (snoozeAlpha > 220)
                {
                    snoozeDir = -1;
                }
            }
            // This check runs in the same call, so the frame that flips the direction to -1
            // already starts fading down.
            if (snoozeDir == -1)
            {
                snoozeAlpha -= 384 * elapsed;
                if (snoozeAlpha < 60)
                {
                    snoozeDir = 1;
                }
            }
            // Keeps a valid 0..255 alpha, since a long frame can overshoot either bound.
            snoozeAlpha = MathHelper.Clamp(snoozeAlpha, 0, 255);
        }
        /// <summary>
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            // Allows the game to exit
            if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
            {

                // Back exits immediately from any screen, including during a countdown.
                this.Exit();

            }
            // Frame time in seconds; all rates below (timer, spawns, fades) are per second.
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            // The first frame only loads settings; input and timing start on the next frame.
            if (settingsLoaded)
            {
                TouchState = TouchPanel.GetState();
               
                Gestures.Clear();


                while (TouchPanel.IsGestureAvailable)
                {
                    Gestures.Add(TouchPanel.ReadGesture());
                }
                // Until the notice is accepted, only the two notice buttons respond; every tap
                // plays the ping, even one outside both buttons.
                if (!gameSettings.IsNoticeShownYet())
                {
                    foreach (var gesture in Gestures)
                    {
                        switch (gesture.GestureType)
                        {
                            case GestureType.Tap:
                                


                                var point1 = new Point((int)gesture.Position.X, (int)gesture.Position.Y);
                                if(allowButton.Contains(point1))
                                {
                                    // Saved at once so the notice is not shown again on the next
                                    // launch.
                                    gameSettings.shownNotice = true;
                                    Save();
                                    bannerAd.Visible = true;
                                }
                                if(exitButton.Contains(point1))
                                {
                                   this.Exit();
                                }
                                menuPingInstance.Play();
                                break;
                        }
                    }
                }
                else if (gameSettings.IsNoticeShownYet())
                {
                    // Shows the banner once the notice is accepted, including on launches where
                    // the saved flag was already true.
                    if (!bannerAd.Visible)
                    {
                        bannerAd.Visible = true;
                    }
                    // Saves the chosen minutes every 10 seconds while idle, so adjustments survive
                    // an exit without pressing start.
                    if (!timerStarted)
                    {
                        saveTimer = saveTimer + elapsed;
                        if (saveTimer > 10)
                        {
                            gameSettings.lastTimerSetting = sleepTimer;
                            Save();
                            saveTimer = 0;
                        }
                    }
                    foreach (var gesture in Gestures)
                    {
                        Point point = new Point(0,0);
                        switch (gesture.GestureType)
                        {
                             case GestureType.Tap:

                                 point = new Point((int)gesture.Position.X, (int)gesture.Position.Y);
                                // Arrow taps are ignored while the countdown runs, but reset and
                                // start/stop always respond.
                                if (!timerStarted)
                                {
                                    if (downArrow.Contains(point))
                                    {
                                        sleepTimer -= 5;
                                        menuPingInstance.Play();
                                    }
                                    if (upArrow.Contains(point))
                                    {
                                        sleepTimer += 5;
                                        menuPingInstance.Play();
                                    }
                                }
                                if (resetButton.Contains(point))
                                {
                                    // Reset zeroes the elapsed seconds without stopping, so a
                                    // running countdown restarts from its full length; this is how
                                    // the final warning is dismissed.
                                    timer = 0;
                                 
                                    popInstance.Play();
                                }
                                if (startStop.Contains(point))
                                {

                                    // Starting saves the chosen minutes; stopping only pauses and
                                    // keeps timer, so the next start resumes.
                                    if(!timerStarted)
                                    {
                                        gameSettings.lastTimerSetting = sleepTimer;
                                        Save();
                                        shimmerInstance.Play();
                                    }
                                    else
                                    {
                                        popInstance.Play();
                                    }
                                    
                                    timerStarted = !timerStarted;
                                    // Particles are discarded on every toggle, so none linger
                                    // after a stop or carry into a new run.
                                    zList.Clear();
                                }
                                break;
                            case GestureType.Hold:
                                 point = new Point((int)gesture.Position.X, (int)gesture.Position.Y);
                                if (!timerStarted)
                                {
                                    if (downArrow.Contains(point))
                                    {
                                        // A hold changes the length by 30 minutes instead of 5;
                                        // the clamp below then caps it, so 170 + 30 = 200 becomes
                                        // 180 before Draw sees it.
                                        sleepTimer -= 30;
                                        menuPingInstance.Play();
                                    }
                                    if (upArrow.Contains(point))
                                    {
                                        sleepTimer += 30;
                                        menuPingInstance.Play();
                                    }
                                }
                                break;
                        }
                        
                    }

                    if (zList.Count > 0)
                    {
                        // Removes particles flagged dead during the previous frame's update before
                        // any new ones spawn.
                        zList.RemoveAll(delegate(Particle z)
                        {
                            return z.IsDead();
                        });
                    }

                    if (timerStarted)
                    {
                        zTimer -= elapsed;
                        if (zTimer < 0)
                        {
                            float YHeight1 = 130;
                            float YHeight2 = 200;
                            Vector2 p = Vector2.Zero;
                            // The three regions split the 480-pixel width into about 5-160,
                            // 160-320 and 320-475, within the band y 130-200, so consecutive Zs
                            // spread across the screen.
                            if (region == 0)
                            {
                                p = new Vector2(RandomBetween(5, 160), RandomBetween(YHeight1, YHeight2));
                            }
                            if (region == 1)
                            {
                                p = new Vector2(RandomBetween(160, 320), RandomBetween(YHeight1, YHeight2));
                            }
                            if (region == 2)
                            {
                                p = new Vector2(RandomBetween(320, 475), RandomBetween(YHeight1, YHeight2));
                            }
                            region = region + 1;
                            if (region > 2)
                            {
                                region = 0;
                            }
                            // Picks a random scale, a downward speed in pixels per second, a
                            // starting angle up to about 2π radians, and a color with only a
                            // random green channel.
                            float sc = RandomBetween(.65f, 1.2f);
                            float v = RandomBetween(45, 135);
                            float r = RandomBetween(0, 6.27f);
                            Color c = new Color(0, RandomBetween(0, 1f), 0);
                            zList.Add(new Particle(p, sc, v, r,c));
                            zTimer = RandomBetween(.2f, .5f);
                        }
                    }
                    if (timerStarted)
                    {

                        timer = timer + elapsed;
                        // Remaining seconds, truncated to whole seconds: 30 minutes with 1799.4 s
                        // elapsed gives 0.6, which truncates to 0 and ends the program.
                        float timeRemain = sleepTimer * 60 - timer;
                        timeRemain = (int)timeRemain;
                        if (timeRemain <= 0)
                        {

                            ExitProgram(elapsed);
                        }
                        // In the final 30 seconds, the warning text's alpha starts pulsing.
                        if (timeRemain <= 30)
                        {
                            Snooze(elapsed);
                        }
                        if (timerStarted)
                        {
                            foreach (Particle z in zList)
                            {
                                z.Update(elapsed);
                            }
                        }
                    }

                    // Runs on every frame of the timer screen, so it also catches a loaded
                    // lastTimerSetting outside the range.
                    sleepTimer = MathHelper.Clamp(sleepTimer, 5, 180);
                }
            }
            else
            {
                DoInitialLoad();
                // Set even when Load found the folder but no file, so loading is tried only once.
                settingsLoaded = true;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// This is called when the game should draw itself.
        /// </summary>
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            spriteBatch.Begin();
            // The background is drawn first; if the notice is unaccepted, the notice image is
            // drawn over everything at the end.
            spriteBatch.Draw(backGround,Vector2.Zero, Color.White);
            if (gameSettings.IsNoticeShownYet())
            {
                if (timerStarted)
                {
                    foreach (Particle z in zList)
                    {
                        // Multiplying the color by alpha/255 fades the tint, and the origin at the
                        // texture center makes rotation and scaling happen around the middle.
                        spriteBatch.Draw(zTex, z.GetPosition(), null, z.GetColor() * (z.GetAlpha() / 255), z.GetRotation(), new Vector2(zTex.Width / 2, zTex.Height / 2), z.GetScale(), SpriteEffects.None, 1);
                    }
                }
                if (!timerStarted)
                {
                    spriteBatch.Draw(arrows, new Vector2(40, 225), Color.White);
                }
                spriteBatch.Draw(reset, new Vector2(20, 665), Color.White);
                if (timerStarted)
                {
                    spriteBatch.Draw(stop, new Vector2(155, 415), Color.White);
                }
                else
                {
                    spriteBatch.Draw(start, new Vector2(155, 415), Color.White);
                }
                Vector2 size = timerFont.MeasureString(sleepTimer.ToString());
                // Centers text horizontally on x 240, half of the 480-pixel width; the minutes
                // number is shown only while stopped.
                Vector2 location = new Vector2(240 - size.X / 2, 195);
                if (!timerStarted)
                {
                    spriteBatch.DrawString(timerFont, sleepTimer.ToString(), location, Color.White);
                }
                // Uses the same remaining-time formula as Update, so the display matches the exit
                // check; while stopped, it shows the length minus any time already counted.
                float timeRemain = sleepTimer * 60 - timer;
                timeRemain = (int)timeRemain;
                string text = "Time Remaining:";
                size = consolas.MeasureString(text);
                location = new Vector2(240 - size.X / 2, 75);
                spriteBatch.DrawString(consolas, text, location, Color.White);
                TimeSpan ts = new TimeSpan(0, 0, (int)timeRemain);
                // Formatted as H:MM:SS; for example, 90 minutes with nothing elapsed is 5400 s and
                // shows 1:30:00.
                string text2 = string.Format("{0:0}:{1:00}:{2:00}",ts.Hours,ts.Minutes,ts.Seconds);
                size = consolas.MeasureString(text2);
                location = new Vector2(240 - size.X / 2, 105);
                spriteBatch.DrawString(consolas, text2, location, Color.Red);
                string text3;
                if (timerStarted)
                {
                    // From 30 down to 4 seconds the pulsing reset prompt is shown; at 3 seconds or
                    // fewer, it changes to the farewell text with the same pulsing alpha.
                    if (timeRemain <= 30 && timeRemain > 3)
                    {
                        text3 = "Press RESET To Continue";
                        size = consolas.MeasureString(text3);
                        location = new Vector2(240 - size.X / 2, 230);
                        spriteBatch.DrawString(consolas, text3, location, Color.Red * (snoozeAlpha / 255));
                    }
                    if (timeRemain <= 3)
                    {
                        string text4 = "GoodBye";
                        size = consolas.MeasureString(text4);
                        location = new Vector2(240 - size.X / 2, 230);
                        spriteBatch.DrawString(consolas, text4, location, Color.Red * (snoozeAlpha / 255));
                    }

                }

            }
            if (!gameSettings.IsNoticeShownYet())
            {
                spriteBatch.Draw(notice, Vector2.Zero, Color.White);
            }
          

            spriteBatch.End();
            base.Draw(gameTime);
        }

    /// <summary>
    /// Identifiers passed to AdGameComponent.Initialize and CreateAd.
    /// </summary>
    private static readonly string ApplicationId = "YOUR_APPLICATION_ID";

        private static readonly string AdUnitId = "YOUR_AD_UNIT_ID";
    }
}
