/*
 * Drives the game's real screens, cursors and WinForms dialogs end to end through GameTestBase.
 * Each test builds stages with MakeStage, constructs screens on the shared manager and feeds them
 * frames of input. It then checks which screens got queued, how the physics simulator changed and
 * what was written to the test's own folder. Private state such as button lists, file lists,
 * cameras, cursor tools and form controls is read by reflection, so renaming such a field breaks
 * these tests. The clock thread that a play's GameStatusScreen starts is aborted by the test,
 * either directly or when the queue is taken.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FarseerGames.FarseerPhysics.Dynamics;
using FarseerGames.FarseerPhysics.Dynamics.Springs;
using WindowsGame2;
using WindowsGame2.Cursors;
using WindowsGame2.Forms;
using WindowsGame2.Objs;
using WindowsGame2.SaveDatas;
using WindowsGame2.Screens;
using Xunit;

namespace Tests
{
    public class GameTests : GameTestBase
    {
        /// <summary>A type from outside the game that counts how often a stage list reads it.</summary>
        [Serializable]
        public class Foreign
        {
            /// <summary>
            /// The counter is static, so it counts every deserialization in the run, not just one
            /// test's. BinaryFormatter calls the OnDeserialized method after it has built an
            /// instance, so any nonzero count means a stage list read a Foreign.
            /// </summary>
            public static int Read;
            [OnDeserialized]
            private void Counted(StreamingContext context) { Read++; }
        }

        [Fact]
        public void TitleLightsButtonsAndOpensGameOrEditor()
        {
            TitleScreen title = new TitleScreen(Manager);
            List<WindowsGame2.Button> buttons = Field<List<WindowsGame2.Button>>(title, "buttons");
            // The pointer rests over the first button with nothing pressed. Hovering alone lights
            // that button yellow and leaves the second white.
            Frame(300, 530);
            title.Update(Input);
            Assert.Equal(Color.Yellow, buttons[0].Rect.Color);
            Assert.Equal(Color.White, buttons[1].Rect.Color);

            // A click on the left button queues only the arcade stage select, and the mirrored one
            // at SCREEN_WIDTH - 300 queues only the editor. Single fails if anything else was
            // queued.
            Click(title, 300, 530);
            Assert.IsType<StageSelectScreen>(Taken().Single());
            Click(title, ScreenManager.SCREEN_WIDTH - 300, 530);
            Assert.IsType<StageEditScreen>(Taken().Single());
        }

        [Fact]
        public void ArcadeSelectStartsTheChosenStageAndLeads()
        {
            MakeStage("stage/pre/01.bin", "One", s => { });
            MakeStage("stage/pre/02.bin", "Two", s => { });
            StageSelectScreen select = new StageSelectScreen(Manager);
            string[] files = Field<string[]>(select, "fileNames");

            // Rows are taken as 35 apart from y = 140, so y = 140 + 1 * 35 = 175 hits index 1.
            // That must start files[1], with one status screen queued alongside.
            Click(select, 500, 140 + 1 * 35);
            List<Screen> added = Taken();
            Assert.Equal(files[1], added.OfType<GameScreen>().Single().Path);
            Assert.Single(added.OfType<GameStatusScreen>());

            // A right press switches to the user stage select, and Escape returns to the title.
            Frame(10, 600, right: true);
            select.Update(Input);
            Assert.IsType<UserStageSelectScreen>(Taken().Single());
            Key(select, Keys.Escape);
            Assert.IsType<TitleScreen>(Taken().Single());
        }

        [Fact]
        public void UserSelectShowsFifteenAPageAndPagesWithTheWheel()
        {
            MakeStage("stage/a.bin", "a", s => { });
            // Sixteen copies, s00 to s15, remain in stage once the original is removed. So page 0
            // holds 15 buttons and page 1 holds the one left over.
            for (int i = 0; i < 16; i++)
            {
                File.Copy("stage/a.bin", "stage/s" + i.ToString("00") + ".bin");
            }
            File.Delete("stage/a.bin");
            UserStageSelectScreen page0 = new UserStageSelectScreen(Manager, 0);
            Assert.Equal(15, Field<List<WindowsGame2.Button>>(page0, "buttons").Count);
            Assert.Single(Field<List<WindowsGame2.Button>>(new UserStageSelectScreen(Manager, 1), "buttons"));

            // A wheel value of -120 against the previous frame's 0 is one notch. It queues a user
            // select whose displayPage is 1.
            Frame(10, 600, wheel: -120);
            page0.Update(Input);
            Assert.Equal(1, Field<int>(Taken().Single(), "displayPage"));

            // y = 140 + 2 * 35 = 210 hits index 2 and starts the third file of page 0.
            Click(page0, 500, 140 + 2 * 35);
            Assert.Equal(Field<string[]>(page0, "fileNames")[2], Taken().OfType<GameScreen>().Single().Path);

            Frame(10, 600, right: true);
            page0.Update(Input);
            Assert.IsType<StageSelectScreen>(Taken().Single());

            // A stage file that holds another program's type is refused before that type is made.
            using (FileStream fs = File.Create("stage/foreign.bin"))
            {
                new BinaryFormatter().Serialize(fs, new Foreign());
            }
            // Both pages are built because, with 17 files, the foreign one could fall on either
            // page, depending on how the list orders them.
            new UserStageSelectScreen(Manager, 0);
            new UserStageSelectScreen(Manager, 1);
            Assert.Equal(0, Foreign.Read);
        }

        /// <summary>
        /// The status screen's Thread starts running with it, so the caller must abort it.
        /// </summary>
        private GameScreen Play(string path, out CustomPhysicsSimulator simulator)
        {
            GameStatusScreen status = new GameStatusScreen(Manager);
            GameScreen game = new GameScreen(Manager, status, path);
            simulator = Field<CustomPhysicsSimulator>(game, "simulator");
            return game;
        }

        [Fact]
        public void PlayMovesJumpsOnlyFromTheGroundAndFollowsThePlayer()
        {
            CustomPhysicsSimulator simulator;
            GameScreen game = Play(MakeStage("stage/p.bin", "p", s => { }), out simulator);
            GameStatusScreen status = Field<GameStatusScreen>(game, "gameStatusScreen");
            try
            {
                Body body = simulator.Player.Obj.Body;
                // Sixty idle frames let the player, placed at y = 350, fall and settle on the
                // floor. Its resting y must lie between 360 and 370.
                Idle(game, 60);
                float restY = body.Position.Y;
                Assert.InRange(restY, 360f, 370f);

                float x = body.Position.X;
                for (int i = 0; i < 30; i++)
                {
                    Frame(0, 0, keys: Keys.Right);
                    game.Update(Input);
                }
                Assert.True(body.Position.X > x + 5);
                // With physics stopped for this one frame, the body holds still while the camera
                // follows. So the camera must be the negated offset of the player from half of
                // (1120, 700). For example, a body at (200, 365) gives -((200, 365) - (560, 350))
                // = (360, -15).
                simulator.IsStop = true;
                Idle(game, 1);
                simulator.IsStop = false;
                Assert.Equal(-(body.Position - new Vector2(1120, 700) / 2), Field<Camera>(game, "camera").Position);

                // One Up frame and ten idle ones must lift the player more than 20 above its rest.
                // Y grows downward, so a smaller y is higher.
                Key(game, Keys.Up);
                Idle(game, 10);
                float airborneY = body.Position.Y;
                Assert.True(airborneY < restY - 20);
                float rising = body.LinearVelocity.Y;
                // Gravity raises the Y velocity during this frame, so the check holds only if the
                // second Up applied no upward push.
                Key(game, Keys.Up);
                Assert.True(body.LinearVelocity.Y > rising, "a second jump in the air must not push again");

                Assert.True(status.Thread.IsAlive);
                Assert.True(status.Thread.IsBackground, "the clock must not keep the process alive after the window closes");
            }
            finally
            {
                // The thread is aborted in finally so a failed assertion doesn't leave the clock
                // running.
                status.Thread.Abort();
            }
        }

        private static GameCursor Tools(CustomPhysicsSimulator simulator)
        {
            GameCursor cursor = new GameCursor(simulator.Player, simulator);
            Frame(0, 0);
            cursor.Update(new Camera());
            return cursor;
        }

        /// <summary>
        /// Three updates: press at the start, hold at the end point, release there. A drag of zero
        /// length acts as a click.
        /// </summary>
        private static void Drag(GameCursor cursor, int x1, int y1, int x2, int y2)
        {
            Frame(x1, y1, false, true);
            cursor.Update(new Camera());
            Frame(x2, y2, true, true);
            cursor.Update(new Camera());
            Frame(x2, y2, true, false);
            cursor.Update(new Camera());
        }

        /// <summary>
        /// One update per notch, each of 120 with the sign of notches, and zero notches does
        /// nothing. In these tests each positive notch selects the next tool.
        /// </summary>
        private static void Wheel(GameCursor cursor, int notches)
        {
            for (int i = 0; i < Math.Abs(notches); i++)
            {
                Frame(0, 0, wheel: Math.Sign(notches) * 120);
                cursor.Update(new Camera());
            }
        }

        [Fact]
        public void PlayToolsCreateJoinAndDeleteWhilePausingPhysics()
        {
            CustomPhysicsSimulator simulator = new CustomPhysicsSimulator(new Vector2(0, 9.8f));
            new SaveData().Load(simulator, MakeStage("stage/t.bin", "t", s => { }), Manager);
            GameCursor cursor = Tools(simulator);

            // The press pauses the simulator through IsStop for as long as the drag lasts. The
            // release creates the shape and resumes the simulation.
            Frame(100, 100, false, true);
            cursor.Update(new Camera());
            Assert.True(simulator.IsStop);
            Frame(200, 150, true, true);
            cursor.Update(new Camera());
            Frame(200, 150, true, false);
            cursor.Update(new Camera());
            Assert.False(simulator.IsStop);
            Obj rect = simulator.Objs.CreateObjs.Single();
            // The rect spans the drag's corners: (100, 100) to (200, 150) gives center (150, 125)
            // and width 100.
            Assert.Equal(new Vector2(150, 125), rect.Body.Position);
            Assert.Equal(100, rect.Width);
            // A drag only 5 wide, from 300 to 305, leaves the count at one.
            Drag(cursor, 300, 100, 305, 200);
            Assert.Single(simulator.Objs.CreateObjs);

            Wheel(cursor, 1);
            Drag(cursor, 600, 100, 660, 160);
            Assert.IsType<Oval>(simulator.Objs.CreateObjs[1]);

            // The next tool joins objects. A drag from the rect's center into the oval drawn over
            // (600, 100) to (660, 160) makes one linear spring from the rect's body to the oval's,
            // listed both in Springs and in the physics SpringList.
            Wheel(cursor, 1);
            Drag(cursor, 150, 125, 630, 130);
            LinearSpring spring = (LinearSpring)simulator.Springs.Single().Spring;
            Assert.Same(rect.Body, spring.Body1);
            Assert.Same(simulator.Objs.CreateObjs[1].Body, spring.Body2);
            Assert.Contains(spring, simulator.SpringList);

            // The next tool deletes. A click on the rect's center first removes the spring from
            // both lists, and only a second click removes the rect and its geometry.
            Wheel(cursor, 1);
            Drag(cursor, 150, 125, 150, 125);
            Assert.Empty(simulator.Springs);
            Assert.DoesNotContain(spring, simulator.SpringList);
            Drag(cursor, 150, 125, 150, 125);
            Assert.DoesNotContain(rect, simulator.Objs);
            Assert.DoesNotContain(rect.Geom, simulator.GeomList);
        }

        [Fact]
        public void TouchingTheGoalShowsClearAndKeepsTheBestTime()
        {
            // The goal is placed on the player's start, so the play's first update already touches
            // it.
            string path = MakeStage("stage/pre/g.bin", "g", s => s.Goal.Oval.Body.Position = s.Player.Obj.Body.Position);
            CustomPhysicsSimulator simulator;
            // The clock is read before the play starts, so the elapsed time is an upper bound for
            // the recorded time.
            DateTime start = DateTime.Now;
            GameScreen game = Play(path, out simulator);
            Frame(0, 0);
            game.Update(Input);
            TimeSpan played = DateTime.Now - start;
            Field<GameStatusScreen>(game, "gameStatusScreen").Thread.Abort();
            Assert.IsType<GoalScreen>(Taken().Single());
            SaveData times = new SaveData();
            times.LoadTime(path);
            // MSec holds hundredths of a second, so it is multiplied by 10 to get milliseconds.
            Assert.InRange(new TimeSpan(0, 0, times.Min, times.Sec, times.MSec * 10), TimeSpan.Zero, played);

            string fresh = MakeStage("stage/pre/h.bin", "h", s => { });
            // Building a GoalScreen records its time for the given file. 1:20.500 is stored as 1,
            // 20, 50. The slower 1:20.700 leaves 50 in place. The faster 1:19.900 replaces it with
            // 1, 19, 90.
            new GoalScreen(Manager, new TimeSpan(0, 0, 1, 20, 500), fresh, game);
            times.LoadTime(fresh);
            Assert.Equal(new[] { 1, 20, 50 }, new[] { times.Min, times.Sec, times.MSec });
            new GoalScreen(Manager, new TimeSpan(0, 0, 1, 20, 700), fresh, game);
            times.LoadTime(fresh);
            Assert.Equal(50, times.MSec);
            GoalScreen faster = new GoalScreen(Manager, new TimeSpan(0, 0, 1, 19, 900), fresh, game);
            times.LoadTime(fresh);
            Assert.Equal(new[] { 1, 19, 90 }, new[] { times.Min, times.Sec, times.MSec });

            // Retry starts the stage of the play that was passed in, path, not the file whose time
            // was recorded. The right button goes to the arcade select.
            Click(faster, 300, ScreenManager.SCREEN_HEIGHT - 60);
            Assert.Equal(path, Taken().OfType<GameScreen>().Single().Path);
            Click(faster, ScreenManager.SCREEN_WIDTH - 300, ScreenManager.SCREEN_HEIGHT - 60);
            Assert.IsType<StageSelectScreen>(Taken().Single());
        }

        [Fact]
        public void MagmaOrEscapeEndsThePlay()
        {
            // A 100-wide magma floor at (100, 380) lies under the player's start. It is the only
            // killer, and twenty frames must be enough for the player to die on it.
            string path = MakeStage("stage/pre/m.bin", "m", s => Floor(s, "マグマ", 100, 380, 100));
            CustomPhysicsSimulator simulator;
            GameScreen game = Play(path, out simulator);
            Assert.Single(simulator.Killers);
            Idle(game, 20);
            Assert.True(simulator.Player.IsDead);
            GameOverScreen over = Taken().OfType<GameOverScreen>().Single();

            // At y = 640 the left button retries the same stage and the right one returns to the
            // arcade select.
            Click(over, 300, 640);
            Assert.Equal(path, Taken().OfType<GameScreen>().Single().Path);
            Click(over, ScreenManager.SCREEN_WIDTH - 300, 640);
            Assert.IsType<StageSelectScreen>(Taken().Single());

            GameScreen again = Play(MakeStage("stage/e.bin", "e", s => { }), out simulator);
            // Escape also ends a play. It marks the player dead and queues the game-over screen.
            Key(again, Keys.Escape);
            Assert.IsType<GameOverScreen>(Taken().Single());
            Assert.True(simulator.Player.IsDead);
        }

        [Fact]
        public void EditorMovesTheViewAndItsToolsEditTheStage()
        {
            StageEditScreen editor = new StageEditScreen(Manager);
            CustomPhysicsSimulator simulator = editor.Simulator;
            Assert.Equal(2, simulator.Objs.StageObjs.Count);
            Camera camera = Field<Camera>(editor, "camera");
            Vector2 view = camera.Position;
            Key(editor, Keys.Right);
            // One frame holding Right lowers the camera's X by 5.
            Assert.Equal(view.X - 5, camera.Position.X);
            // Zeroing the camera makes pointer positions match world positions, as the goal
            // landing at the pointer's (400, 50) shows.
            camera.Position = Vector2.Zero;
            EditCursor cursor = Field<EditCursor>(editor, "cursor");

            // Hand: drags the goal to the pointer.
            Frame(300, 100, false, true);
            editor.Update(Input);
            Frame(400, 50, true, true);
            editor.Update(Input);
            Assert.Equal(new Vector2(400, 50), simulator.Goal.Oval.Body.Position);
            Frame(400, 50, true, false);
            editor.Update(Input);

            string[] tools = { "CreateRect", "CreateOval", "ChangeMaterial", "ChangeStatic", "Delete" };
            foreach (string tool in tools)
            {
                // Each notch up steps to the next tool in the order of tools, checked by the class
                // name of the cursor's state.
                Frame(0, 0, wheel: 120);
                editor.Update(Input);
                Assert.Equal(tool, Field<CursorState>(cursor, "cursorState").GetType().Name);
                if (tool == "CreateRect")
                {
                    // The drag from (500, 500) to (600, 540) draws a 100 by 40 rect, and a rect
                    // made in the editor comes out static.
                    Click(editor, 500, 500);
                    Frame(500, 500, false, true);
                    editor.Update(Input);
                    Frame(600, 540, true, true);
                    editor.Update(Input);
                    Frame(600, 540, true, false);
                    editor.Update(Input);
                    Assert.True(simulator.Objs.StageObjs.Last().Body.IsStatic);
                }
                if (tool == "ChangeStatic")
                {
                    // Each click toggles IsStatic on the goal under the pointer.
                    Click(editor, 400, 50);
                    Assert.True(simulator.Goal.Oval.Body.IsStatic);
                    Click(editor, 400, 50);
                    Assert.False(simulator.Goal.Oval.Body.IsStatic);
                }
            }

            // Delete is still chosen. The goal survives the click on it, while the click at (550,
            // 520), the center of the drawn rect, removes that rect. That leaves the player and
            // the goal, in that order.
            Click(editor, 300, 0);
            Click(editor, 400, 50);
            Click(editor, 550, 520);
            Assert.Equal(new Obj[] { simulator.Player.Obj, simulator.Goal.Oval }, simulator.Objs.StageObjs);

            Key(editor, Keys.Escape);
            Assert.IsType<TitleScreen>(Taken().Single());
        }

        [Fact]
        public void ChangeMaterialOpensTheDialogWithTheEditorStopped()
        {
            StageEditScreen editor = new StageEditScreen(Manager);
            Rect block = Floor(editor.Simulator, "ノーマル", 500, 500, 100);
            // The tool is built directly. Its Update with a fresh press opens the modal material
            // dialog inside that call.
            ChangeMaterial tool = new ChangeMaterial(editor.Simulator, editor);
            bool activeWhileOpen = true;
            Frame(500, 500, false, true);
            WithDialog<FormChangeMaterial>(() => tool.Update(new Camera()), form =>
            {
                // This is read from inside the dialog: the editor must be inactive while the
                // dialog is open and active again after it closes.
                activeWhileOpen = editor.IsActive;
                System.Windows.Forms.ListBox list = Field<System.Windows.Forms.ListBox>(form, "listBox1");
                // The player's material is not offered. Choosing magma and pressing change sets
                // the block's material and makes the block a killer.
                Assert.DoesNotContain("プレイヤー", list.Items.Cast<string>());
                list.SelectedItem = "マグマ";
                Call(form, "Buttonchange_Click");
            });
            Assert.False(activeWhileOpen);
            Assert.True(editor.IsActive);
            Assert.Equal("マグマ", block.Material.Name);
            Assert.Contains(block, editor.Simulator.Killers);
        }

        [Fact]
        public void TestPlayRunsTheEditedStageWithoutDeathAndReturns()
        {
            StageEditScreen editor = new StageEditScreen(Manager);
            Floor(editor.Simulator, "マグマ", 300, 60, 200);
            // The magma floor is a third stage object. Enter saves the edited stage to test.bin
            // and queues a test play.
            Key(editor, Keys.Enter);
            Assert.True(File.Exists("test.bin"));
            GameScreen game = Taken().OfType<GameScreen>().Single();
            Assert.True(game.isTest);
            Idle(game, 30);
            CustomPhysicsSimulator simulator = Field<CustomPhysicsSimulator>(game, "simulator");
            Assert.False(simulator.Player.IsDead);

            // A right press ends the test play and queues an editor that holds the three objects
            // again.
            Frame(0, 0, right: true);
            game.Update(Input);
            StageEditScreen back = Taken().OfType<StageEditScreen>().Single();
            Assert.Equal(3, back.Simulator.Objs.StageObjs.Count);
        }

        [Fact]
        public void EditMenuTestsSavesLoadsManagesMaterialsAndCloses()
        {
            StageEditScreen editor = new StageEditScreen(Manager);
            // A right press opens the edit menu and deactivates the editor. The menu's buttons are
            // stacked at x = SCREEN_WIDTH - 150: test play at y = 80, materials at 210, save at
            // 340, load at 470 and title at 600.
            Frame(0, 0, right: true);
            editor.Update(Input);
            EditMenuScreen menu = Taken().OfType<EditMenuScreen>().Single();
            Assert.False(editor.IsActive);
            int x = ScreenManager.SCREEN_WIDTH - 150;

            Click(menu, x, 80);
            Assert.True(File.Exists("test.bin"));
            Assert.Single(Taken().OfType<GameScreen>());

            WithDialog<FormMaterialManager>(() => Click(menu, x, 210), form =>
            {
                // Adding a new name creates that material. Selecting the existing "鉄" and adding
                // again sets its mass to 40, and its friction reads 0.2 afterwards.
                Field<System.Windows.Forms.TextBox>(form, "textBoxName").Text = "Gum";
                Field<System.Windows.Forms.NumericUpDown>(form, "numericMass").Value = 3;
                Call(form, "buttonAdd_Click");
                Field<System.Windows.Forms.ListBox>(form, "listBoxMaterial").SelectedItem = "鉄";
                Field<System.Windows.Forms.NumericUpDown>(form, "numericMass").Value = 40;
                Call(form, "buttonAdd_Click");
            });
            Assert.Equal(3f, editor.Simulator.Materials["Gum"].Mass);
            Assert.Equal(40f, editor.Simulator.Materials["鉄"].Mass);
            Assert.Equal(0.2f, editor.Simulator.Materials["鉄"].Friction, 3);

            WithDialog<FormSaveSimulator>(() => Click(menu, x, 340), form =>
            {
                Field<System.Windows.Forms.TextBox>(form, "textBox1").Text = "MyStage";
                Call(form, "buttonSave_Click");
            });
            Assert.True(File.Exists("stage/MyStage.bin"));

            CustomPhysicsSimulator simulator = editor.Simulator;
            // A floor is added after the save, so the load must replace the stage. It must refill
            // the same simulator object with the two saved objects and put their geometries in
            // GeomList.
            Floor(simulator, "ノーマル", 0, 0, 50);
            WithDialog<FormLoadSimulator>(() => Click(menu, x, 470), form =>
            {
                Field<System.Windows.Forms.ListBox>(form, "listBoxStage").SelectedItem = "MyStage";
                Call(form, "buttonLoad_Click");
            });
            Assert.Same(simulator, editor.Simulator);
            Assert.Equal(2, simulator.Objs.StageObjs.Count);
            Assert.Equal(2, simulator.GeomList.Count(g => simulator.Objs.Any(o => o.Geom == g)));

            // A right press on the menu closes it and makes the editor active again. The title
            // button then queues the title, which is taken as Last in case other screens are
            // queued with it.
            Frame(x, 650, right: true);
            menu.Update(Input);
            Assert.True(editor.IsActive);
            Click(menu, x, 600);
            Assert.IsType<TitleScreen>(Taken().Last());
        }

        [Fact]
        public void SaveRefusesNamesWithOtherCharacters()
        {
            // Each name must bring up a message dialog, and the handler only records that it
            // appeared. No .bin file may be written anywhere in the test folder.
            FormSaveSimulator form = new FormSaveSimulator(new StageEditScreen(Manager).Simulator);
            // A half-width ? can't be in a file name.
            foreach (string name in new[] { "../bad", "a?" })
            {
                Field<System.Windows.Forms.TextBox>(form, "textBox1").Text = name;
                bool told = false;
                WithDialog<System.Windows.Forms.Form>(() => Call(form, "buttonSave_Click"), box => told = true);
                Assert.True(told, name);
            }
            Assert.Empty(Directory.GetFiles(Dir, "*.bin", SearchOption.AllDirectories));
        }

        [Fact]
        public void SaveAndLoadKeepTheStage()
        {
            // The extra ice block is tilted by 0.5 and made dynamic, so the load must keep its
            // rotation and static state, not just its position.
            string path = MakeStage("stage/r.bin", "Round", s =>
            {
                Rect tilted = Floor(s, "氷", 300, 200, 80);
                tilted.Body.Rotation = 0.5f;
                tilted.Body.IsStatic = false;
            });
            CustomPhysicsSimulator simulator = new CustomPhysicsSimulator(Vector2.Zero);
            new SaveData().Load(simulator, path, Manager);

            // Four stage objects come back: the player, the goal, the default floor and the ice
            // block.
            Assert.Equal(4, simulator.Objs.StageObjs.Count);
            Assert.Equal(new Vector2(100, 350), simulator.Player.Obj.Body.Position);
            Assert.True(simulator.Goal.Oval.Body.IsStatic);
            Obj ice = simulator.Objs.StageObjs.Last();
            Assert.Equal(new object[] { "氷", 0.5f, false, 80, 40 }, new object[] { ice.Material.Name, ice.Body.Rotation, ice.Body.IsStatic, ice.Width, ice.Height });
            Assert.Equal(8, simulator.Materials.Count);
            // Alpha is read as a fraction of 255. Either 127 or 128 rounds to 0.50 at two
            // decimals.
            Assert.Equal(0.5f, simulator.Materials["氷"].Color.A / 255f, 2);
        }
    }
}
