/*
 * Drives the player-controlled object from keyboard input and detects its death. Left and Right
 * push it with a steady force while held. A fresh Up or Down press applies a vertical impulse only
 * if the object is resting on another one. Touching any killer object outside test mode removes
 * the player from the stage, pushes a game-over screen and marks it dead, so GameScreen must be
 * assigned before that can happen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using WindowsGame2.Cursors;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame2.Objs
{
    public class Player
    {
        CustomPhysicsSimulator simulator;
        ScreenManager screenManager;

        bool isDead = false;

        public WindowsGame2.Screens.GameScreen GameScreen
        {
            get { return gameScreen; }
            set { gameScreen = value; }
        }

        public bool IsDead
        {
            get { return isDead; }
            set { isDead = value; }
        }

        WindowsGame2.Screens.GameScreen gameScreen;
        Obj obj;

        public Obj Obj
        {
            get { return obj; }
            set { obj = value; obj.Texture = TextureManager.Instanse().Chare; }
        }

        /// <summary>
        /// Distance below the object's bottom edge at which the ground probe point is taken.
        /// </summary>
        const int JUMP_COLLISION = 6;

        InputState input = InputState.Instanse();

        public Player(Obj obj, CustomPhysicsSimulator simulator, ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            this.simulator = simulator;
            this.obj = obj;
            obj.Texture = TextureManager.Instanse().Chare;
        }

        public void Update()
        {
            if (input.KeyboardState.IsKeyDown(Keys.Left))
            {
                obj.Body.ApplyForce(new Vector2(-15,0));
            }
            if (input.IsKeyPress(Keys.Down))
            {
                foreach (Obj ob in simulator.Objs)
                {
                if (ob.Geom.Collide(obj.Geom)&&!ob.Equals(obj))
                {
                    // Ground check: the point just under the object's bottom must lie inside the
                    // touched object; e.g. Y 100 and height 30 give a probe at Y 121. Each
                    // supporting object found adds one impulse.
                    if(ob.Geom.Collide(new Vector2(obj.Body.Position.X,obj.Body.Position.Y+obj.Height/2+JUMP_COLLISION)))
                    {
                    obj.Body.ApplyImpulse(new Vector2(0, 1300));
                    }
                }
                }
            }
            if(input.KeyboardState.IsKeyDown(Keys.Right))
            {
                obj.Body.ApplyForce(new Vector2(15, 0));
            }
            if (input.IsKeyPress(Keys.Up))
            {
                foreach (Obj ob in simulator.Objs)
                {
                    if (ob.Geom.Collide(obj.Geom) && !ob.Equals(obj))
                    {
                        if (ob.Geom.Collide(new Vector2(obj.Body.Position.X, obj.Body.Position.Y + obj.Height / 2 + JUMP_COLLISION)))
                        {
                            obj.Body.ApplyImpulse(new Vector2(0, -1300));
                        }
                    }
                }
            }
            foreach (Obj ob in simulator.Killers)
            {
                // isDead blocks a second removal and a second game-over screen when several
                // killers touch in the same frame.
                if (ob.Geom.Collide(obj.Geom)&&!isDead&&!gameScreen.isTest)
                {
                    simulator.Remove(obj, ObjList.ObjType.Stage);
                    screenManager.AddScreen(new WindowsGame2.Screens.GameOverScreen(screenManager,gameScreen));
                    IsDead = true;
                }
            }
        }
    }
}
