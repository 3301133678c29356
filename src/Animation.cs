/*
 * Slides a Windows Forms control toward a target position in small steps driven by UI timers, with
 * the X and Y axes animated independently. A Move call records the direction, target and step size
 * for one axis, then starts that axis's timer. Each tick moves the control one step and stops the
 * timer once the target is reached. Each axis's timer is created on first use and reused
 * afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace IPH400
{
    public class Animation
    {
        /// <summary>
        /// Each axis has its own timer. This lets an X move and a Y move run at the same time.
        /// </summary>
        System.Windows.Forms.Timer AnimTimerY = null;
        System.Windows.Forms.Timer AnimTimerX = null;

        /// <summary>
        /// This is set by the constructor. Both Move methods do nothing while it is null.
        /// </summary>
        System.Windows.Forms.Control control = null;

        int Target;
        int perDistance;

        /// <summary>
        /// Target, perDistance and Direction belong to the Y axis; the X axis has its own, so an X
        /// move started while a Y move runs leaves the running one as it was.
        /// </summary>
        bool Direction = true;

        int targetX;
        int perDistanceX;
        bool directionX = true;

        public Animation(System.Windows.Forms.Control c)
        {
            control = c;
        }

        void InitTimerY()
        {
            if (AnimTimerY == null)
            {
                AnimTimerY = new System.Windows.Forms.Timer();
                AnimTimerY.Interval = 15;
                AnimTimerY.Tick += AnimTimer_TickY;
            }
        }

        /// <summary>
        /// Each tick re-reads the current X and keeps it unchanged, so a concurrent X animation is
        /// not overwritten.
        /// </summary>
        void AnimTimer_TickY(object sender, EventArgs e)
        {
            if (Direction)
            {
                //控件位置小于目的位置
                if (control.Location.Y < Target)
                {

                    int x = control.Location.X;
                    int y = control.Location.Y;
                    // The last step is clamped so the control lands exactly on Target. For
                    // example, y 95 with a step of 10 and Target 100 gives 100. The next tick then
                    // finds the control no longer short of Target and stops the timer.
                    if (y + perDistance > Target)
                    {
                        y = Target;
                    }
                    else
                    {
                        y += perDistance;
                    }
                    control.Location = new Point(x, y);
                }
                else
                {
                    AnimTimerY.Stop();
                }

            }
            else
            {
                // The upward case mirrors the downward one: the control moves toward smaller Y and
                // is clamped so it never passes Target.
                if (control.Location.Y > Target)
                {
                    int x = control.Location.X;
                    int y = control.Location.Y;
                    if (y - perDistance < Target)
                    {
                        y = Target;
                    }
                    else
                    {
                        y -= perDistance;
                    }
                    control.Location = new Point(x, y);
                }
                else
                {
                    AnimTimerY.Stop();
                }
            }
        }
        //动画滑动到 ，根据动画时间计算平均距离
        public void MoveControlY(int TargetY, int animtime)
        {
            if (control == null)
            {
                return;
            }


            int y = control.Location.Y;
            int FinalDistance = 0;
            if (TargetY > y)
            {
                Direction = true;
                FinalDistance = TargetY - y;
            }
            else if (TargetY < y)
            {
                Direction = false;
                FinalDistance = y - TargetY;
            }
            else
            {
                // When the control is already at TargetY, no timer is started.
                return;
            }
            Target = TargetY;
            // The step count is animtime / 25. For a 200 px distance and animtime 500, that gives
            // 20 steps of 10 px. If animtime is under 25, the step count floors to 1 and the whole
            // move happens in one tick. A 5 px distance over 20 steps divides to 0, so the step is
            // raised to 1 px per tick.
            perDistance = Math.Max(1, FinalDistance / Math.Max(1, animtime / 25));
           
            // Creating the timer only once keeps the Tick handler subscribed a single time.
            InitTimerY();
            // Calling this during a running Y move replaces its target and step, and the same
            // timer keeps ticking toward the new target.
            AnimTimerY.Start();
        }

        void InitTimerX()
        {
            if (AnimTimerX == null)
            {
                AnimTimerX = new System.Windows.Forms.Timer();
                AnimTimerX.Interval = 15;
                AnimTimerX.Tick += AnimTimer_TickX;
            }
        }

        /// <summary>
        /// This works the same as the Y handler but on the X axis, keeping the current Y unchanged.
        /// </summary>
        void AnimTimer_TickX(object sender, EventArgs e)
        {
            if (directionX)
            {
                //控件位置小于目的位置
                if (control.Location.X < targetX)
                {

                    int x = control.Location.X;
                    int y = control.Location.Y;
                    if (x + perDistanceX > targetX)
                    {
                        x = targetX;
                    }
                    else
                    {
                        x += perDistanceX;
                    }
                    control.Location = new Point(x, y);
                }
                else
                {
                    AnimTimerX.Stop();
                }

            }
            else
            {
                if (control.Location.X > targetX)
                {
                    int x = control.Location.X;
                    int y = control.Location.Y;
                    if (x - perDistanceX < targetX)
                    {
                        x = targetX;
                    }
                    else
                    {
                        x -= perDistanceX;
                    }
                    control.Location = new Point(x, y);
                }
                else
                {
                    AnimTimerX.Stop();
                }
            }
        }
        //动画滑动到 ，根据动画时间计算平均距离
        public void MoveControlX(int TargetX, int animtime)
        {
            if (control == null)
            {
                return;
            }


            int x = control.Location.X;
            int FinalDistance = 0;
            if (TargetX > x)
            {
                directionX = true;
                FinalDistance = TargetX - x;
            }
            else if (TargetX < x)
            {
                directionX = false;
                FinalDistance = x - TargetX;
            }
            else
            {
                return;
            }
            targetX = TargetX;
            // This uses the same step formula as the Y axis, stored in the X-only fields.
            perDistanceX = Math.Max(1, FinalDistance / Math.Max(1, animtime / 25));

            InitTimerX();
            AnimTimerX.Start();
        }
    }
}
