/*
 * A small game that shows the gui library at work. ExampleGame creates a ViewManager in
 * LoadContent, makes an ExampleForm its active form, and passes each Update and Draw on to the
 * ViewManager. ExampleForm adds a button, a dialog holding a list box used as a log, and an item
 * list filled from the keys of ItemManager.ItemMap. Its click and key overrides write a line to
 * that log.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using net.zalsatia.gui.control;
using net.zalsatia.gui.item;
using net.zalsatia.gui.view;

namespace GuiExample
{
    /// <summary>
    /// One form with a button, a dialog holding a list box, and an item list. The list box logs
    /// what the form receives: clicks and keys.
    /// </summary>
    class ExampleForm : BasicForm
    {
        private ListBox log;

        public ExampleForm() : base("example") { }

        public override void LoadContent()
        {
            base.LoadContent();
            Button button = new Button("button1", "Press me", new Rectangle(20, 20, 120, 32), Color.Black);
            // The lambdas read the log field when they run, not when they are attached, so
            // attaching them before log is created below still works.
            button.MouseLeftUp += (s, e) => log.Add("Button up", Color.Blue);
            button.RepeatButton += (s, e) => log.Add("Button repeat", Color.Blue);

            Dialog dialog = new Dialog("dialog1", "Log", Color.White, new Rectangle(200, 60, 300, 240));
            log = new ListBox("log1", new Rectangle(0, 0, 292, 216), Color.Black);
            log.AnchorAllSet();
            dialog.Add(log);

            foreach (string item in new[] { "Apple", "Bread", "Cheese", "Dates", "Eggs", "Figs", "Grapes", "Honey", "Ice", "Jam" })
            {
                // Keys are the lower-case names and values keep the original spelling; the item
                // list below shows the keys.
                ItemManager.ItemMap[item.ToLower()] = item;
            }
            ItemListBox items = new ItemListBox("items1", new Rectangle(560, 60, 160, 200), Color.Black);
            foreach (string item in ItemManager.ItemMap.Keys)
            {
                items.Add(item);
            }

            Add(button);
            Add(dialog);
            Add(items);
        }

        public override void LeftMouseClick(MouseState state)
        {
            log.Add("Left click " + state.X + "," + state.Y, Color.Black);
        }

        public override void RightMouseClick(MouseState state)
        {
            log.Add("Right click " + state.X + "," + state.Y, Color.Black);
        }

        public override void KeyDownHandle(Keys key)
        {
            log.Add("Key down " + key, Color.Black);
            // The base handler still runs after logging, so the form's own key handling is kept.
            base.KeyDownHandle(key);
        }
    }

    class ExampleGame : Game
    {
        private GraphicsDeviceManager graphics;
        private ViewManager viewManager;

        public ExampleGame()
        {
            graphics = new GraphicsDeviceManager(this);
            // 800×600 is only the starting back buffer size, because AllowUserResizing lets the
            // window change size afterwards.
            graphics.PreferredBackBufferWidth = 800;
            graphics.PreferredBackBufferHeight = 600;
            Content.RootDirectory = "Content";
            Window.Title = "GuiExample";
            Window.AllowUserResizing = true;
        }

        protected override void LoadContent()
        {
            viewManager = new ViewManager(this);
            viewManager.LoadContent();
            viewManager.ActiveForm = new ExampleForm();
        }

        protected override void Update(GameTime gameTime)
        {
            // Only the ViewManager is updated; base.Update is not called.
            viewManager.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // The back buffer is cleared each frame before the view manager draws over it.
            GraphicsDevice.Clear(Color.CornflowerBlue);
            viewManager.Draw(gameTime);
        }
    }

    static class Program
    {
        static void Main()
        {
            // The using block disposes the game once Run returns, which happens after the window
            // closes.
            using (ExampleGame game = new ExampleGame())
            {
                game.Run();
            }
        }
    }
}
