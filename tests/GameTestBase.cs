/*
 * Gives each game test a fresh temporary folder holding stage and stage/pre, makes it the
 * process's current directory so the game's relative stage paths land there, and restores the
 * directory and deletes the folder on Dispose, which xUnit calls on the per-test instance. All
 * tests share one static ScreenManager. The screens that a test causes to be queued are read back
 * and emptied by reflection on the manager's private lists, and the constructor does this too so
 * leftovers from earlier tests don't leak in. Input is faked by writing whole frames into the
 * single InputState, and the click, key and idle helpers build on that frame writer. Modal
 * WinForms dialogs are worked from a timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using WindowsGame2;
using WindowsGame2.Objs;
using WindowsGame2.SaveDatas;
using WindowsGame2.Screens;

namespace Tests
{
    /// <summary>
    /// Runs each game test in a fresh folder holding stage/pre and stage, and drives the shared
    /// InputState the way a frame's Update sees it.
    /// </summary>
    public abstract class GameTestBase : IDisposable
    {
        protected static readonly ScreenManager Manager = new ScreenManager();
        protected static InputState Input { get { return InputState.Instanse(); } }
        private readonly string before = Environment.CurrentDirectory;
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N"));

        protected GameTestBase()
        {
            Directory.CreateDirectory(Path.Combine(Dir, "stage", "pre"));
            Environment.CurrentDirectory = Dir;
            Taken();
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = before;
            Directory.Delete(Dir, true);
        }

        protected static T Field<T>(object owner, string name)
        {
            // A wrong name gives a null FieldInfo and so a NullReferenceException here. A wrong T
            // gives an InvalidCastException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>The screens queued for adding since the last call; the queues are emptied.</summary>
        protected static List<Screen> Taken()
        {
            // The list is copied before clearing, because the list that is returned must survive
            // the Clear on the manager's own list.
            List<Screen> added = new List<Screen>(Field<List<Screen>>(Manager, "addScreenList"));
            Field<List<Screen>>(Manager, "addScreenList").Clear();
            Field<List<Screen>>(Manager, "removeScreenList").Clear();
            foreach (GameStatusScreen status in added.OfType<GameStatusScreen>())
            {
                // Each queued GameStatusScreen comes with a running Thread. It is aborted so that
                // status screens a test never drives don't keep running.
                status.Thread.Abort();
            }
            return added;
        }

        private static MouseState State(int x, int y, int wheel, bool left, bool right)
        {
            return new MouseState(x, y, wheel, left ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released,
                right ? ButtonState.Pressed : ButtonState.Released, ButtonState.Released, ButtonState.Released);
        }

        /// <summary>One frame: the pointer at x, y with the buttons as they were and are, the keys held.</summary>
        protected static void Frame(int x, int y, bool wasLeft = false, bool left = false, bool right = false, int wheel = 0, params Keys[] keys)
        {
            // The previous frame always has the wheel at 0, no right button and no keys. So wheel
            // is this frame's change (one notch is ±120), and any right button or key given reads
            // as newly pressed. Only the left button's previous state can be chosen.
            Input.PreviousMouseState = State(x, y, 0, wasLeft, false);
            Input.MouseState = State(x, y, wheel, left, right);
            Input.MousePosition = new Vector2(x, y);
            Input.PreviousKeyboardState = new KeyboardState();
            Input.KeyboardState = new KeyboardState(keys);
        }

        protected static void Click(Screen screen, int x, int y)
        {
            // Press and then release at one point over two updates, so a screen that acts on
            // either edge of the left button sees a click.
            Frame(x, y, false, true);
            screen.Update(Input);
            Frame(x, y, true, false);
            screen.Update(Input);
        }

        protected static void Key(Screen screen, Keys key)
        {
            // One frame with the key newly down and no release frame. The next Frame call drops
            // the key.
            Frame(0, 0, keys: key);
            screen.Update(Input);
        }

        /// <summary>Makes a stage with the editor's defaults (materials, player, goal) and saves it
        /// with the game's SaveData.</summary>
        protected static string MakeStage(string path, string name, Action<CustomPhysicsSimulator> build)
        {
            StageEditScreen editor = new StageEditScreen(Manager);
            CustomPhysicsSimulator simulator = editor.Simulator;
            // These are the fixed start points the game tests rely on: the player at (100, 350)
            // above a 1200-wide static floor whose body is at (500, 400), and the goal held static
            // at (900, 100).
            simulator.Player.Obj.Body.Position = new Vector2(100, 350);
            simulator.Goal.Oval.Body.Position = new Vector2(900, 100);
            simulator.Goal.Oval.Body.IsStatic = true;
            Floor(simulator, "ノーマル", 500, 400, 1200);
            // build runs after the defaults, so it can move them or add objects before the save.
            build(simulator);
            new SaveData().Save(simulator, path, name);
            return path;
        }

        protected static Rect Floor(CustomPhysicsSimulator simulator, string material, float x, float y, int width)
        {
            Rect rect = new Rect(new Vector2(x, y), width, 40, null, simulator.Materials[material], simulator, ObjList.ObjType.Stage);
            rect.Body.IsStatic = true;
            return rect;
        }

        /// <summary>Runs a screen's frames with nothing pressed.</summary>
        protected static void Idle(Screen screen, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame(0, 0);
                screen.Update(Input);
            }
        }

        /// <summary>Shows a modal dialog from the action; the handler works the dialog once it is open.</summary>
        protected static void WithDialog<TForm>(Action open, Action<TForm> handler) where TForm : System.Windows.Forms.Form
        {
            // open blocks while the dialog is shown. The WinForms timer ticks on that dialog's
            // message loop and finds the form within about 50 ms of it opening.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                TForm form = System.Windows.Forms.Application.OpenForms.OfType<TForm>().FirstOrDefault();
                if (form != null)
                {
                    // The timer is stopped before the handler runs so a slow handler can't be
                    // re-entered by another tick. Closing the form ends the modal loop, which lets
                    // open return.
                    timer.Stop();
                    handler(form);
                    form.Close();
                }
            };
            timer.Start();
            open();
            timer.Dispose();
        }

        protected static void Call(object owner, string method)
        {
            // Invokes a private instance handler the way a button click would, with a null sender
            // and EventArgs.Empty, so the method must take exactly those two arguments.
            owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
        }
    }
}
