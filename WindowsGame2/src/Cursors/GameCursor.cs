/*
 * Owns the active cursor tool and switches tools with the mouse wheel while the left button is up.
 * Each update first pauses the simulation on a left press and resumes it on release, then may swap
 * the tool, then forwards the update to the current tool; Draw just forwards to it.
 */
using FarseerGames.FarseerPhysics.Collisions;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Factories;
using FarseerGames.FarseerPhysics.Mathematics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame2.Objs;

namespace WindowsGame2.Cursors
{
    public class GameCursor
    {
        /// <summary>
        /// Starts as NoCursor; the first StateChange with the button up replaces it, since that
        /// type name matches no case.
        /// </summary>
        CursorState cursorState;
        // The delete tool puts a body into the simulator, so it is made once and reused.
        Delete delete;
        /// <summary>
        /// Selected tool; defaults to CreateRect, the enum's first member, so the first tool built
        /// is CreateRect.
        /// </summary>
        StetasCode stetasCode;
        Player player;
        CustomPhysicsSimulator simulator;

        InputState input = InputState.Instanse();

        public GameCursor(Player player, CustomPhysicsSimulator simulator)
        {
            this.simulator = simulator;
            this.player = player;
            cursorState = new NoCursor();
        }

        public void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth,
            Camera camera)
        {
            cursorState.Draw(sprite, effects, layerdepth);
        }

        public void Update(Camera camera)
        {
            // Pauses the simulation while the left button is held, for every tool; CreateOval sets
            // the same flag again for Create shapes.
            if (input.MouseLeftButtonPress())
            {
                simulator.IsStop = true;
            }
            else if (input.MouseLeftButtonRelease()) 
            {
                simulator.IsStop = false;
            }

            // StateChange runs before the tool's Update, so a tool picked this frame gets this
            // frame's input.
            StateChange();
            cursorState.Update(camera);
        }

        private void StateChange()
        {
            // Tools change only while the button is up, so a drag in progress keeps its tool.
            if (input.MouseState.LeftButton == ButtonState.Released)
            {
                // Wheel up steps toward Delete and wheel down toward CreateRect, clamped at both
                // ends, one step per update however far the wheel moved; e.g. CreateOval plus
                // wheel up gives CreateSpring.
                if (input.ScrollWheelValueDiff() > 0)
                {
                    if (stetasCode < StetasCode.Delete)
                    {
                        stetasCode++;
                    }
                }
                else if (input.ScrollWheelValueDiff() < 0)
                {
                    if (stetasCode > StetasCode.CreateRect)
                    {
                        stetasCode--;
                    }
                }

                switch (stetasCode)
                {
                    case StetasCode.CreateOval:
                        // Comparing runtime type names rebuilds the tool only when the selection
                        // changes, so the existing instance keeps its drag state otherwise.
                        if (cursorState == null || cursorState.GetType().Name != "CreateOval")
                        {
                            cursorState = new CreateOval(simulator, ObjList.ObjType.Create);
                        }
                        break;
                    case StetasCode.CreateRect:
                        if (cursorState == null || cursorState.GetType().Name != "CreateRect")
                        {
                            cursorState = new CreateRect(simulator, ObjList.ObjType.Create);
                        }
                        break;
                    case StetasCode.Delete:
                        if (cursorState == null || cursorState.GetType().Name != "Delete")
                        {
                            // Reuses the single Delete instance, creating it on first selection;
                            // the other tools are built new on each switch.
                            cursorState = delete ?? (delete = new Delete(simulator, ObjList.ObjType.Create));
                        }
                        break;
                    case StetasCode.CreateSpring:
                        if (cursorState == null || cursorState.GetType().Name != "CreateSpring")
                        {
                            cursorState = new CreateSpring(simulator);
                        }
                        break;
                }
            }
        }

        enum StetasCode
        {
            /// <summary>
            /// Member order is the wheel order: CreateRect, CreateOval, CreateSpring, Delete.
            /// </summary>
            CreateRect,CreateOval, CreateSpring, Delete
        }
    }
}
