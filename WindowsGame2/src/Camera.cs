/*
 * Holds a screen offset that Catch and CreateOval subtract from mouse positions to get world
 * coordinates. It either pans by arrow keys read from the shared input singleton, or is recomputed
 * each frame to centre the player.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame2.Objs;

namespace WindowsGame2
{
    public class Camera
    {
        private Vector2 position;
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }
        InputState input = InputState.Instanse();
        private int SPEED = 5;

        public Camera()
        {
            position = Vector2.Zero;
        }
        public Camera(Player player)
        {
            // The offset is half the screen size minus the player's position, which puts the
            // player at screen centre; e.g. a 1120x700 screen and a player at (600, 400) give
            // (-40, -50).
            Position = -(player.Obj.Body.Position
                 - new Vector2(ScreenManager.SCREEN_WIDTH, ScreenManager.SCREEN_HEIGHT) / 2);
        }

        public void Update()
        {
            KeyboardState key = input.KeyboardState;

            // Each held arrow key moves the offset by SPEED once per update, so two held keys
            // combine; the offset moves against the key's screen direction, e.g. Right subtracts 5
            // from X.
            foreach (Keys k in key.GetPressedKeys())
            {
                switch (k)
                {
                    case Keys.Up:
                        Position += new Vector2(0, SPEED);
                        break;
                    case Keys.Down:
                        Position += new Vector2(0, -SPEED);
                        break;
                    case Keys.Right:
                        Position += new Vector2(-SPEED, 0);
                        break;
                    case Keys.Left:
                        Position += new Vector2(SPEED, 0);
                        break;
                }
            }
        }

        public void Update(Player player)
        {
            // Same centring formula as the player constructor, applied every frame so the view
            // follows the player.
            Position = -(player.Obj.Body.Position
                - new Vector2(ScreenManager.SCREEN_WIDTH, ScreenManager.SCREEN_HEIGHT) / 2);
        }
    }

}
