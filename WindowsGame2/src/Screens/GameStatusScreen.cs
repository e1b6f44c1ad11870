/*
 * Screen that shows elapsed time as MM:SS:CC with digit textures. A background thread started by
 * the constructor recomputes the time from startTime about every millisecond under timeLock. Draw
 * reads it once through Time and renders six digits and two colons. Update does nothing.
 */
using System;
using FarseerGames.FarseerPhysics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame2.Objs;
using System.Threading;

namespace WindowsGame2.Screens
{
    public class GameStatusScreen : Screen
    {
        TimeSpan time;
        /// <summary>
        /// Shared by the timer thread, which writes time, and the draw thread, which reads it.
        /// </summary>
        readonly object timeLock = new object();
        public TimeSpan Time
        {
            get { lock (timeLock) return time; }
            set { lock (timeLock) time = value; }
        }
        DateTime startTime;
        Thread thread;
        /// <summary>
        /// Public and settable; this class never stops the thread.
        /// </summary>
        public Thread Thread
        {
            get { return thread; }
            set { thread = value; }
        }

        public GameStatusScreen(ScreenManager screenManager)
            : base(screenManager)
        {
            // startTime is taken before the thread starts, so the first computed time is near
            // zero.
            startTime = DateTime.Now;
            thread = new Thread(new ThreadStart(Timer));
            // A background thread does not keep the process alive once the game window closes.
            thread.IsBackground = true;
            thread.Start();
        }

        public override void Update(InputState input)
        {
        }

        public override void Draw(SpriteBatch spriteBatch, SpriteEffects effects, float layerdepth)
        {
            // Read once into a local so every digit comes from the same value.
            TimeSpan time = Time;
            // Below an hour the minutes are drawn; from one hour on the minute digits show a fixed
            // 60, while seconds and hundredths still come from the TimeSpan fields, so 1:02:03.450
            // draws 60:03:45.
            if (time.Hours < 1)
            {
                spriteBatch.Draw(TextureManager.Instanse().Number[time.Minutes / 10],
                    new Rectangle(60, 10, 100, 100), Color.White);
                spriteBatch.Draw(TextureManager.Instanse().Number[time.Minutes % 10],
                    new Rectangle(160, 10, 100, 100), Color.White);
            }

            else
            {
                spriteBatch.Draw(TextureManager.Instanse().Number[6],
                    new Rectangle(60, 10, 100, 100), Color.White);
                spriteBatch.Draw(TextureManager.Instanse().Number[0],
                    new Rectangle(160, 10, 100, 100), Color.White);
            }

            spriteBatch.Draw(TextureManager.Instanse().Colon,
                new Rectangle(260, 10, 100, 100), Color.White);


            // Digits are 100 pixels wide and placed every 100 pixels from x 60 to 760, with colons
            // at 260 and 560.
            spriteBatch.Draw(TextureManager.Instanse().Number[time.Seconds / 10],
                new Rectangle(360, 10, 100, 100), Color.White);
            spriteBatch.Draw(TextureManager.Instanse().Number[time.Seconds % 10],
                new Rectangle(460, 10, 100, 100), Color.White);

            spriteBatch.Draw(TextureManager.Instanse().Colon,
                new Rectangle(560, 10, 100, 100), Color.White);


            // The first digit is tenths (ms / 100) and the second is hundredths (ms % 100 / 10):
            // 457 ms draws 4 then 5.
            spriteBatch.Draw(TextureManager.Instanse().Number[time.Milliseconds / 100],
                new Rectangle(660, 10, 100, 100), Color.White);
            spriteBatch.Draw(TextureManager.Instanse().Number[time.Milliseconds % 100 / 10],
                new Rectangle(760, 10, 100, 100), Color.White);
        }

        /// <summary>
        /// Runs until the thread is aborted. time is written under the lock that Time reads it with,
        /// so the draw thread never sees half of a value.
        /// </summary>
        private void Timer()
        {
            while (true)
            {
                // Elapsed time is recomputed from the clock each pass rather than counted, so a
                // late wake-up does not add drift.
                lock (timeLock) time = DateTime.Now - startTime;
                // Paces the loop; the real interval depends on the system timer resolution.
                Thread.Sleep(1);
            }

        }
    }
}
