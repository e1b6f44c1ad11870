/*
 * A stage editor. It builds a stopped simulator with downward gravity, either with a new player
 * and goal or by loading test.bin, and lets an edit cursor change objects while the camera moves.
 * A right click opens the edit menu and makes this screen inactive. Enter saves the stage to
 * test.bin and starts a play test from that file, and Escape returns to the title. Draw shows the
 * objects, a screw mark on each static one, the springs and, while the screen is active, the
 * cursor.
 */
using Microsoft.Xna.Framework.Graphics;
using WindowsGame2.Cursors;
using WindowsGame2.Objs;
using WindowsGame2.SaveDatas;
using WindowsGame2.Materials;
using Microsoft.Xna.Framework;

namespace WindowsGame2.Screens
{
    public class StageEditScreen : Screen
    {
        EditCursor cursor;
        CustomPhysicsSimulator simulator;
        Player player;
        TextureManager textureManager;
        Camera camera;

        SaveData saveData = new SaveData();

        bool isActive = true;
        EditMenuScreen editMenuScreen;
        Goal goal;

        public CustomPhysicsSimulator Simulator
        {
            get { return simulator; }
            set { simulator = value; }
        }

        public bool IsActive
        {
            get { return isActive; }
            set { isActive = value; }
        }

        public StageEditScreen(ScreenManager screenManager)
            : base(screenManager)
        {

            simulator = new CustomPhysicsSimulator(new Vector2(0, 9.8f));
            // IsStop is set here and cleared only when Enter starts a play test.
            simulator.IsStop = true;
            textureManager = TextureManager.Instanse();

            // The player and goal ovals below look up their materials by these keys, so each key
            // and its name are kept equal.
            simulator.Materials.Add("プレイヤー", new Material("プレイヤー", 5, 1, 1, 1, 1, 0, 0, false));
            simulator.Materials.Add("ゴール", new Material("ゴール", 5, 1, 1, 1, 1, 0, 0, false));
            simulator.Materials.Add("ノーマル", new Material("ノーマル", 5, 0.9019608f, 0.9019608f, 0.9019608f, 1, 0.2f, 0.1f, false));
            simulator.Materials.Add("ゴム", new Material("ゴム", 2, 0.7647059f, 0.5568628f, 0.2627451f, 1, 2, 1, false));
            simulator.Materials.Add("鉄", new Material("鉄", 20, 0.7529412f, 0.7529412f, 0.7529412f, 1, 0.2f, 0, false));
            simulator.Materials.Add("木", new Material("木", 7, 0.64705884f, 0.16470589f, 0.16470589f, 1, 0.4f, 0.2f, false));
            simulator.Materials.Add("氷", new Material("氷", 1, 0.32156864f, 0.32156864f, 0.64705884f, 0.5f, 0, 0, false));
            simulator.Materials.Add("マグマ", new Material("マグマ", 7, 204f / 255f, 51f / 255f, 0, 1, 0.4f, 0.2f, true));
            
            // The ovals are not stored. Objs[0] and Objs[1] below pick them up, so the player must
            // be created first and the goal second, and the goal must stay an Oval for the cast.
            new Oval(new Vector2(300, 0), 30, 30, textureManager.Oval, simulator.Materials["プレイヤー"], simulator, ObjList.ObjType.Stage);
            new Oval(new Vector2(300,100), 40, 40, textureManager.Oval, simulator.Materials["ゴール"], simulator, ObjList.ObjType.Stage);
            goal = new Goal((Oval)simulator.Objs[1], simulator, screenManager);
            simulator.Goal = goal;
            player = new Player(simulator.Objs[0], simulator, screenManager);
            simulator.Player = player;
            cursor = new EditCursor(simulator, this);
            camera = new Camera();
            // Centers the player on screen. Draw adds camera.Position to world positions, so for
            // an 800x600 screen a player at (300, 0) gives a camera of (100, 300) and is drawn at
            // (400, 300).
            camera.Position = -(player.Obj.Body.Position - new Vector2(ScreenManager.SCREEN_WIDTH, ScreenManager.SCREEN_HEIGHT) / 2);

            editMenuScreen = new EditMenuScreen(screenManager,this);
        }

        public StageEditScreen(ScreenManager screenManager,SaveData saveData)
            : base(screenManager)
        {
            editMenuScreen = new EditMenuScreen(screenManager, this);

            simulator = new CustomPhysicsSimulator(new Vector2(0, 9.8f));
            simulator.IsStop = true;
            // The player is taken from the simulator after loading, so test.bin must contain one.
            saveData.Load(simulator, "test.bin",screenManager);
            textureManager = TextureManager.Instanse();
            player = simulator.Player;
            cursor = new EditCursor(simulator, this);
            camera = new Camera();
            camera.Position = -(player.Obj.Body.Position - new Vector2(ScreenManager.SCREEN_WIDTH, ScreenManager.SCREEN_HEIGHT) / 2);
        }

        /// <summary>
        /// Scratch value reused by Draw for each static object.
        /// </summary>
        int minSize;

        public override void Update(InputState input)
        {
            if (isActive)
            {
                camera.Update();
                cursor.Update(camera);

                if (input.MouseRightButtonPress()&&!editMenuScreen.IsDisplay)
                {
                    // isActive stays false until something sets IsActive again, so this screen's
                    // input, camera and cursor are frozen while the menu is up.
                    screenManager.AddScreen(editMenuScreen);
                    editMenuScreen.IsDisplay = true;
                    isActive = false;
                }

                if (input.IsKeyPress(Microsoft.Xna.Framework.Input.Keys.Enter))
                {
                    // The stage is saved to test.bin before every screen is cleared and a
                    // GameScreen is built to load that same file.
                    saveData.Save(simulator, "test.bin", "test");

                    screenManager.ClearScreens();
                    GameStatusScreen gameStatusScreen = new GameStatusScreen(screenManager);
                    screenManager.AddScreen(new GameScreen(screenManager, gameStatusScreen, "test.bin"));
                    screenManager.AddScreen(gameStatusScreen);

                    simulator.IsStop = false;
                }

                if (input.IsKeyPress(Microsoft.Xna.Framework.Input.Keys.Escape))
                {
                    screenManager.ClearScreens();
                    screenManager.AddScreen(new TitleScreen(screenManager));
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects, float layerdepth)
        {
            simulator.ObjsDraw(spriteBatch, SpriteEffects.None, 1, camera);
            foreach (Obj obj in simulator.Objs)
            {
                if (obj.Body.IsStatic)
                {
                    // The screw is a square about four fifths of the shorter side, centered on the
                    // body; e.g. a 50x20 object gives 20 - 4 = 16 pixels, offset by 8.
                    if (obj.Width >= obj.Height)
                    {
                        minSize = obj.Height;
                    }
                    else
                    {
                        minSize = obj.Width;
                    }
                    spriteBatch.Draw(TextureManager.Instanse().Screw, new Rectangle((int)(obj.Body.Position.X + camera.Position.X - (minSize - minSize / 5) / 2), (int)(obj.Body.Position.Y + camera.Position.Y - (minSize - minSize / 5) / 2), minSize - minSize / 5, minSize - minSize / 5), Color.White);
                }
            }
            simulator.SpringsDraw(spriteBatch, SpriteEffects.None, 1, camera);
            if (isActive)
            {
                // The cursor is hidden while the edit menu has made the screen inactive.
                cursor.Draw(spriteBatch, SpriteEffects.None, 5, camera);
            }
        }
    }
}
