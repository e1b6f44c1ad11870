/*
 * A cursor tool that, when the left button is pressed, finds the first object in the simulator
 * whose geometry contains the mouse point and opens a modal material dialog for it. The mouse
 * position is first shifted by the camera position into world coordinates, and the edit screen
 * stays inactive for as long as the dialog is open.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using WindowsGame2.Forms;
using WindowsGame2.Objs;

namespace WindowsGame2.Cursors
{
    /// <summary>
    /// クリックしたオブジェのマテリアルを変更するダイアログを開く。
    /// </summary>
    public class ChangeMaterial : CursorState
    {
        private CustomPhysicsSimulator simulator;
        private Screens.StageEditScreen stageEditScreen;

        public ChangeMaterial(CustomPhysicsSimulator simulator, Screens.StageEditScreen stageEditScreen)
        {
            this.simulator = simulator;
            this.stageEditScreen = stageEditScreen;
            Texture = TextureManager.ChangeMaterial;
        }

        public override void Update(Camera camera)
        {
            if (Input.MouseLeftButtonPress())
            {
                foreach (Obj obj in simulator.Objs)
                {
                    if (obj.Geom.Collide(Input.MousePosition - camera.Position))
                    {
                        // ダイアログを開いている間はエディット画面の入力を止める。
                        stageEditScreen.IsActive = false;
                        // ShowDialog blocks until the form closes, and the using block disposes
                        // the form afterwards. IsActive is set back on the next line whether or
                        // not a material was changed.
                        using (FormChangeMaterial form = new FormChangeMaterial(simulator.Materials, obj)) form.ShowDialog();
                        stageEditScreen.IsActive = true;
                        // The loop stops at the first hit, so when objects overlap, only the
                        // earliest one in simulator.Objs order is edited.
                        break;
                    }
                }
            }
        }

        public override void Draw(SpriteBatch sprite, SpriteEffects effects, float layerdepth)
        {
            // The 60×60 icon is drawn with its bottom-left corner at the pointer: Y is raised by
            // 60 so the icon sits just above the pointer.
            sprite.Draw(Texture, new Rectangle(Input.MouseState.X, Input.MouseState.Y - 60, 60, 60), Color.White);
        }
    }
}
