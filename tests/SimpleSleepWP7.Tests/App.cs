using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace SimpleSleepWP7.Tests
{
    /// <summary>
    /// Game1 joined to the touch screen as Program joins it, stepped one Update at a time through
    /// the game's own update path, with touches handed over as the touch screen hands them.
    /// </summary>
    public sealed class App : IDisposable
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        public readonly Game1 Game = new Game1();
        private TimeSpan total;

        public App()
        {
            Game.Components.Add(new TouchScreen(Game));
            Game.RunOneFrame();
        }

        public void Step(double seconds)
        {
            TimeSpan elapsed = TimeSpan.FromSeconds(seconds);
            total += elapsed;
            typeof(Game).GetMethod("DoUpdate", Hidden).Invoke(Game, new object[] { new GameTime(total, elapsed) });
        }

        public void Tap(int x, int y)
        {
            TouchScreen.Touch(TouchLocationState.Pressed, new Vector2(x, y));
            Step(0.1);
            TouchScreen.Touch(TouchLocationState.Released, new Vector2(x, y));
            Step(0.1);
        }

        public void Hold(int x, int y)
        {
            TouchScreen.Touch(TouchLocationState.Pressed, new Vector2(x, y));
            Step(1.1);
            Step(0.1);
            TouchScreen.Touch(TouchLocationState.Released, new Vector2(x, y));
            Step(0.1);
        }

        public T Get<T>(string field)
        {
            return (T)typeof(Game1).GetField(field, Hidden).GetValue(Game);
        }

        public bool Exiting
        {
            get { return (bool)typeof(Game).GetField("_shouldExit", Hidden).GetValue(Game); }
        }

        /// <summary>
        /// Draws one frame as Game1 and its components draw it, onto a screen-sized target, and
        /// reads one pixel back.
        /// </summary>
        public Color Pixel(int x, int y)
        {
            using (RenderTarget2D screen = new RenderTarget2D(Game.GraphicsDevice, 480, 800))
            {
                Game.GraphicsDevice.SetRenderTarget(screen);
                typeof(Game1).GetMethod("Draw", Hidden).Invoke(Game, new object[] { new GameTime(total, TimeSpan.Zero) });
                Game.GraphicsDevice.SetRenderTarget(null);
                Color[] pixel = new Color[1];
                screen.GetData(0, new Rectangle(x, y, 1, 1), pixel, 0, 1);
                return pixel[0];
            }
        }

        /// <summary>
        /// Disposing a game shuts MonoGame's sound down without marking it so, and the next game in
        /// this process would find no sound; marking it lets that game start its sound again.
        /// </summary>
        public void Dispose()
        {
            Game.Dispose();
            typeof(SoundEffect).GetField("_systemState", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        }

        public static void ClearStore()
        {
            IsolatedStorageFile.GetUserStoreForApplication().Remove();
        }

        public static GameSettings Saved()
        {
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            using (Stream file = storage.OpenFile(@"SimpleSleepWP7\gameSettings.dat", FileMode.Open))
            {
                return (GameSettings)new XmlSerializer(typeof(GameSettings)).Deserialize(file);
            }
        }
    }
}
