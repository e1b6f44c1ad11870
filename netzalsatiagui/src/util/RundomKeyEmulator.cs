/*
 * Emulates keyboard input on the active form by alternating key-down and key-up calls for keys
 * drawn at random from a registered list. Each emulate call flips the pressed state. After a
 * press, it sets triggerTime to a wait from the press range; after a release, to a wait from the
 * release range.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;
using net.zalsatia.gui.control;
using net.zalsatia.gui.view;

namespace net.zalsatia.gui.util
{
    /// <summary>
    /// Formで呼ぶキー操作を自由に設定できるキーエミュレータ。
    /// MinPressedTime,MaxPressedTime,MinReleaseTime,MaxRelaseTimeは
    /// ミリ秒単位で入力すること。
    /// </summary>
    public class RundomKeyEmulator : RandomEmulator
    {
        #region property

        /// <summary>
        /// Write-only setters; negative values are clamped to 0.
        /// </summary>
        public int MinPressedTime
        {
            set
            {
                this.minDownTime = value < 0 ? 0 : value;
            }
        }

        public int MaxPressedTime
        {
            set
            {
                this.maxDownTime = value < 0 ? 0 : value;
            }
        }

        public int MinReleaseTime
        {
            set
            {
                this.minReleaseTime = value < 0 ? 0 : value;
            }
        }

        public int MaxReleaseTime
        {
            set
            {
                this.maxReleaseTime = value < 0 ? 0 : value;
            }
        }

        #endregion

        #region field

        protected List<Keys> targetKey;
        protected Boolean isKeyDown = false;
        protected Keys currentKey;
        protected int minDownTime = 1000, maxDownTime = 5000;
        protected int minReleaseTime = 1000, maxReleaseTime = 5000;

        #endregion

        #region function

        public void setKey(Keys key)
        {

            // The list is created along with its first key, so within this class it holds at least
            // one key whenever it is non-null. A key added twice takes two slots.
            if (this.targetKey == null)
            {
                this.targetKey = new List<Keys>();
            }

            this.targetKey.Add(key);
        }

        protected override void emulate(ViewManager viewManager)
        {
            if (this.isKeyDown == true)
            {
                viewManager.ActiveForm.KeyUpHandle(this.currentKey);
                this.isKeyDown = false;
                this.triggerTime = base.getRundom(this.minReleaseTime, this.maxReleaseTime);
            }
            else
            {
                this.setRundomKey();
                viewManager.ActiveForm.KeyDownHandle(this.currentKey);
                this.isKeyDown = true;
                this.triggerTime = base.getRundom(this.minDownTime, this.maxDownTime);
            }
        }

        protected virtual void setRundomKey()
        {
            // With no keys registered, currentKey keeps its previous value, or the enum default,
            // and emulate still sends it.
            if (targetKey == null)
            {
                return;
            }

            // After the pick, the first key moves to the end. For example, [A, B, C] becomes [B,
            // C, A], so positions shift between draws.
            int index = getRundom(1, targetKey.Count);
            this.currentKey = targetKey[index - 1];
            Keys first = targetKey[0];
            targetKey.Remove(first);
            targetKey.Add(first);
        }

        #endregion
    }
}
