/*
 * Drives the player in scene 3 with held inputs and checks its position, velocity, facing, sprite
 * names, the camera that follows it and the bounce force from PlayerPhysics. Fifteen to twenty
 * idle frames at the start let the player land before anything is measured.
 */
using UnityEngine;
using Xunit;
using player;

namespace tests
{
    /// <summary>Jobs 1, 2, 5 and 7: moving, the animation states, the camera and bouncing.</summary>
    public class PlayerTests : Game
    {
        [Fact]
        public void PlayerSpawnsLandsRunsFlipsAndJumpsOnlyFromTheGround()
        {
            Load(3);
            // The spawn x, checked before any frame runs.
            Assert.Equal(0.8f, Player.getXpos(), 3);
            Play(15);
            Assert.True(Player.m_Grounded);
            Assert.Equal(0f, Player.m_Rigidbody2D.velocity.y);
            float y = Player.getYpos();

            Play(20, "right");
            Assert.True(Player.getXpos() > 1.5f);
            // The sign of the x scale is the facing: positive after running right, negative after
            // two frames left.
            Assert.True(Player.transform.localScale.x > 0);
            Play(2, "left");
            Assert.True(Player.transform.localScale.x < 0);

            Play(10, "jump");
            Assert.True(Player.getYpos() > y + 0.3f);
            float v = Player.m_Rigidbody2D.velocity.y;
            // Holding jump in mid-air adds nothing, so the upward speed keeps dropping.
            Play(1, "jump");
            Assert.True(Player.m_Rigidbody2D.velocity.y < v);
            // Eighty frames bring the player back to the height it started from.
            Play(80);
            Assert.Equal(y, Player.getYpos(), 2);
        }

        [Fact]
        public void CrouchIsSlowerAndBlocksTheJump()
        {
            Load(3);
            Play(15);
            // Ten frames of walking set the full-speed distance; five idle frames let the player
            // stop before the crouched walk.
            float y = Player.getYpos(), x = Player.getXpos();
            Play(10, "right");
            float walked = Player.getXpos() - x;
            Play(5);
            x = Player.getXpos();
            Play(10, "down", "right");
            // Crouching turns on the crouch object's BoxCollider2D.
            Assert.True(Player.GetComponent<Controls>().crouch.GetComponent<BoxCollider2D>().enabled);
            // Crouched walking is 0.36 of the full speed.
            Assert.InRange(Player.getXpos() - x, 0.1f, walked / 2);
            // Jump held while crouched leaves the height unchanged; after two free frames a jump
            // works again.
            Play(10, "down", "jump");
            Assert.Equal(y, Player.getYpos(), 2);
            Play(2);
            Play(10, "jump");
            Assert.True(Player.getYpos() > y + 0.3f);
        }

        [Fact]
        public void AnimationStatesFollowThePlayer()
        {
            Load(3);
            Play(20);
            Play(10, "right");
            Assert.StartsWith("run", SpriteOf("Player"));
            Play(10);
            Assert.StartsWith("idle", SpriteOf("Player"));
            Play(3, "jump");
            Play(5);
            Assert.StartsWith("jump", SpriteOf("Player"));
            Play(80);
            Play(6, "down");
            Assert.StartsWith("crouch", SpriteOf("Player"));
            Play(20);
            Play(6, "melee");
            // Six frames into the melee the sprite is exactly melee10.
            Assert.Equal("melee10", SpriteOf("Player"));
            Play(60);
            Play(6, "fire");
            Assert.StartsWith("throwing", SpriteOf("Player"));
            // A throw while running: once its animation has ended the run pose comes back.
            Play(60);
            Play(10, "left");
            Play(1, "left", "fire");
            Play(18, "left");
            Assert.StartsWith("run", SpriteOf("Player"));
            Play(60);
            // Standing on the minion: its next hit, taken standing still, shows damage before the flashes.
            Teleport(1.95f);
            Play(64);
            Assert.StartsWith("damage", SpriteOf("Player"));
        }

        [Fact]
        public void CameraFollowsXAndStepsItsHeightWhileThePlayerIsOutOfView()
        {
            // After 20 frames running right the camera's x matches the player's.
            Load(3);
            Play(20, "right");
            var cam = Obj("Main Camera").transform;
            Assert.Equal(Player.getXpos(), cam.position.x, 3);
            float camY = cam.position.y;
            Player.setPos(new Vector3(Player.getXpos(), 8));
            // Without gravity and speed the player hangs at y 8, out of view; in 30 frames the
            // camera rises by three steps of 2.325, 6.975 in all.
            Player.m_Rigidbody2D.gravityScale = 0;
            Player.m_Rigidbody2D.velocity = new Vector2(0, 0);
            Play(30);
            Assert.Equal(camY + 3 * 2.325f, cam.position.y, 3);
        }

        [Fact]
        public void JumpingOnAnEnemysHeadBouncesAndHurtsIt()
        {
            Load(3);
            Play(15);
            // At y 0.72 over the rat at x 7 and falling at 2, one frame lands the player on its
            // head.
            Player.setPos(new Vector3(7, 0.72f));
            Player.m_Rigidbody2D.velocity = new Vector2(0, -2);
            Play(1);
            // Falling at about 2.2 the push of 60 + 2 * 2.2 over one step of 0.02 s halves the fall.
            Assert.InRange(Player.m_Rigidbody2D.velocity.y, -1f, -0.5f);
            // The bounce takes the rat down to 1 health and marks the head as bounced.
            Assert.Equal(1, Health("Rat"));
            Assert.True(Get<blocks.Bounce>("Head").getHasBounced());

            // At rest at 3, then at 2, which resets the peak; falling at 2 at height 1:
            // a = 2 * 2 / (2 * (2 - 1)) = 2, the force 0.2 of it.
            Rigidbody2D body = Player.m_Rigidbody2D;
            body.gravityScale = 0;
            body.velocity = new Vector2(0, 0);
            foreach (float height in new[] { 3f, 2f })
            {
                Player.setPos(new Vector3(7, height));
                Play(1);
            }
            // At rest at the peak nothing has fallen: no force.
            Assert.Equal(0f, Player.GetComponent<PlayerPhysics>().getForce());
            // No frame runs before the force is read, so it comes from the position and velocity
            // just set.
            Player.setPos(new Vector3(7, 1));
            body.velocity = new Vector2(0, -2);
            Assert.Equal(0.4f, Player.GetComponent<PlayerPhysics>().getForce(), 4);
        }
    }
}
