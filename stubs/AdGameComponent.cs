// Stand-in for the phone's ad service (Microsoft.Advertising.Mobile.Xna). There is no ad network
// here: while the component is enabled, each visible ad is drawn as a flat placeholder banner over
// its area, after the game's own drawing, and AdRefreshed is raised when a banner is first shown.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Advertising
{
    public class AdErrorEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Advertising.Mobile.Xna
{
    public class AdGameComponent : DrawableGameComponent
    {
        private readonly List<DrawableAd> ads = new List<DrawableAd>();
        private SpriteBatch spriteBatch;
        private Texture2D banner;

        private AdGameComponent(Game game) : base(game)
        {
        }

        public static AdGameComponent Current { get; private set; }

        public static void Initialize(Game game, string applicationId)
        {
            // The applicationId is ignored in this stub, while the real SDK uses it to identify
            // the app when requesting ads.
            Current = new AdGameComponent(game);
        }

        public DrawableAd CreateAd(string adUnitId, Rectangle area, bool autoRefresh)
        {
            // The adUnitId and autoRefresh are ignored, so each ad stays one fixed banner, where
            // the real SDK requests ads for that unit and refreshes them periodically.
            DrawableAd ad = new DrawableAd(area);
            ads.Add(ad);
            return ad;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            banner = new Texture2D(GraphicsDevice, 1, 1);
            banner.SetData(new[] { Color.LightGray });
        }

        public override void Draw(GameTime gameTime)
        {
            if (!Enabled)
            {
                return;
            }
            spriteBatch.Begin();
            foreach (DrawableAd ad in ads)
            {
                if (ad.Visible)
                {
                    spriteBatch.Draw(banner, ad.Area, Color.White);
                    ad.Shown();
                }
            }
            spriteBatch.End();
        }
    }

    public class DrawableAd
    {
        private bool shown;

        internal DrawableAd(Rectangle area)
        {
            Area = area;
        }

        internal Rectangle Area { get; private set; }

        public bool Visible { get; set; }
        public bool DropShadowEnabled { get; set; }
        public double LocationLatitude { get; set; }
        public double LocationLongitude { get; set; }

#pragma warning disable 67 // no ad network here, so no error is ever reported
        public event EventHandler<AdErrorEventArgs> ErrorOccurred;
#pragma warning restore 67
        public event EventHandler AdRefreshed;

        internal void Shown()
        {
            if (!shown && AdRefreshed != null)
            {
                AdRefreshed(this, EventArgs.Empty);
            }
            shown = true;
        }
    }
}
