/*
 * Hosts a single active form for a game, which calls LoadContent once and then Update and Draw on
 * each frame. LoadContent creates the sprite batch shared with FontDraw, loads the skin texture,
 * records the window size and fills the static skin regions that controls read when they are
 * built. It then hooks window resizes and typed characters to the active form. Update compares
 * this frame's keyboard state with the last frame's to call key-down and key-up handlers on the
 * active form, then updates that form. The skin texture and view size are static, so every
 * ViewManager shares them.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using net.zalsatia.gui.control;
using net.zalsatia.gui.util;

namespace net.zalsatia.gui.view {
	/// <summary>
	/// フォームを表示するホスト。ゲームが作り、LoadContent、Update、Drawを呼ぶ。
	/// スキンのテクスチャと各部品の位置を設定し、キー入力と文字入力、
	/// ウィンドウの大きさの変更をアクティブなフォームに渡す。
	/// </summary>
	public class ViewManager {
		/// <summary>コントロールが描画に使うスキンのテクスチャ。</summary>
		public static Texture2D DEFAULT_TEXTURE;
		/// <summary>
		/// Client size of the window, kept current by Resize.
		/// </summary>
		public static int ViewWidth;
		public static int ViewHeight;
		/// <summary>ダイアログがほかのダイアログや画面の端に吸着する距離。</summary>
		public static int Adsorption = 10;
		public static int AdsorptionOffsetTop = 0;
		public static int AdsorptionOffsetBottom = 0;

		private readonly Game game;
		private SpriteBatch spriteBatch;
		private BasicForm activeForm;
		/// <summary>
		/// A default KeyboardState has no keys down, so any key already held at the first Update
		/// counts as newly pressed.
		/// </summary>
		private KeyboardState previousKeys;
		private bool isActiveWindow = true;

		public ViewManager(Game game) {
			this.game = game;
		}

		public bool IsActiveWindow { get { return isActiveWindow; } }
		public Rectangle ViewArea { get { return new Rectangle(0, 0, ViewWidth, ViewHeight); } }
		public SpriteBatch SpriteBatch { get { return spriteBatch; } }

		/// <summary>表示するフォーム。設定するとそのフォームのLoadContentを呼ぶ。</summary>
		public BasicForm ActiveForm {
			get {
				return activeForm;
			}
			set {
				// The value must not be null, because the next line uses it.
				activeForm = value;
				activeForm.ViewManager = this;
				activeForm.LoadContent();
			}
		}

		/// <summary>
		/// スキンを読み込み、部品の位置を設定する。フォームやコントロールを作る前に呼ぶ。
		/// </summary>
		public void LoadContent() {
			spriteBatch = new SpriteBatch(game.GraphicsDevice);
			// FontDraw draws through this batch; before this runs, FontDraw can measure text but
			// draws nothing.
			FontDraw.Batch = spriteBatch;
			DEFAULT_TEXTURE = game.Content.Load<Texture2D>("skin");
			SpriteGenerator.Initialize(game.GraphicsDevice, game.Window.Handle);
			ViewWidth = game.Window.ClientBounds.Width;
			ViewHeight = game.Window.ClientBounds.Height;
			// The skin regions must be set before any control is created, because controls copy
			// them in their constructors.
			SetSkin();

			// The new size is read from the window itself rather than from the event arguments.
			game.Window.ClientSizeChanged += (sender, e) => Resize(game.Window.ClientBounds.Width, game.Window.ClientBounds.Height);
			// Typed characters come from the Windows Forms KeyPress event, which gives the
			// character after layout and shift are applied, unlike the raw keys polled in Update.
			// Control characters such as backspace are left to the key-down path.
			System.Windows.Forms.Control window = System.Windows.Forms.Control.FromHandle(game.Window.Handle);
			window.KeyPress += (sender, e) => {
				if (activeForm != null && !char.IsControl(e.KeyChar)) {
					activeForm.InsertText(e.KeyChar.ToString());
				}
			};
		}

		/// <summary>スキンのテクスチャ上の各部品の位置。</summary>
		internal static void SetSkin() {
			// Pixel positions on the skin texture. Each INNER given here lies within its OUTER,
			// which SetRectangle needs to get non-negative corner sizes.
			control.Button.OUTER_RELEASE	= new Rectangle(0, 0, 32, 32);
			control.Button.INNER_RELEASE	= new Rectangle(4, 4, 24, 24);
			control.Button.OUTER_PRESSED	= new Rectangle(32, 0, 32, 32);
			control.Button.INNER_PRESSED	= new Rectangle(36, 4, 24, 24);
			Dialog.OUTER					= new Rectangle(0, 32, 64, 64);
			Dialog.INNER					= new Rectangle(4, 52, 56, 40);
			ListBox.OUTER					= new Rectangle(0, 96, 32, 32);
			ListBox.INNER					= new Rectangle(2, 98, 28, 28);
			PageButton.PAGE_RELEASE			= new Rectangle(32, 96, 13, 32);
			PageButton.PAGE_PRESSED			= new Rectangle(48, 96, 13, 32);
			CloseButton.CLOSE_RELEASE		= new Rectangle(0, 128, 16, 16);
			CloseButton.CLOSE_PRESSED		= new Rectangle(16, 128, 16, 16);
			SliderBar.TRACK					= new Rectangle(32, 128, 13, 32);
			SliderBar.THUMB					= new Rectangle(48, 128, 13, 32);
			SliderBar.DOWN_RELEASE			= new Rectangle(32, 292, 13, 13);
			SliderBar.DOWN_PRESSED			= new Rectangle(32, 309, 13, 13);
		}

		/// <summary>ウィンドウの大きさが変わったら、フォームのコントロールを並べ直す。</summary>
		public void Resize(int width, int height) {
			ViewWidth = width;
			ViewHeight = height;
			if (activeForm != null) {
				// The new size is stored on the form before Activate is called.
				activeForm.newSize = new Size(width, height);
				activeForm.Activate();
			}
		}

		public void Update(GameTime gameTime) {
			// Window focus is read on every frame, even when there is no active form.
			isActiveWindow = game.IsActive;
			KeyboardState keys = Keyboard.GetState();
			if (activeForm != null) {
				// A key counts as pressed on the frame when it is down now and was up last frame,
				// and as released the other way round. Each press therefore gives one
				// KeyDownHandle however long the key is held.
				foreach (Keys key in keys.GetPressedKeys().Where(k => previousKeys.IsKeyUp(k))) {
					activeForm.KeyDownHandle(key);
				}
				foreach (Keys key in previousKeys.GetPressedKeys().Where(k => keys.IsKeyUp(k))) {
					activeForm.KeyUpHandle(key);
				}
				activeForm.Update(gameTime);
			}
			// This is stored even when there is no form, so a form set later does not receive keys
			// that are already held as new presses.
			previousKeys = keys;
		}

		public void Draw(GameTime gameTime) {
			if (activeForm != null) {
				activeForm.Draw(gameTime);
			}
		}
	}
}
