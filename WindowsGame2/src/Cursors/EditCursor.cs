/*
 * Holds the stage editor's current cursor tool and switches tools with the scroll wheel. Update
 * first runs StateChange and then forwards Update to the active tool; Draw just forwards to it.
 * While the left button is up, StateChange moves stetasCode one place per scroll and swaps
 * cursorState to the matching tool. CreateRect, CreateOval and ChangeMaterial tools are built anew
 * each time they are selected.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WindowsGame2.Cursors
{
	public class EditCursor
	{
		/// <summary>
		/// Starts as the Hand and is only ever assigned non-null tools here, so the null checks in
		/// StateChange never pass.
		/// </summary>
		private CursorState cursorState;
		// The tools that put a body into the simulator are made once and reused, so switching
		// back to one adds nothing more to the simulator.
		private Hand hand;
		private Delete delete;
		private ChangeStatic changeStatic;
		/// <summary>
		/// The member order is the scroll order; the index stops at Hand and Delete instead of
		/// wrapping.
		/// </summary>
		private enum StetasCode
		{
			Hand,
			CreateRect,
			CreateOval,
			ChangeMaterial,
			ChangeStatic,
			Delete
		}
		private StetasCode stetasCode;

        private InputState input = InputState.Instanse();

		private CustomPhysicsSimulator simulator;

        Screens.StageEditScreen stageEditScreen;
		public EditCursor(CustomPhysicsSimulator simulator, Screens.StageEditScreen stageEditScreen)
		{
            this.simulator = simulator;
            this.stageEditScreen = stageEditScreen;
			cursorState = hand = new Hand(simulator);
		}

        public void Draw(SpriteBatch sprite, SpriteEffects effects,float layerdepth,Camera camera)
        {
			cursorState.Draw(sprite,effects,layerdepth);
        }

        public void Update(Camera camera)
        {
            StateChange();
            cursorState.Update(camera);
        }

        private void StateChange()
        {
            // While the button is held, scrolling leaves the current tool in place, so an ongoing
            // drag keeps its tool.
            if (input.MouseState.LeftButton == ButtonState.Released)
            {
                // One step per frame, whatever the size of the wheel change.
                if (input.ScrollWheelValueDiff() > 0)
                {
                    if (stetasCode < StetasCode.Delete)
                    {
                        stetasCode++;
                    }

                }
                else if (input.ScrollWheelValueDiff() < 0)
                {
                    if (stetasCode > StetasCode.Hand)
                    {
                        stetasCode--;
                    }
                }

                switch (stetasCode)
                {
                    case StetasCode.Hand:
                        // Tools are compared by runtime type name, so an active tool is kept
                        // rather than rebuilt each frame; renaming a tool class would make this
                        // rebuild it every frame.
                        if (cursorState == null || cursorState.GetType().Name != "Hand")
                        {
                            cursorState = hand;
                        }
                        break;
                    case StetasCode.CreateOval:
                        if (cursorState == null || cursorState.GetType().Name != "CreateOval")
                        {
                            cursorState = new CreateOval(simulator, ObjList.ObjType.Stage);
                        }
                        break;
                    case StetasCode.CreateRect:
                        if (cursorState == null || cursorState.GetType().Name != "CreateRect")
                        {
                            cursorState = new CreateRect(simulator, ObjList.ObjType.Stage);
                        }
                        break;
                    case StetasCode.Delete:
						if (cursorState == null || cursorState.GetType().Name != "Delete")
						{
							cursorState = delete ?? (delete = new Delete(simulator, ObjList.ObjType.Stage));
						}
                        break;
                    case StetasCode.ChangeMaterial:
						if (cursorState == null || cursorState.GetType().Name != "ChangeMaterial")
						{
							cursorState = new ChangeMaterial(simulator, this.stageEditScreen);
						}
                        break;
					case StetasCode.ChangeStatic:
						if (cursorState == null || cursorState.GetType().Name != "ChangeStatic")
						{
							cursorState = changeStatic ?? (changeStatic = new ChangeStatic(simulator));
						} 
						break;
                    default:
                        break;
                }
            }
            
        }
	}
}
