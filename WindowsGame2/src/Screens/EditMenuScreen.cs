/*
 * Runs a right-side overlay menu on top of the stage editor with five stacked buttons: test play,
 * material manager, save, load and return to title. The buttons live in a private physics
 * simulator that is stepped and drawn every frame, and Update hit-tests the mouse against each
 * button's geometry. Button callbacks open modal WinForms dialogs with isUpdate cleared around
 * them, which suspends mouse handling and hides the drawn cursor. A right click removes the menu
 * and hands control back to the StageEditScreen.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using WindowsGame2.Forms;
using WindowsGame2.SaveDatas;

namespace WindowsGame2.Screens
{
    public class EditMenuScreen:Screen
    {
        /// <summary>
        /// Layout in pixels: the menu takes the rightmost MENU_WIDTH columns of the screen, and
        /// buttons are stacked BUTTON_HEIGHT_DIFF apart vertically.
        /// </summary>
        private int MENU_WIDTH = 300;
        private int BUTTON_WIDTH = 250;
        private int BUTTON_HEIGHT = 100;
        private int BUTTON_HEIGHT_DIFF = 30;
        /// <summary>
        /// Set false on construction and when a right click closes the menu; nothing in this class
        /// reads it to decide what to do.
        /// </summary>
        private bool isDisplay;

        public bool IsDisplay
        {
            get { return isDisplay; }
            set { isDisplay = value; }
        }
        /// <summary>
        /// Separate from the stage's simulator; only this menu's buttons are created against it,
        /// and it draws them through ObjsDraw.
        /// </summary>
        private CustomPhysicsSimulator simulator;

        private StageEditScreen stageEditScreen;
        private List<Button> buttons;
        private SaveData saveData = new SaveData();

        public bool IsUpdate
        {
            get { return isUpdate; }
            set { isUpdate = value; }
        }
        /// <summary>
        /// While false, Update ignores hover, clicks and right click, and Draw omits the cursor;
        /// each dialog callback clears it before ShowDialog and sets it again afterwards.
        /// </summary>
        private bool isUpdate = true;

        public EditMenuScreen(ScreenManager screenManager, StageEditScreen stageEditScreen)
            : base(screenManager)
        {
            buttons = new List<Button>();
            this.stageEditScreen = stageEditScreen;
            simulator = new CustomPhysicsSimulator(Vector2.Zero);
            isDisplay = false;
            // The first button is centred at (SCREEN_WIDTH - 150, 80), that is 300/2 in from the
            // right edge and 30 + 100/2 down from the top. Each later button takes the previous
            // button's body position and adds 100 + 30, giving Y values 80, 210, 340, 470 and 600,
            // so the order of the Add calls sets the order on screen.
            buttons.Add(new Button(
                new Vector2(ScreenManager.SCREEN_WIDTH  - MENU_WIDTH / 2,BUTTON_HEIGHT_DIFF + BUTTON_HEIGHT / 2),
                BUTTON_WIDTH,
                BUTTON_HEIGHT,
                1,
                TextureManager.Instanse().Btntest,
                Color.White,
                simulator,
                ObjList.ObjType.Obj,
                () => {
                    // The current stage is written to test.bin before anything else, because the
                    // GameScreen built below is given that same file name after all screens are
                    // cleared.
                    saveData.Save(stageEditScreen.Simulator, "test.bin", "test");
                    screenManager.ClearScreens();
                    // One GameStatusScreen instance is both passed to the GameScreen and added as
                    // a screen of its own, so the two share it.
                    GameStatusScreen gameStatus = new GameStatusScreen(screenManager);
                    screenManager.AddScreen(new GameScreen(screenManager,gameStatus,"test.bin"));
                    screenManager.AddScreen(gameStatus);
                    simulator.IsStop = false; 
                }));

            buttons.Add(new Button(
                new Vector2(buttons[buttons.Count - 1].Rect.Body.Position.X,
                                      buttons[buttons.Count - 1].Rect.Body.Position.Y + BUTTON_HEIGHT + BUTTON_HEIGHT_DIFF),
                BUTTON_WIDTH,
                BUTTON_HEIGHT,
                1,
                TextureManager.Instanse().Btnmate,
                Color.White,
                simulator,
                ObjList.ObjType.Obj,
                () =>{
                    isUpdate = false;
                    using (FormMaterialManager form = new FormMaterialManager(stageEditScreen.Simulator)) form.ShowDialog();
                    isUpdate = true;
                }));

            buttons.Add(new Button(
               new Vector2(buttons[buttons.Count - 1].Rect.Body.Position.X,
                                     buttons[buttons.Count - 1].Rect.Body.Position.Y + BUTTON_HEIGHT + BUTTON_HEIGHT_DIFF),
               BUTTON_WIDTH,
               BUTTON_HEIGHT,
               1,
               TextureManager.Instanse().Btnsave,
               Color.White,
               simulator,
               ObjList.ObjType.Obj,
               () =>{
                   isUpdate = false;
                   using (FormSaveSimulator form = new FormSaveSimulator(stageEditScreen.Simulator)) form.ShowDialog();
                   isUpdate = true;
               }));

            buttons.Add(new Button(
               new Vector2(buttons[buttons.Count - 1].Rect.Body.Position.X,
                                     buttons[buttons.Count - 1].Rect.Body.Position.Y + BUTTON_HEIGHT + BUTTON_HEIGHT_DIFF),
               BUTTON_WIDTH,
               BUTTON_HEIGHT,
               1,
               TextureManager.Instanse().Btnload,
               Color.White,
               simulator,
               ObjList.ObjType.Obj,
               () =>
               {
                   // The form is held in a variable outside the using block because its Simulator
                   // is read after the dialog closes. That result replaces the editor's simulator,
                   // and its goal is then pointed at the screen manager.
                   FormLoadSimulator loadForm = new FormLoadSimulator(stageEditScreen.Simulator, screenManager);
                   isUpdate = false;
                   using (loadForm) loadForm.ShowDialog();
                   isUpdate = true;
                   stageEditScreen.Simulator = loadForm.Simulator;
                   stageEditScreen.Simulator.Goal.ScreenManager = screenManager;
               }));

            buttons.Add(new Button(
               new Vector2(buttons[buttons.Count - 1].Rect.Body.Position.X,
                                     buttons[buttons.Count - 1].Rect.Body.Position.Y + BUTTON_HEIGHT + BUTTON_HEIGHT_DIFF),
               BUTTON_WIDTH,
               BUTTON_HEIGHT,
               1,
               TextureManager.Instanse().Btntitle,
               Color.White,
               simulator,
               ObjList.ObjType.Obj,
               () =>
               {
                   // Clearing the screens discards this menu and the stage editor before the title
                   // screen is added.
                   screenManager.ClearScreens();
                   screenManager.AddScreen(new TitleScreen(screenManager));
               }));
            
        }

        public override void Update(InputState inputState)
        {
            // The menu simulator advances by a fixed 0.1 every frame, even while isUpdate is
            // cleared.
            simulator.Update(0.1f);
            if (isUpdate)
            {
                foreach (var item in buttons)
                {
                    // Hovered buttons turn yellow and all others are reset to white each frame; a
                    // left press fires only the callbacks of buttons under the mouse.
                    if (item.Rect.Geom.Collide(inputState.MousePosition))
                    {
                        item.Rect.Color = Color.Yellow;
                        if (inputState.MouseLeftButtonPress())
                        {
                            item.PressEvent();
                        }
                    }
                    else
                    {
                        item.Rect.Color = Color.White;
                    }
                }
                if (inputState.MouseRightButtonPress())
                {
                    // A right click closes the menu: it removes itself from the manager, clears
                    // IsDisplay and reactivates the stage editor.
                    screenManager.RemoveScreen(this);
                    IsDisplay = false;
                    stageEditScreen.IsActive = true;
                }
            }
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects, float layerdepth)
        {
            // The Rect texture is stretched as a fill. The editor area to the left is darkened
            // with 50% black, and the menu strip is washed with 50% white before the buttons are
            // drawn on top.
            spriteBatch.Draw(TextureManager.Instanse().Rect, new Rectangle(0, 0, ScreenManager.SCREEN_WIDTH  - MENU_WIDTH, ScreenManager.SCREEN_HEIGHT), new Color(0.00f,0.00f,0.00f,0.50f));
            spriteBatch.Draw(TextureManager.Instanse().Rect, new Rectangle(ScreenManager.SCREEN_WIDTH  - MENU_WIDTH, 0 ,MENU_WIDTH,ScreenManager.SCREEN_HEIGHT),
              new Color(1.00f,1.00f,1.00f,0.50f));
            simulator.ObjsDraw(spriteBatch, effects, layerdepth,new Camera());
            if (isUpdate)
            {
                // The cursor is a 40x40 Point sprite with its top-left corner at the mouse, read
                // from the InputState singleton rather than from the Update argument.
                spriteBatch.Draw(TextureManager.Instanse().Point, new Rectangle((int)InputState.Instanse().MousePosition.X, (int)InputState.Instanse().MousePosition.Y,40, 40), Color.White);
            }
        }
    }
}
