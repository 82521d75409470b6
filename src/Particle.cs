/*
 * Models one drifting Z drawn during the countdown: it falls at a fixed speed, turns slowly, fades
 * in quickly, then fades out while shrinking until it marks itself dead. Game1 creates each
 * particle, calls Update every frame, reads the getters when drawing, and removes the particle
 * once IsDead is true.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
namespace SimpleSleepWP7
{
    public class Particle
    {
        private float Rotation;
        private Vector2 Pos;
        private float scale;
        private float alpha;
        private float vel;
        private bool dead;
        private bool fadeIn;
        private Color col;

        public Particle(Vector2 p, float s, float v, float r,Color c)
        {
            Pos = p;
            scale = s;
            alpha = 0;
            vel = v;
            Rotation = r;
            dead = false;
            fadeIn = true;
            col = c;
        }
        public Vector2 GetPosition()
        {
            return Pos;
        }

        public float GetScale()
        {
            return scale;
        }

        public float GetAlpha()
        {
            return alpha;
        }
        public float GetRotation()
        {
            return Rotation;
        }

        public bool IsDead()
        {
            return dead;
        }
        public Color GetColor()
        {
            return col;
        }

        public void Update(float elapsed)
        {
            Pos.Y += vel * elapsed;
            // Turns π/6 radians per second, one full turn every 12 seconds.
            Rotation = Rotation + MathHelper.Pi * elapsed / 6;
            if (!fadeIn)
            {
                alpha -= 130 * elapsed;
                if (alpha < 0)
                {
                    alpha = 0;
                }
                scale -= .35f * elapsed;
                // Fading at 130 per second takes about 1.9 s to drop below 5, but a particle of
                // scale 0.65 shrinks below 0.05 after about 1.7 s; falling past y 700 also ends
                // it.
                if (alpha < 5 || Pos.Y > 700 || scale < .05f)
                {
                    dead = true;
                }
            }
            else
            {
                // At 430 per second, alpha reaches 255 in about 0.59 s, and the fade-out phase
                // begins.
                alpha += 430 * elapsed;
                if(alpha > 255)
                {
                    alpha = 255;
                    fadeIn = false;
                }
            }
        }
    }
}
