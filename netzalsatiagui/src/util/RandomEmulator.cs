/*
 * Times repeated input emulation. update adds each frame's elapsed milliseconds, and once the
 * total reaches triggerTime it resets the count and calls emulate. RundomClickEmulator's emulate
 * sends a click at a random point inside its bounds to the active form and then picks a random
 * wait for the next click. Setting IsEnable zeroes both timers, so the first enabled update fires
 * at once because triggerTime is 0.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using net.zalsatia.gui.view;

using System;

namespace net.zalsatia.gui.util
{
    public abstract class RandomEmulator : IEmulator
    {
        protected string name;
        protected long elapsedTime;
        protected long triggerTime;
        /// <summary>
        /// Created by getRundom on first use.
        /// </summary>
        protected Random rnd;
        /// <summary>
        /// 有効フラグ
        /// </summary>
        protected bool isEnable;

        /// <summary>
        /// エミュレーター名
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// 有効判定
        /// </summary>
        public bool IsEnable
        {
            get { return isEnable; }
            set
            {
                isEnable = value;
                elapsedTime = 0;
                triggerTime = 0;
            }
        }

        /// <summary>
        /// ランダム値を取得する
        /// </summary>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        /// <returns>ランダム整数値</returns>
        protected int getRundom(int min, int max)
        {
            // One Random is kept and reused, so successive calls draw from the same sequence.
            if (rnd == null)
            {
                rnd = new Random();
            }

            // The upper bound is inclusive; Random.Next excludes its maximum, hence max+1, for
            // example (1000, 10000) can return 10000. Bounds set the wrong way round are swapped.
            return rnd.Next(Math.Min(min, max), Math.Max(min, max)+1);
        }

        /// <summary>
        /// アイテム処理
        /// </summary>
        protected abstract void emulate(ViewManager viewManager);

        /// <summary>
        /// エミュレーター処理
        /// </summary>
        /// <param name="gameTime">ホストの経過時間</param>
        public void update(GameTime gameTime, ViewManager viewManager)
        {
            // While the emulator is disabled, no time accumulates.
            if (!isEnable)
                return;

            // The whole frame time is added, so a frame of a second or longer counts in full.
            elapsedTime += (long)gameTime.ElapsedGameTime.TotalMilliseconds;
            if (elapsedTime < triggerTime)
                return;
            // The count restarts at zero; any time past triggerTime is not carried over.
            elapsedTime = 0;

            emulate(viewManager);
        }
    }

    /// <summary>
    /// マウスのランダムクリックを発動する
    /// </summary>
    public class RundomClickEmulator : RandomEmulator
    {
        /** マウスクリック間隔の最小単位 */
        protected int minClickTime = 1000;
        /** マウスクリック間隔の最大単位 */
        protected int maxClickTime = 10000;
        /** マウスポインタのX座標の最小値 */
        protected int minX = 0;
        /** マウスポインタのX座標の最大値 */
        protected int maxX = ViewManager.ViewWidth;
        /** マウスポインタのY座標の最小値 */
        protected int minY = 0;
        /** マウスポインタのY座標の最大値 */
        protected int maxY = ViewManager.ViewHeight;

        /// <summary>
        /// Only emulate uses this field, to hold each synthetic mouse state before it is passed on.
        /// </summary>
        private MouseState state;

        /// <summary>
        /// マウスクリック間隔の最小単位を設定
        /// </summary>
        public int MinClickTime
        {
            // A negative interval becomes 0; the minimum may still be set above the maximum, and
            // getRundom swaps the two.
            set { minClickTime = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// マウスクリック間隔の最大単位を設定
        /// </summary>
        public int MaxClickTime
        {
            set { maxClickTime = value < 0 ? 0 : value; }
        }

        /// <summary>
        /// マウスポインタのX座標の最小値を設定
        /// </summary>
        public int MinX
        {
            set
            {
                // Clamped to the range 0 to ViewManager.ViewWidth; minX may end up above maxX,
                // which getRundom allows for.
                if (value < 0)
                    minX = 0;
                else if (value > ViewManager.ViewWidth)
                    minX = ViewManager.ViewWidth;
                else
                    minX = value;
            }
        }

        /// <summary>
        /// マウスポインタのX座標の最大を設定
        /// </summary>
        public int MaxX
        {
            set
            {
                if (value < 0)
                    maxX = 0;
                else if (value > ViewManager.ViewWidth)
                    maxX = ViewManager.ViewWidth;
                else
                    maxX = value;
            }
        }

        /// <summary>
        /// マウスポインタのY座標の最小値を設定
        /// </summary>
        public int MinY
        {
            set
            {
                if (value < 0)
                    minY = 0;
                else if (value > ViewManager.ViewHeight)
                    minY = ViewManager.ViewHeight;
                else
                    minY = value;
            }
        }

        /// <summary>
        /// マウスポインタのY座標の最大を設定
        /// </summary>
        public int MaxY
        {
            set
            {
                if (value < 0)
                    maxY = 0;
                else if (value > ViewManager.ViewHeight)
                    maxY = ViewManager.ViewHeight;
                else
                    maxY = value;
            }
        }

        /// <summary>
        /// アイテム処理
        /// </summary>
        protected override void emulate(ViewManager viewManager)
        {
            // Both ends are inclusive, so x can equal maxX; the default bounds are the view size
            // as read when the emulator was constructed.
            int x = getRundom(minX, maxX);
            int y = getRundom(minY, maxY);

            // Two states go straight to LeftMouseClick: first a left press at (-1, -1), then a
            // state with every button released at the chosen point. BasicForm.Update's own press
            // and release tracking is therefore not involved.
            state = new MouseState(-1, -1, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            viewManager.ActiveForm.LeftMouseClick(state);
            state = new MouseState(x, y, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
            viewManager.ActiveForm.LeftMouseClick(state);

            // The next click waits between minClickTime and maxClickTime milliseconds, 1000 to
            // 10000 by default.
            triggerTime = getRundom(minClickTime, maxClickTime);
        }
    }
}
