/*
 * Headless xUnit tests for the GUI library. All tests share one ViewManager, hosted by a bare Game
 * and sized to 800x600, and one running clock. Each test makes a fresh form the active one and
 * adds controls to it. It then feeds synthetic mouse states frame by frame through Frame and Drag,
 * or calls scroll handlers and draw methods directly, and checks positions, sizes, counts and
 * raised events. Because the manager and the clock are static, a test that changes the view size
 * must put it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using net.zalsatia.gui;
using net.zalsatia.gui.control;
using net.zalsatia.gui.control.extends;
using net.zalsatia.gui.item;
using net.zalsatia.gui.util;
using net.zalsatia.gui.view;
using Xunit;

namespace Tests
{
    public class GuiTests
    {
        /// <summary>
        /// Minimal game that gives the ViewManager a graphics device manager and a content root.
        /// </summary>
        class Host : Game
        {
            public Host()
            {
                // The GraphicsDeviceManager attaches itself to the game it is given, so the
                // instance needs no field.
                new GraphicsDeviceManager(this);
                // The content path is built from the test binary's directory, so fonts load
                // whatever the working directory is.
                Content.RootDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Content");
            }
        }

        /// <summary>
        /// Records form-level mouse and key callbacks in Seen, in call order, so tests can check
        /// what reached the form. Only key-down also runs the base handler.
        /// </summary>
        class TestForm : BasicForm
        {
            public readonly List<string> Seen = new List<string>();
            public TestForm() : base("test") { }
            public override void LeftMouseClick(MouseState state) { Seen.Add("left " + state.X + "," + state.Y); }
            public override void KeyDownHandle(Keys key) { Seen.Add("down " + key); base.KeyDownHandle(key); }
            public override void KeyUpHandle(Keys key) { Seen.Add("up " + key); }
        }

        /// <summary>Remembers where it was drawn and the clip it was handed.</summary>
        class Probe : net.zalsatia.gui.control.Button
        {
            public Point Drawn;
            public Rectangle Clip;
            public Probe() : base("probe", "", new Rectangle(0, 0, 40, 20), Color.Black) { }
            /// <summary>
            /// Stores the absolute spot (own position plus parent offset) and the clip rectangle;
            /// the test later points the mouse there to check that hit-testing agrees with drawing.
            /// </summary>
            public override void Draw(SpriteBatch batch, Rectangle parent, Point offset) { Drawn = new Point(X + offset.X, Y + offset.Y); Clip = parent; }
        }

        /// <summary>A title label that remembers whether it was drawn.</summary>
        class TitleProbe : Label
        {
            public bool Drawn;
            public TitleProbe() : base("title", "Title", Point.Zero, Color.White) { }
            public override void Draw(SpriteBatch batch, Rectangle parent, Point offset) { Drawn = true; }
        }

        /// <summary>A dialog that hides its close button and keeps its title.</summary>
        class NoCloseDialog : Dialog
        {
            public readonly TitleProbe Title = new TitleProbe();
            /// <summary>
            /// Hides the close button and swaps lblTitle for a probe, so the test can tell whether
            /// the title is drawn without the button.
            /// </summary>
            public NoCloseDialog() : base("noclose", "", Color.White, new Rectangle(0, 0, 200, 150)) { btnClose.Visible = false; lblTitle = Title; }
        }

        /// <summary>
        /// One manager for every test; each NewForm replaces its ActiveForm, so forms from earlier
        /// tests stop being active.
        /// </summary>
        static readonly ViewManager Manager = new ViewManager(new Host());
        /// <summary>
        /// Accumulated milliseconds across all tests; it only grows, so timing-based controls
        /// always see time moving forward.
        /// </summary>
        static double now;

        static GuiTests()
        {
            // Content must be loaded before any control measures text; 800x600 is the baseline the
            // resize test returns to.
            Manager.LoadContent();
            Manager.Resize(800, 600);
        }

        static TestForm NewForm()
        {
            TestForm form = new TestForm();
            Manager.ActiveForm = form;
            return form;
        }

        /// <summary>
        /// Advances the shared clock by ms and reports it as both game and real time. For example,
        /// two calls with 16 give total 32 ms and elapsed 16 ms.
        /// </summary>
        static GameTime Time(double ms)
        {
            now += ms;
            return new GameTime(TimeSpan.FromMilliseconds(now), TimeSpan.FromMilliseconds(ms), TimeSpan.FromMilliseconds(now), TimeSpan.FromMilliseconds(ms));
        }

        /// <summary>The controls' part of one BasicForm frame, with the pointer given; at is the
        /// offset of the controls' parent.</summary>
        static void Frame(BasicForm form, int x, int y, bool left, double ms = 16, Point at = default(Point))
        {
            GameTime time = Time(ms);
            MouseState state = new MouseState(x, y, 0, left ? ButtonState.Pressed : ButtonState.Released,
                ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            // Cleared before the controls update, so only a press seen in this frame sets the
            // flag.
            form.IsMouseLeftDown = false;
            // Iterates a snapshot because an update can move a control to another container, as
            // the item drop test does.
            foreach (Control control in form.Controls.ToList())
            {
                control.Update(time, state, at, Manager.ViewArea);
            }
            // Left-down is dispatched only after every control has updated, and only to the form's
            // active control, with the raw pointer coordinates.
            if (form.IsMouseLeftDown && form.ActiveControl != null)
            {
                form.ActiveControl.mouseLeftDown(form, new MouseEventArgs(x, y));
            }
        }

        /// <summary>
        /// Two pressed frames at the start (press, then hold), one at the midpoint, one at the end,
        /// then a release at the end. For example, 150,105 to 55,155 passes through 102,130.
        /// </summary>
        static void Drag(BasicForm form, int x1, int y1, int x2, int y2, Point at = default(Point))
        {
            Frame(form, x1, y1, true, 16, at);
            Frame(form, x1, y1, true, 16, at);
            Frame(form, (x1 + x2) / 2, (y1 + y2) / 2, true, 16, at);
            Frame(form, x2, y2, true, 16, at);
            Frame(form, x2, y2, false, 16, at);
        }

        [Fact]
        public void ButtonShowsPressRepeatsAndRaisesUpOnRelease()
        {
            TestForm form = NewForm();
            net.zalsatia.gui.control.Button button = new net.zalsatia.gui.control.Button("b", "Press", new Rectangle(10, 10, 100, 30), Color.Black);
            form.Add(button);
            int ups = 0, repeats = 0;
            button.MouseLeftUp += (s, e) => ups++;
            button.RepeatButton += (s, e) => repeats++;
            Control label = button.Controls.Values.Single();
            // The caption is a child placed relative to the button and centred on half its width:
            // 100 / 2 = 50, less half the text width.
            Assert.Equal(50 - FontDraw.GetSize("Press").Width / 2, label.X);

            // Press, then hold for 100 ms frames; after 16 + 100 + 800 ms held, exactly two
            // repeats are expected.
            Frame(form, 50, 20, true);
            Frame(form, 50, 20, true, 100);
            Assert.True(button.PressedTime > 0);
            for (int i = 0; i < 8; i++)
            {
                Frame(form, 50, 20, true, 100);
            }
            Assert.Equal(2, repeats);
            Frame(form, 50, 20, false);
            Assert.Equal(1, ups);
            Assert.Equal(0, button.PressedTime);
            // Handling stayed at control level; nothing reached the form's own handlers.
            Assert.Empty(form.Seen);
        }

        [Fact]
        public void DoubleClickNeedsTwoReleasesWithinTheTiming()
        {
            TestForm form = NewForm();
            net.zalsatia.gui.control.Button button = new net.zalsatia.gui.control.Button("b", "x", new Rectangle(0, 0, 50, 30), Color.Black);
            form.Add(button);
            int doubles = 0;
            button.MouseLeftDoubleClick += (s, e) => doubles++;
            // Two press and release pairs, with the second release 100 ms after the press; that
            // counts as one double click.
            Frame(form, 10, 10, true);
            Frame(form, 10, 10, false);
            Frame(form, 10, 10, true);
            Frame(form, 10, 10, false, 100);
            Assert.Equal(1, doubles);
            // The press comes DOUBLE_CLICK_TIMING ms after the last release, so this pair falls
            // outside the window and the count stays at 1.
            Frame(form, 10, 10, true, Setting.DOUBLE_CLICK_TIMING);
            Frame(form, 10, 10, false, 16);
            Assert.Equal(1, doubles);
        }

        [Fact]
        public void DialogMovesSnapsResizesWithinLimitsClosesAndComesToFront()
        {
            TestForm form = NewForm();
            Dialog first = new Dialog("d1", "One", Color.White, new Rectangle(100, 100, 200, 150));
            Dialog second = new Dialog("d2", "Two", Color.White, new Rectangle(500, 100, 200, 150));
            form.Add(first);
            form.Add(second);

            // Title-bar drag by (-95, +50) takes the dialog from 100,100 to 5,150; the test
            // expects 0,150, a snap to the view's left edge.
            Drag(form, 150, 105, 150 - 95, 105 + 50);
            Assert.Equal(new Point(0, 150), first.Position);
            // Dragging by (+295, -45) leaves the right edge at 295 + 200 = 495 and Y at 105; both
            // snap to the second dialog at x 500 and y 100.
            Drag(form, 50, 155, 50 + 295, 155 - 45);
            Assert.Equal(second.Rectangle.Left, first.Rectangle.Right);
            Assert.Equal(second.Y, first.Y);

            // Grabs 2 px inside the right edge; 200 + 400 would give 600, but the width ends at
            // 400.
            int right = first.Rectangle.Right - 2;
            Drag(form, right, 200, right + 400, 200);
            Assert.Equal(400, first.Width);
            // Pulling the bottom edge 300 px up would make the height negative; it stops at 100.
            Drag(form, second.X + 100, second.Rectangle.Bottom - 2, second.X + 100, second.Rectangle.Bottom - 300);
            Assert.Equal(100, second.Height);

            // Once the form updates, the active dialog moves to the end of Controls.
            form.ActiveControl = first;
            form.Update(Time(16));
            Assert.Same(first, form.Controls.Last());

            // A press and release 15 px in from the right end of the title bar hits the close
            // button.
            Frame(form, first.X + first.Width - 15, first.Y + 5, true);
            Frame(form, first.X + first.Width - 15, first.Y + 5, false);
            Assert.False(first.Visible);

            // In a parent 50,20 from the origin, a title-bar drag moves the dialog by the pointer's move.
            TestForm nestedForm = NewForm();
            Dialog nested = new Dialog("d3", "Three", Color.White, new Rectangle(100, 100, 200, 150));
            nestedForm.Add(nested);
            // The parent offset 50,20 makes the screen point 200,125 the dialog-relative 150,105
            // in the title bar; a 50 px move shifts X from 100 to 150.
            Drag(nestedForm, 200, 125, 250, 125, new Point(50, 20));
            Assert.Equal(new Point(150, 100), nested.Position);

            NoCloseDialog untitled = new NoCloseDialog();
            SpriteBatch batch = new SpriteBatch(new GraphicsDevice(40, 40));
            batch.Begin();
            untitled.Draw(batch, Manager.ViewArea, Point.Zero);
            batch.End();
            Assert.True(untitled.Title.Drawn, "the title follows its own label, not the close button");
        }

        [Fact]
        public void ListBoxWrapsScrollsAndKeepsItsBounds()
        {
            TestForm form = NewForm();
            ListBox list = new ListBox("l", new Rectangle(0, 0, 200, 100), Color.Black);
            form.Add(list);
            // Child parts are looked up by their generated names.
            ListPanel panel = (ListPanel)list.Controls["panel00001"];
            // Sixty 'w' characters cannot fit 200 px, so the entry wraps into several panel lines.
            list.Add(new string('w', 60), Color.Black);
            Assert.True(panel.Count > 1);
            for (int i = 0; i < 30; i++)
            {
                list.Add("line " + i, Color.Black);
            }
            // Adding keeps the view on the last page: Index equals Count minus Page.
            Assert.Equal(panel.Count - panel.Page, panel.Index);
            Assert.True(list.Controls["slider00001"].Visible);

            int end = panel.Index;
            // A positive wheel delta scrolls up one line.
            list.updown_MouseWheel(list, new MouseWheelEventArgs(120));
            Assert.Equal(end - 1, panel.Index);
            // The first down press returns to the end; the second is held there.
            list.down_MouseDown(list, null);
            list.down_MouseDown(list, null);
            Assert.Equal(end, panel.Index);
            list.pageup_MouseDown(list, null);
            Assert.Equal(end - panel.Page, panel.Index);
            // Twenty page-ups would overshoot; Index stops at 0, and a further up stays there.
            for (int i = 0; i < 20; i++)
            {
                list.pageup_MouseDown(list, null);
            }
            Assert.Equal(0, panel.Index);
            list.up_MouseDown(list, null);
            Assert.Equal(0, panel.Index);

            // Rebuilding wrapped lines on a resize keeps the user's scroll position.
            ListBox wrapped = new ListBox("w", new Rectangle(0, 0, 200, 100), Color.Black);
            ListPanel lines = (ListPanel)wrapped.Controls["panel00001"];
            for (int i = 0; i < 10; i++)
            {
                wrapped.Add(new string('w', 60), Color.Black);
            }
            // This list is never added to a form; setting Width alone rewraps its lines, and Index
            // must stay at 0 instead of jumping to the end.
            lines.Index = 0;
            wrapped.Width = 190;
            Assert.Equal(0, lines.Index);
        }

        [Fact]
        public void ItemListBoxAddsByNameScrollsByWheelAndTakesDrops()
        {
            TestForm form = NewForm();
            foreach (string name in new[] { "apple", "bread", "cheese", "dates", "eggs", "figs", "grapes", "honey" })
            {
                // ItemMap is static, so these names persist for later tests.
                ItemManager.ItemMap[name] = name.ToUpper();
            }
            ItemListBox left = new ItemListBox("left", new Rectangle(0, 0, 150, 100), Color.Black);
            ItemListBox right = new ItemListBox("right", new Rectangle(300, 0, 150, 100), Color.Black);
            form.Add(left);
            form.Add(right);
            foreach (string name in ItemManager.ItemMap.Keys)
            {
                left.Add(name);
            }
            // A name missing from ItemMap adds nothing, which leaves the count at eight.
            left.Add("unknown");
            ItemListPanel panel = (ItemListPanel)left.Controls["panel00001"];
            Assert.Equal(8, panel.Controls.Count);
            Assert.True(left.Controls["slider00001"].Visible);

            // Each wheel notch moves the panel 8 px; two notches up go from -8 back to 0, held at
            // the top.
            left.updown_MouseWheel(left, new MouseWheelEventArgs(-120));
            Assert.Equal(-8, panel.Y);
            left.updown_MouseWheel(left, new MouseWheelEventArgs(120));
            left.updown_MouseWheel(left, new MouseWheelEventArgs(120));
            Assert.Equal(0, panel.Y);
            // Scrolling stops when the panel's bottom meets the list's bottom edge.
            for (int i = 0; i < 100; i++)
            {
                left.updown_MouseWheel(left, new MouseWheelEventArgs(-120));
            }
            Assert.Equal(left.Height, panel.Rectangle.Bottom);
            for (int i = 0; i < 100; i++)
            {
                left.up_MouseDown(left, null);
            }
            Assert.Equal(0, panel.Y);

            // A button below the list's visible height cannot be dragged, so its position does not
            // change.
            ItemButton hidden = panel.Controls.Values.Cast<ItemButton>().First(b => b.Y > left.Height);
            Point place = hidden.Position;
            Drag(form, 10, hidden.Y + 5, 350, 50);
            Assert.Equal(place, hidden.Position);

            ItemButton apple = (ItemButton)panel.Controls.Values.First();
            // Drops the first item at 350,50, inside the right list, which spans x 300 to 450.
            Drag(form, apple.X + 5, apple.Y + 5, 350, 50);
            Frame(form, 0, 300, false);
            ItemListPanel target = (ItemListPanel)right.Controls["panel00001"];
            // The item changes owner and the source panel repacks, leaving its first remaining
            // item at Y 2.
            Assert.Same(apple, target.Controls.Values.Single());
            Assert.Same(target, apple.Contaner);
            Assert.DoesNotContain(apple, panel.Controls.Values);
            Assert.Equal(2, panel.Controls.Values.First().Y);
        }

        [Fact]
        public void PanelsLayOutTheirControlsAndTheImageIsDrawn()
        {
            ControlIconPanel icons = new ControlIconPanel("icons", new Rectangle(20, 0, 50, 0), Color.Black, 5);
            ControlFlowPanel flow = new ControlFlowPanel("flow", new Rectangle(0, 0, 100, 0), Color.Black, 5);
            for (int i = 0; i < 3; i++)
            {
                icons.Add(new ControlEntry(new net.zalsatia.gui.control.Button("i" + i, "", new Rectangle(0, 0, 40, 20), Color.Black), Color.Black));
                flow.Add(new ControlEntry(new net.zalsatia.gui.control.Button("f" + i, "", new Rectangle(0, 0, 40, 20), Color.Black), Color.Black));
            }
            // With spacing 5 and 20 px high entries, rows step by 25: 5, 30, 55. The height is 55
            // + 20 + 5 = 80.
            Assert.Equal(new[] { 5, 30, 55 }, icons.Controls.Values.Select(c => c.Y));
            Assert.Equal(80, icons.Height);
            // Flow rows fill the 100 px width: 5, then 5 + 40 + 5 = 50. A third 40 px entry would
            // end at 135, so it wraps to y 30.
            Assert.Equal(new[] { new Point(5, 5), new Point(50, 5), new Point(5, 30) }, flow.Controls.Values.Select(c => c.Position));

            Texture2D image = SpriteGenerator.CreateFillSquare(8, 8, Color.Red);
            ImagedButton imaged = new ImagedButton("img", "", new Rectangle(0, 0, 40, 40), Color.Black, image, new Rectangle(4, 4, 8, 8));
            SpriteBatch batch = new SpriteBatch(new GraphicsDevice(40, 40));
            batch.Begin();
            imaged.Draw(batch, new Rectangle(0, 0, 40, 40), Point.Zero);
            Assert.Same(image, imaged.Image);

            // The probe is added after layout and drawn inside the panel at x 20; hovering its
            // recorded draw spot must raise MouseEnter.
            Probe probe = new Probe();
            icons.Add(new ControlEntry(probe, Color.Black));
            TestForm form = NewForm();
            form.Add(icons);
            icons.Draw(batch, Manager.ViewArea, Point.Zero);
            batch.End();
            bool entered = false;
            probe.MouseEnter += (s, e) => entered = true;
            Frame(form, probe.Drawn.X + 1, probe.Drawn.Y + 1, false);
            Assert.True(entered);
            Assert.True(probe.Clip.Contains(new Rectangle(probe.Drawn.X, probe.Drawn.Y, probe.Width, probe.Height)));
        }

        [Fact]
        public void EmulatorsClickAndPressKeysOnTheActiveForm()
        {
            TestForm form = NewForm();
            // Equal minimum and maximum make the random click land exactly at 10,20.
            RundomClickEmulator click = new RundomClickEmulator { Name = "click" };
            click.MinX = 10;
            click.MaxX = 10;
            click.MinY = 20;
            click.MaxY = 20;
            RundomKeyEmulator keys = new RundomKeyEmulator { Name = "keys" };
            keys.setKey(Keys.A);
            // A zero pressed time lets key down and key up both happen within two updates.
            keys.MinPressedTime = 0;
            keys.MaxPressedTime = 0;
            form.addEmurator(click);
            form.addEmurator(keys);
            form.Update(Time(16));
            form.Update(Time(16));
            Assert.Contains("left 10,20", form.Seen);
            // Key callbacks arrive in order, down before up.
            Assert.Equal(new[] { "down A", "up A" }, form.Seen.Where(s => !s.StartsWith("left")));
        }

        [Fact]
        public void ResizingTheViewReanchorsTheControls()
        {
            TestForm form = NewForm();
            net.zalsatia.gui.control.Button stay = new net.zalsatia.gui.control.Button("stay", "", new Rectangle(10, 10, 50, 20), Color.Black);
            net.zalsatia.gui.control.Button right = new net.zalsatia.gui.control.Button("right", "", new Rectangle(700, 10, 50, 20), Color.Black);
            net.zalsatia.gui.control.Button wide = new net.zalsatia.gui.control.Button("wide", "", new Rectangle(0, 100, 700, 20), Color.Black);
            net.zalsatia.gui.control.Button free = new net.zalsatia.gui.control.Button("free", "", new Rectangle(200, 300, 50, 20), Color.Black);
            // right keeps only its right anchor, wide has both, and free has none.
            right.AnchorLeft = false;
            right.AnchorRight = true;
            wide.AnchorRight = true;
            free.AnchorAllClear();
            foreach (Control c in new Control[] { stay, right, wide, free }) form.Add(c);

            // From 800x600 to 1000x900, right-anchored X grows by 200 to 900, and wide stretches
            // by 200 to 900. The unanchored control scales: 200·1000/800 = 250 and 300·900/600 =
            // 450.
            Manager.Resize(1000, 900);
            try
            {
                Assert.Equal(new Point(10, 10), stay.Position);
                Assert.Equal(900, right.X);
                Assert.Equal(900, wide.Width);
                Assert.Equal(new Point(250, 450), free.Position);
                // Stretching would give 700 + 700 = 1400, but the width stops at 1024.
                Manager.Resize(1500, 900);
                Assert.Equal(1024, wide.Width);
            }
            finally
            {
                // Restores the shared baseline so other tests see 800x600.
                Manager.Resize(800, 600);
            }
        }

        [Fact]
        public void NineSliceKeepsCornersAndStretchesTheMiddle()
        {
            Rectangle[] src = new Rectangle[9], dst = new Rectangle[9];
            Point at = Point.Zero;
            // The inner rectangle inside the 64x64 source region gives borders of 4 (left, top,
            // right) and 20 (bottom). The corners keep those sizes; the centre takes the rest.
            Utility.SetRectangle(new Rectangle(4, 20, 56, 40), new Rectangle(0, 16, 64, 64), new Rectangle(10, 10, 200, 100), src, dst, ref at);
            Assert.Equal(new Rectangle(0, 16, 4, 4), src[0]);
            Assert.Equal(new Rectangle(4, 20, 56, 40), src[4]);
            Assert.Equal(new Rectangle(60, 60, 4, 20), src[8]);
            Assert.Equal(new Rectangle(10, 10, 4, 4), dst[0]);
            // The destination centre is 200 - 4 - 4 = 192 wide and 100 - 4 - 20 = 76 high,
            // starting at 14,14.
            Assert.Equal(new Rectangle(14, 14, 192, 76), dst[4]);
            Assert.Equal(new Rectangle(206, 90, 4, 20), dst[8]);
        }

        [Fact]
        public void SpriteGeneratorMakesTextAndShapeTextures()
        {
            Texture2D text = SpriteGenerator.CreateFont("Ab", Color.White.GetHashCode());
            Assert.True(text.Width > 0 && text.Height > 0);
            // Empty text yields no texture.
            Assert.Null(SpriteGenerator.CreateFont("", 0));
            Texture2D ellipse = SpriteGenerator.CreateEllipse(10, 6, Color.Blue);
            // The texture is one pixel larger than each size given: 10,6 gives 11x7.
            Assert.Equal(new[] { 11, 7 }, new[] { ellipse.Width, ellipse.Height });

            // A line 6 thick fills its texture from the top row to the sixth.
            Texture2D line = SpriteGenerator.CreateLine(20, 6, Color.Red, false);
            // Pixels are read through the texture's non-public Bitmap field, found by reflection.
            System.Drawing.Bitmap pixels = (System.Drawing.Bitmap)typeof(Texture2D).GetField("Bitmap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(line);
            // Rows 0 and 5 at x 10 both have alpha, covering the full thickness of 6.
            Assert.Equal(new[] { true, true }, new[] { 0, 5 }.Select(y => pixels.GetPixel(10, y).A > 0));
        }
    }
}
