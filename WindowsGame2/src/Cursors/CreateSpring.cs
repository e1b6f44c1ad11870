/*
 * A cursor tool that joins two objects with a linear spring. A left press records the object under
 * the pointer and the press point in that object's body coordinates. A later release over a
 * different object creates a spring from the recorded point to the release point. startObj carries
 * this state between the two Update calls and is cleared by every release that follows a press
 * that hit an object. The new spring is added to the physics simulator and also, wrapped in
 * CustomSpring, to simulator.Springs.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using WindowsGame2.Objs;

namespace WindowsGame2.Cursors
{
    /// <summary>
    /// 押したオブジェと離したオブジェを、押した位置と離した位置でスプリングにつなぐ。
    /// </summary>
    public class CreateSpring : CursorState
    {
        /// <summary>
        /// Stiffness and damping given to every spring this tool creates.
        /// </summary>
        private const float SPRING_CONSTANT = 10f;
        private const float DAMPING_CONSTANT = 5f;

        private CustomPhysicsSimulator simulator;

        /// <summary>
        /// Object under the pointer at the last press. It is null when that press missed or after
        /// the release has been handled.
        /// </summary>
        private Obj startObj;
        /// <summary>
        /// The press point is kept in startObj's body coordinates, so it names a spot on the object
        /// rather than a spot in the world.
        /// </summary>
        private Vector2 startPoint;

        public CreateSpring(CustomPhysicsSimulator simulator)
        {
            this.simulator = simulator;
            Texture = TextureManager.CreateSpring;
        }

        /// <summary>
        /// ワールド座標の点にあるオブジェ。なければnull。
        /// </summary>
        private Obj ObjAt(Vector2 point)
        {
            // Returns the first match in simulator.Objs order, so overlapping objects resolve to
            // the earlier one.
            foreach (Obj obj in simulator.Objs)
            {
                if (obj.Geom.Collide(point))
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// ワールド座標の点をオブジェのボディ座標にする。
        /// </summary>
        private static Vector2 ToBody(Obj obj, Vector2 point)
        {
            // Subtracts the body position, then rotates by minus the body rotation, which is the
            // inverse of CustomSpring.ToWorld. Example: for a body at (10,0) rotated by π/2, the
            // point (10,5) gives diff (0,5), cos 0 and sin −1, so the result is (5,0).
            Vector2 diff = point - obj.Body.Position;
            float cos = (float)Math.Cos(-obj.Body.Rotation);
            float sin = (float)Math.Sin(-obj.Body.Rotation);
            return new Vector2(diff.X * cos - diff.Y * sin, diff.X * sin + diff.Y * cos);
        }

        public override void Update(Camera camera)
        {
            // Screen to world: CustomSpring.Draw adds the same camera offset back to go from world
            // to screen.
            Vector2 point = Input.MousePosition - camera.Position;
            if (Input.MouseLeftButtonPress())
            {
                startObj = ObjAt(point);
                if (startObj != null)
                {
                    startPoint = ToBody(startObj, point);
                }
            }
            else if (Input.MouseLeftButtonRelease() && startObj != null)
            {
                Obj endObj = ObjAt(point);
                // A release over empty space or over the start object makes no spring; in both
                // cases startObj is cleared below.
                if (endObj != null && endObj != startObj)
                {
                    LinearSpring spring = new LinearSpring(startObj.Body, startPoint,
                        endObj.Body, ToBody(endObj, point), SPRING_CONSTANT, DAMPING_CONSTANT);
                    // The spring is registered with the simulator, and its wrapper goes into
                    // simulator.Springs. FormLoadSimulator walks that list to take each spring out
                    // of the simulator before loading a new stage.
                    simulator.Add(spring);
                    simulator.Springs.Add(new CustomSpring(spring));
                }
                startObj = null;
            }
        }

        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            sprite.Draw(Texture, new Rectangle(Input.MouseState.X, Input.MouseState.Y - 60, 60, 60), Color.White);
        }
    }
}
