/*
 * Marks an oval as the level goal by giving it the goal texture. On each Update while IsUpdate is
 * true, it sets IsGoaled once that oval's geometry touches the player's. Update only ever sets
 * IsGoaled to true.
 */
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WindowsGame2.Objs
{
    public class Goal
    {
        Oval oval;
        bool isGoaled;
        CustomPhysicsSimulator simulator;
        ScreenManager screenManager;

        public bool IsGoaled
        {
            get { return isGoaled; }
            set { isGoaled = value; }
        }
        /// <summary>
        /// Clearing IsUpdate stops goal detection without touching an IsGoaled that is already set.
        /// </summary>
        bool isUpdate = true;
        public bool IsUpdate
        {
            get { return isUpdate; }
            set { isUpdate = value; }
        }
        public Oval Oval
        {
            get { return oval; }
            set { oval = value; }
        }
        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            set { screenManager = value; }
        }

        public Goal(Oval oval, CustomPhysicsSimulator simulator,ScreenManager screenManager)
        {
            this.screenManager = screenManager;
            this.oval = oval;
            this.simulator = simulator;

            //テクスチャ設定
            this.oval.Texture = TextureManager.Instanse().Goal;
        }
        /// <summary>
        /// This constructor leaves screenManager null; SaveData.Load builds goals with it.
        /// </summary>
        public Goal(Oval oval, CustomPhysicsSimulator simulator)
        {
            this.oval = oval;
            this.simulator = simulator;

            //テクスチャ設定
            this.oval.Texture = TextureManager.Instanse().Goal;
        }

        public void Update()
        {
            // Needs simulator.Player to be set before the first Update.
            if (isUpdate && oval.Geom.Collide(simulator.Player.Obj.Geom))
            {
                isGoaled = true;
            }
        }
    }
}
