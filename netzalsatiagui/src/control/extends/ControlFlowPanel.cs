/*
 * Lays child controls out in rows from left to right, wrapping to a new row when the next control
 * would pass the right margin, instead of stacking them in one column. Add and resized both place
 * controls through getControlsPoint, which scans the controls already placed to find the next free
 * spot.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace net.zalsatia.gui.control.extends
{
    public class ControlFlowPanel : ControlIconPanel
    {
        #region contructor

        public ControlFlowPanel(String name, Rectangle rect, Color foreColor, int controlMargin)
            : base(name, rect, foreColor, controlMargin) { }

        #endregion

        #region function

        public override void Add(ControlEntry entry)
        {
            Control control = entry.EntryControl;

            if (controls.ContainsKey(control.Name))
            {
                controls[control.Name].Parent = null;
                controls.Remove(control.Name);
            }

            control.Parent = this;
            // The point is computed before the control joins the dictionary, so only controls
            // already present are scanned. Unlike ControlIconPanel.Add, this does not call
            // base.Add with the entry.
            Point point = getControlsPoint(control.Width);
            control.X = point.X;
            control.Y = point.Y;
            this.controls.Add(control.Name, control);
            ajustHeight();
        }

        protected virtual Point getControlsPoint(int width)
        {
            Point point = Point.Zero;
            foreach (Control con in controls.Values)
            {
                // A control counts only if it starts at or below the current row and ends to the
                // right of the current X. Each such control, in the order controls.Values yields
                // them, moves the point either just right of it or down to a new row below it.
                if (point.Y <= con.Y
                    && point.X < (con.X + con.Width))
                {
                    point.Y = con.Y;

                    if ((con.X + con.Width) + width > this.Width - controlMargin)
                    {
                        point.X = 0;
                        point.Y += (con.Height + controlMargin);
                    }
                    else
                    {
                        point.X = con.X + con.Width;
                    }
                }
            }

            // Example with Width 100, margin 4, and A at (4,4), all controls 40 by 20. A new
            // control goes to (48,4). A third one wraps because 88 + 40 > 96, and lands at (4,28).
            point.X += controlMargin;

            if (point.Y == 0)
            {
                point.Y += controlMargin;
            }

            return point;
        }

        protected override void resized(object sender, ResizeEventArgs e)
        {
            base.resized(sender, e);

            // Negating each position marks it as unplaced. A negative Y fails the point.Y <= con.Y
            // test, so each control is placed only against those already moved back.
            foreach (Control con in controls.Values)
            {
                con.X *= -1;
                con.Y *= -1;
            }

            Point p;
            foreach (Control con in controls.Values)
            {
                p = getControlsPoint(con.Width);
                con.X = p.X;
                con.Y = p.Y;
            }

            ajustHeight();
        }

        #endregion
    }
}
