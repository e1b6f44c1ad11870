/*
 * Lists user-made stages saved as files in the "stage" folder, fifteen per page, with each stage's
 * name and recorded time. Each row has a button that starts a game on that file. The constructor
 * deserializes this page's files, skipping any that fail. It builds the row buttons in the same
 * order as saveDatas and stageFileNames, which Update and Draw rely on to match a row to its file.
 * Changing page rebuilds the whole screen through the ScreenManager; the arrow buttons, the mouse
 * wheel, right click and Escape switch screens.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using WindowsGame2.SaveDatas;

namespace WindowsGame2.Screens
{
    public class UserStageSelectScreen : Screen
    {
        /// <summary>
        /// Loaded save data, one entry per row on this page.
        /// </summary>
        List<SaveData> saveDatas;
        List<Button> buttons;
        List<Button> systemButtons;
        CustomPhysicsSimulator simulator;

        /// <summary>
        /// Zero-based page index; page p covers files p*15 through p*15+14.
        /// </summary>
        int displayPage;

        /// <summary>
        /// Every file path found in the stage folder, indexed by the page range.
        /// </summary>
        string[] fileNames;
        // The files of the stages that loaded, in the order of their buttons.
        List<string> stageFileNames = new List<string>();

        InputState input = InputState.Instanse();

        public UserStageSelectScreen(ScreenManager screenManager, int displayPage)
            : base(screenManager)
        {
            // Negative pages are clamped to 0, so the left arrow or the wheel on the first page
            // just reloads page 0.
            if (displayPage < 0)
                displayPage = 0;

            this.displayPage = displayPage;
            
            simulator = new CustomPhysicsSimulator(Vector2.Zero);
            buttons = new List<Button>();
            systemButtons = new List<Button>();
            saveDatas = new List<SaveData>();

            // The path is relative to the current working directory, and every file is taken
            // whatever its extension.
            fileNames = Directory.GetFiles("stage", "*.*");

            #region ボタン作成

            systemButtons.Add(
                  new Button(
                      new Vector2(570, 45),
                      100,
                      50,
                      1,
                      TextureManager.Instanse().BtnArcade,
                      Color.White,
                      simulator,
                      ObjList.ObjType.Create,
                      () =>
                      {
                          // All screens are cleared before the new one is added.
                          screenManager.ClearScreens();
                          screenManager.AddScreen(new StageSelectScreen(screenManager));
                      }
                      )
                  );


              systemButtons.Add(
                   new Button(
                       new Vector2(ScreenManager.SCREEN_WIDTH - 100, 45),
                       100,
                       50,
                       1,
                       TextureManager.Instanse().Btntitle,
                       Color.White,
                       simulator,
                       ObjList.ObjType.Create,
                       () =>
                       {
                           screenManager.ClearScreens();
                           screenManager.AddScreen(new TitleScreen(screenManager));
                       }
                       )
                   );
            
               systemButtons.Add(
                   new Button(
                       new Vector2(ScreenManager.SCREEN_WIDTH - 100, 100),
                       40,
                       40,
                       1,
                       TextureManager.Instanse().BtnArrow,
                       Color.White,
                       simulator,
                       ObjList.ObjType.Create,
                       () =>
                       {
                           screenManager.ClearScreens();
                           // The page has no upper bound: pages past the last file come out empty
                           // rather than wrapping.
                           screenManager.AddScreen(new UserStageSelectScreen(screenManager, displayPage + 1));
                       }
                       )
                   );

               systemButtons.Add(
                   new Button(
                       new Vector2(ScreenManager.SCREEN_WIDTH - 155, 100),
                       40,
                       40,
                       1,
                       TextureManager.Instanse().BtnLArrow,
                       Color.White,
                       simulator,
                       ObjList.ObjType.Create,
                       () =>
                       {
                           screenManager.ClearScreens();
                           // On page 0 this asks for page -1, which the constructor turns back
                           // into 0.
                           screenManager.AddScreen(new UserStageSelectScreen(screenManager, displayPage - 1));
                       }
                       )
                   );
            
            #endregion

            //ステージ名、記録などをファイルから取り出す。
            for (int i = displayPage * 15; i < (displayPage + 1) * 15; i++)
            {
                // Any failure, such as an index past the file count or a file that won't
                // deserialize, is swallowed and that slot skipped, so a page can have fewer than
                // 15 rows. With 33 files, page 2 loads only indices 30 to 32.
                try
                {
                    string fileName = fileNames[i];
                    SaveData saveData;
                    using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                    {
                        BinaryFormatter bf = new BinaryFormatter();
                        // The binder is set before Deserialize so the type lookup for the stored
                        // data goes through SaveDataBinder.
                        bf.Binder = new SaveData.SaveDataBinder();
                        saveData = (SaveData)bf.Deserialize(fs);
                    }

                    // The save data and its file name are added together, just before the button,
                    // keeping the three lists aligned by index.
                    saveDatas.Add(saveData);
                    // The row's button is placed at y = 140 + 35*(count-1): 140 for the first
                    // loaded row, 175 for the second. Because the count only grows on success,
                    // skipped files leave no gaps.
                    stageFileNames.Add(fileName);

                    //ステージ名、記録などをボタンにする。
                    buttons.Add(
                            new Button(
                                new Vector2((ScreenManager.SCREEN_WIDTH - 50) / 2 + 25, 140 + (saveDatas.Count - 1) * 35),
                                ScreenManager.SCREEN_WIDTH - 50,
                                30,
                                1,
                                TextureManager.Instanse().Mnubottom,
                                Color.White,
                                simulator,
                                ObjList.ObjType.Stage
                                )
                        );

                    if (i >= (displayPage + 1) * 15)
                        break;

                }
                catch { }
            }
        }

        #region 操作

        public override void Update(InputState inputState)
        {
            //ホイールで次のページ、前のページに移行する。
            if (input.ScrollWheelValueDiff() > 0)
            {
                // A positive wheel delta goes back one page, a negative one forward.
                screenManager.ClearScreens();
                screenManager.AddScreen(new UserStageSelectScreen(screenManager, displayPage - 1));
            }
            else if (input.ScrollWheelValueDiff() < 0)
            {
                screenManager.ClearScreens();
                screenManager.AddScreen(new UserStageSelectScreen(screenManager, displayPage + 1));
            }


            //右クリックで一つ前の画面
            if (inputState.MouseRightButtonPress())
            {
                // A right click returns to the built-in stage selection.
                screenManager.ClearScreens();
                screenManager.AddScreen(new StageSelectScreen(screenManager));
            }

            // i starts at this page's first file index, so i - displayPage*15 is the button's
            // position in buttons, and that is its index in stageFileNames.
            int i = displayPage * 15;
            foreach (Button b in buttons)
            {
                if (b.Rect.Geom.Collide(input.MousePosition))
                {
                    b.Rect.Color = Color.Yellow;
                    if (input.MouseLeftButtonPress())
                    {
                        // The handler captures the variable i, not its value. It is invoked right
                        // away, before i++ runs, so it opens the clicked row's file.
                        b.PressEvent += delegate
                        {
                            screenManager.ClearScreens();
                            // The same status instance is handed to the GameScreen and then added
                            // as a screen of its own after it.
                            GameStatusScreen status = new GameStatusScreen(screenManager);
                            screenManager.AddScreen(new GameScreen(screenManager, status, stageFileNames[i - displayPage * 15]));
                            screenManager.AddScreen(status);
                        };
                        b.PressEvent.Invoke();
                    }
                }
                else
                {
                    b.Rect.Color=Color.White;
                }
                i++;
            }

            // System buttons run the callbacks given to them at construction.
            foreach (Button b in systemButtons)
            {
                if (b.Rect.Geom.Collide(input.MousePosition))
                {
                    b.Rect.Color = Color.Yellow;
                    if (input.MouseLeftButtonPress())
                    {
                        b.PressEvent.Invoke();
                    }
                }
                else
                {
                    b.Rect.Color=Color.White;
                }
            }

            // Escape goes straight to the title screen.
            if (input.IsKeyPress(Keys.Escape))

            {
                screenManager.ClearScreens();
                screenManager.AddScreen(new TitleScreen(screenManager));
            }
        }
        #endregion

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects, float layerdepth)
        {
            // A light grey panel at 0.4 alpha behind the list.
            spriteBatch.Draw(TextureManager.Instanse().Rect,
                new Rectangle(25, 75, ScreenManager.SCREEN_WIDTH - 50, ScreenManager.SCREEN_HEIGHT - 100),
                new Color(0.9f, 0.9f, 0.9f, 0.4f));

            simulator.ObjsDraw(spriteBatch, effects, layerdepth, new Camera());

            spriteBatch.DrawString(TextureManager.Instanse().Font,
                "Stage Select - User -", new Vector2(25, 30), Color.White);

            spriteBatch.DrawString(TextureManager.Instanse().Font,
                "Name",
                new Vector2(25, 80), Color.White);

            spriteBatch.DrawString(TextureManager.Instanse().Font,
                "Time",
                new Vector2(500, 80), Color.White);


            // Rows are placed by i % 15, so they start at y 120 on every page. On page 1 the third
            // entry has i = 17 and is drawn at y = 120 + 2*35 = 190, while its button was placed
            // at 210.
            int i = displayPage * 15;
            foreach (SaveData saveData in saveDatas)
            {
                spriteBatch.DrawString(TextureManager.Instanse().Font,
                    saveData.Name,
                    new Vector2(25, 120 + i % 15 * 35), Color.White);

                // The "00" format pads each part to two digits, so 3 minutes 5 seconds 7 shows as
                // "03 : 05 : 07".
                spriteBatch.DrawString(TextureManager.Instanse().Font,
                    saveData.Min.ToString("00") + " : " + saveData.Sec.ToString("00") + " : " + saveData.MSec.ToString("00"),
                    new Vector2(500, 120 + i % 15 * 35), Color.White);
                i++;
            }

            // A 40 by 40 pointer image with its top-left corner at the mouse position.
            spriteBatch.Draw(TextureManager.Instanse().Point,
                new Rectangle(
                    (int)InputState.Instanse().MousePosition.X,
                   (int)InputState.Instanse().MousePosition.Y,
                    40,
                    40
                    ),
               Color.White);
        }
    }
}
