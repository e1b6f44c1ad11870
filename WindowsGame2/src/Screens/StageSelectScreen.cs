/*
 * Lists the preset stages found in stage/pre with their names and recorded times, and starts a
 * stage when its row is clicked. The constructor adds two fixed buttons, user stages and title,
 * and then deserializes each file into a SaveData and adds one row button per file in the same
 * order. Update highlights the hovered button and, on a fresh left click, fires its PressEvent; a
 * row button gets its start handler on its first click. Right click opens user stages and Escape
 * the title screen.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FarseerGames.FarseerPhysics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using WindowsGame2.SaveDatas;

namespace WindowsGame2.Screens
{
    public class StageSelectScreen : Screen
    {
        string[] fileNames;
        List<SaveData> saveDatas;
        List<Button> buttons;
        CustomPhysicsSimulator simulator;
        InputState input = InputState.Instanse();

        public StageSelectScreen(ScreenManager screenManager) : base(screenManager)
        {
            simulator = new CustomPhysicsSimulator(Vector2.Zero);
            buttons = new List<Button>();
            saveDatas = new List<SaveData>();
            // Every file in the folder is read as a stage, whatever its extension; this array's
            // order sets the row order and which file each row starts.
            fileNames = Directory.GetFiles("stage/pre", "*.*");
            buttons.Add(new Button(new Vector2(570, 45), 100, 50, 1, TextureManager.Instanse().Btnuser, Color.White, simulator, ObjList.ObjType.Stage, delegate()
            {
                screenManager.ClearScreens();
                screenManager.AddScreen(new UserStageSelectScreen(screenManager,0));
            }));

            buttons.Add(new Button(new Vector2(ScreenManager.SCREEN_WIDTH - 100, 45), 100, 50, 1, TextureManager.Instanse().Btntitle, Color.White, simulator, ObjList.ObjType.Stage, delegate()
            {
                screenManager.ClearScreens();
                screenManager.AddScreen(new TitleScreen(screenManager));
            }));

            int i = 0;
            BinaryFormatter bf;
            FileStream fs;
            SaveData saveData;
            foreach (string fileName in fileNames)
            {
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                bf = new BinaryFormatter();
                // The binder from SaveData chooses the types that serialized names map to during
                // Deserialize.
                bf.Binder = new SaveData.SaveDataBinder();
                saveData = (SaveData)bf.Deserialize(fs);
                fs.Close();
                saveDatas.Add(saveData);
                // (SCREEN_WIDTH-50)/2+25 is the middle of a bar SCREEN_WIDTH-50 wide that starts
                // at X 25, matching the panel in Draw; rows are 30 tall and 35 apart. No handler
                // is passed here.
                buttons.Add(new Button(new Vector2((ScreenManager.SCREEN_WIDTH-50) / 2+25, 140 + i * 35),
                    ScreenManager.SCREEN_WIDTH-50, 30, 1, TextureManager.Instanse().Mnubottom, Color.Blue, simulator,
                    ObjList.ObjType.Stage));
                i++;
            }
        }

        public override void Update(InputState inputState)
        {
            // A right click anywhere does what the user-stage button does.
            if (inputState.MouseRightButtonPress())
            {
                screenManager.ClearScreens();
                screenManager.AddScreen(new UserStageSelectScreen(screenManager,0));
            }
            int i = 0;
            foreach (Button button in buttons)
            {
                if (button.Rect.Geom.Collide(input.MousePosition))
                {
                    button.Rect.Color = Color.Yellow;
                    if (input.MouseLeftButtonPress())
                    {
                        // Row buttons start without a handler, so the first click attaches one
                        // that launches the stage. The file index is i minus the count of non-row
                        // buttons: with 3 files, buttons.Count is 5, the offset is 2, and the
                        // third button (i = 2) maps to fileNames[0].
                        if(button.PressEvent == null)
                        {
                            button.PressEvent += delegate()
                            {
                                screenManager.ClearScreens();
                                GameStatusScreen newgamestatusscreen = new GameStatusScreen(screenManager);
                                screenManager.AddScreen(new GameScreen(screenManager, newgamestatusscreen, fileNames[i - (buttons.Count - fileNames.Length)]));
                                screenManager.AddScreen(newgamestatusscreen);
                            };
                        }
                        button.PressEvent();
                    }
                }
                else
                {
                    button.Rect.Color = Color.White;
                }
                // i counts every button, the two fixed ones included, and the index arithmetic
                // above relies on that.
                i++;
            }
            if (input.IsKeyPress(Keys.Escape))
            {
                screenManager.ClearScreens();
                screenManager.AddScreen(new TitleScreen(screenManager));
            }
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects,float layerdepth)
        {
            // A translucent panel behind the table, inset 25 pixels at the sides and starting at Y
            // 75.
            spriteBatch.Draw(TextureManager.Instanse().Rect, new Rectangle(25,75,ScreenManager.SCREEN_WIDTH- 50,ScreenManager.SCREEN_HEIGHT-100), new Color(0.9f,0.9f,0.9f,0.4f));
            simulator.ObjsDraw(spriteBatch, effects, layerdepth, new Camera());
            spriteBatch.DrawString(TextureManager.Instanse().Font, "Stage Select - Arcade -", new Vector2(25, 30), Color.White);
            spriteBatch.DrawString(TextureManager.Instanse().Font, "Name", new Vector2(25, 80), Color.White);
            spriteBatch.DrawString(TextureManager.Instanse().Font, "Time", new Vector2(500, 80), Color.White);
            int i = 0;
            foreach (SaveData saveData in saveDatas)
            {
                spriteBatch.DrawString(TextureManager.Instanse().Font, saveData.Name, new Vector2(25, 120 + i * 35), Color.White);
                // Each field is padded to at least two digits: Min 1, Sec 5 and MSec 30 read 01 :
                // 05 : 30.
                spriteBatch.DrawString(TextureManager.Instanse().Font, saveData.Min.ToString("00") + " : " + saveData.Sec.ToString("00") + " : " + saveData.MSec.ToString("00"),new Vector2(500,120+i*35),Color.White);
                i++;
            }
            spriteBatch.Draw(TextureManager.Instanse().Point, new Rectangle((int)InputState.Instanse().MousePosition.X, (int)InputState.Instanse().MousePosition.Y, 40, 40), Color.White);
        }
    }
}
