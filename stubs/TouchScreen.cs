// Stand-in for the phone's touch screen. MonoGame's DesktopGL platform feeds TouchPanel nothing, so
// this component reads the mouse over the game window each frame and hands the left button to
// TouchPanel as one finger, through MonoGame's internal TouchPanel.AddEvent. MonoGame's own gesture
// recognizer then makes the taps and holds.
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace SimpleSleepWP7
{
    public class TouchScreen : GameComponent
    {
        private static readonly MethodInfo addEvent = typeof(TouchPanel).GetMethod("AddEvent",
            BindingFlags.Static | BindingFlags.NonPublic, null,
            new[] { typeof(int), typeof(TouchLocationState), typeof(Vector2), typeof(bool) }, null);
        private bool down;

        public TouchScreen(Game game) : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            MouseState mouse = Mouse.GetState();
            bool pressed = mouse.LeftButton == ButtonState.Pressed && Game.IsActive;
            if (pressed || down)
            {
                Touch(!pressed ? TouchLocationState.Released : down ? TouchLocationState.Moved : TouchLocationState.Pressed,
                    new Vector2(mouse.X, mouse.Y));
            }
            down = pressed;
        }

        /// <summary>
        /// Hands one event of the single finger to TouchPanel, as the phone's screen would.
        /// </summary>
        public static void Touch(TouchLocationState state, Vector2 position)
        {
            addEvent.Invoke(null, new object[] { 0, state, position, false });
        }
    }
}
