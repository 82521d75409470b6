/*
 * Steps single particles by hand through Update and checks them only through GetAlpha, GetScale
 * and IsDead.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace SimpleSleepWP7.Tests
{
    public class ParticleTests
    {
        [Fact]
        public void ParticlesFadeInFullyThenFadeAndShrinkUntilTheyDie()
        {
            // Alpha climbs to 129 after 0.3 s and reaches 255 at 0.6 s. This particle at y 690
            // then dies within the next 0.01 s.
            Particle below = new Particle(new Vector2(100, 690), 1.2f, 100, 0, Color.Green);
            below.Update(0.3f);
            Assert.Equal(129, below.GetAlpha(), 3);
            below.Update(0.3f);
            Assert.Equal(255, below.GetAlpha());
            Assert.False(below.IsDead());
            below.Update(0.01f);
            Assert.True(below.IsDead());

            // The same particle at the origin lives on, with alpha 125 and scale 0.85 at 1.6 s,
            // and dies by 2.55 s.
            Particle faded = new Particle(Vector2.Zero, 1.2f, 0, 0, Color.Green);
            faded.Update(0.6f);
            faded.Update(1);
            Assert.Equal(125, faded.GetAlpha(), 3);
            Assert.Equal(0.85f, faded.GetScale(), 3);
            Assert.False(faded.IsDead());
            faded.Update(0.95f);
            Assert.True(faded.IsDead());

            // With 0.65 as its second argument, a particle still lives at 2.3 s and dies by 2.4 s.
            Particle shrunk = new Particle(Vector2.Zero, 0.65f, 0, 0, Color.Green);
            shrunk.Update(0.6f);
            shrunk.Update(1.7f);
            Assert.False(shrunk.IsDead());
            shrunk.Update(0.1f);
            Assert.True(shrunk.IsDead());
        }
    }
}
