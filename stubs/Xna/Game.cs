// Stand-in for XNA 3.1 (which can't be had here): a Game that runs in a Windows Forms window.
// Run() shows the window and calls Update and Draw about 60 times a second, never re-entered, so a
// modal dialog opened from Update holds the loop; the frame drawn into the back buffer is shown.
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
    public class GameTime
    {
        public GameTime(TimeSpan totalRealTime, TimeSpan elapsedRealTime, TimeSpan totalGameTime, TimeSpan elapsedGameTime)
        {
            TotalRealTime = totalRealTime;
            ElapsedRealTime = elapsedRealTime;
            TotalGameTime = totalGameTime;
            ElapsedGameTime = elapsedGameTime;
        }

        public TimeSpan TotalRealTime { get; private set; }
        public TimeSpan ElapsedRealTime { get; private set; }
        public TimeSpan TotalGameTime { get; private set; }
        public TimeSpan ElapsedGameTime { get; private set; }
        /// <summary>
        /// This is always false in this stub, whereas XNA sets it when fixed-step updates fall
        /// behind the clock.
        /// </summary>
        public bool IsRunningSlowly { get { return false; } }
    }

    /// <summary>The form the game draws into: it shows the device's back buffer.</summary>
    internal class GameForm : Form
    {
        internal GraphicsDevice Device;

        public GameForm()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Opaque, true);
            KeyPreview = true;
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Device != null) e.Graphics.DrawImageUnscaled(Device.BackBuffer, 0, 0);
        }

        protected override bool IsInputKey(System.Windows.Forms.Keys keyData) { return true; }
    }

    public class GameWindow
    {
        internal readonly GameForm Form = new GameForm();

        public string Title { get { return Form.Text; } set { Form.Text = value; } }
        public IntPtr Handle { get { return Form.Handle; } }
        public Rectangle ClientBounds { get { return new Rectangle(Form.Left, Form.Top, Form.ClientSize.Width, Form.ClientSize.Height); } }

        public bool AllowUserResizing
        {
            get { return Form.FormBorderStyle == FormBorderStyle.Sizable; }
            set { Form.FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle; Form.MaximizeBox = value; }
        }

        public event EventHandler ClientSizeChanged
        {
            add { Form.ClientSizeChanged += value; }
            remove { Form.ClientSizeChanged -= value; }
        }
    }

    public class GraphicsDeviceManager
    {
        private readonly Game game;

        public GraphicsDeviceManager(Game game)
        {
            this.game = game;
            game.graphicsManager = this;
            PreferredBackBufferWidth = 800;
            PreferredBackBufferHeight = 600;
        }

        public int PreferredBackBufferWidth { get; set; }
        public int PreferredBackBufferHeight { get; set; }
        public GraphicsDevice GraphicsDevice { get { return game.GraphicsDevice; } }
    }

    public class Game : IDisposable
    {
        internal GraphicsDeviceManager graphicsManager;
        private readonly GameWindow window = new GameWindow();
        private readonly ContentManager content = new ContentManager(null);
        private GraphicsDevice device;
        private Exception failure;

        public event EventHandler Exiting;

        public GameWindow Window { get { return window; } }
        public ContentManager Content { get { return content; } }
        /// <summary>Made on first use at the preferred back buffer size, as XNA's is ready after Initialize.</summary>
        public GraphicsDevice GraphicsDevice
        {
            get
            {
                if (device == null)
                {
                    device = new GraphicsDevice(graphicsManager != null ? graphicsManager.PreferredBackBufferWidth : 800,
                                                graphicsManager != null ? graphicsManager.PreferredBackBufferHeight : 600);
                }
                return device;
            }
        }
        public bool IsActive { get { return window.Form.ContainsFocus || System.Windows.Forms.Form.ActiveForm == window.Form; } }
        /// <summary>
        /// The value is only stored, and the cursor stays shown whatever it is. XNA hides the
        /// cursor over the window while this is false.
        /// </summary>
        public bool IsMouseVisible { get; set; }

        public void Run()
        {
            GameForm form = window.Form;
            GraphicsDevice device = GraphicsDevice;
            form.ClientSize = device.BackBuffer.Size;
            form.Device = device;
            form.Resize += (s, e) =>
            {
                if (form.ClientSize.Width > 0 && form.ClientSize.Height > 0
                    && (form.ClientSize.Width != device.BackBuffer.Width || form.ClientSize.Height != device.BackBuffer.Height))
                {
                    device.Resize(form.ClientSize.Width, form.ClientSize.Height);
                }
            };
            WindowInput.Attach(form);
            form.FormClosed += (s, e) => { if (Exiting != null) Exiting(this, EventArgs.Empty); };

            Initialize();

            Stopwatch clock = Stopwatch.StartNew();
            TimeSpan last = TimeSpan.Zero;
            bool running = false;
            // Each tick runs one Update and one Draw with the measured time since the last tick,
            // so the step varies. XNA by default calls Update at a fixed 1/60 second step and
            // keeps game time apart from real time, while here both are the same stopwatch
            // reading.
            Timer timer = new Timer { Interval = 16 };
            timer.Tick += (s, e) =>
            {
                if (running || form.IsDisposed) return;
                running = true;
                try
                {
                    TimeSpan now = clock.Elapsed;
                    GameTime time = new GameTime(now, now - last, now, now - last);
                    last = now;
                    bool focused = form.ContainsFocus;
                    Update(time);
                    if (form.IsDisposed) return;
                    // A modal dialog opened by Update leaves the focus elsewhere once it closes; take it back for the keys and wheel.
                    if (focused && !form.ContainsFocus) form.Focus();
                    Draw(time);
                    form.Invalidate();
                }
                catch (Exception ex)
                {
                    failure = ex;
                    timer.Stop();
                    form.Close();
                }
                finally
                {
                    running = false;
                }
            };
            timer.Start();
            Application.Run(form);
            timer.Stop();
            // XNA lets an exception from Update or Draw leave Run as it is. This stub instead ends
            // the loop, closes the window and wraps the exception in an InvalidOperationException.
            if (failure != null) throw new InvalidOperationException("The game stopped on an error.", failure);
        }

        public void Exit() { window.Form.Close(); }

        protected virtual void Initialize() { LoadContent(); }
        protected virtual void LoadContent() { }
        /// <summary>
        /// Run never calls this in the stub, whereas XNA calls UnloadContent as the game ends.
        /// </summary>
        protected virtual void UnloadContent() { }
        protected virtual void Update(GameTime gameTime) { }
        protected virtual void Draw(GameTime gameTime) { }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !window.Form.IsDisposed && !window.Form.Disposing) window.Form.Dispose();
        }
    }
}
