// Stand-in for the VB Power Pack task pane (not served by any registry), over plain WinForms.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace VbPowerPack
{
    /// <summary>
    /// A scrolling pane that stacks its TaskFrames top to bottom, Padding pixels apart and from the edges, each as
    /// wide as the pane. A frame that expands or collapses moves the frames below it.
    /// </summary>
    public class TaskPane : Panel
    {
        private int padding = 8;
        private TaskFrameCornerStyle cornerStyle = TaskFrameCornerStyle.Square;
        private readonly TaskFrameCollection frames;

        public TaskPane()
        {
            frames = new TaskFrameCollection(this);
            AutoScroll = true;
            BackColor = SystemColors.ControlDark;
        }

        /// <summary>The space between frames and around them, in pixels.</summary>
        public new int Padding
        {
            get { return padding; }
            set { padding = value; ArrangeFrames(); }
        }

        /// <summary>The time an expand or collapse takes, in milliseconds.</summary>
        public int TOTAL_CHANGE_TIME { get; set; } = 200;

        /// <summary>The step of the expand or collapse animation, in milliseconds.</summary>
        public int TIMER_DELTA { get; set; } = 20;

        public TaskFrameCornerStyle CornerStyle
        {
            get { return cornerStyle; }
            set
            {
                cornerStyle = value;
                foreach (TaskFrame f in frames) f.Invalidate();
            }
        }

        public TaskFrameCollection TaskFrames
        {
            get { return frames; }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            ArrangeFrames();
        }

        internal void ArrangeFrames()
        {
            int width = ClientSize.Width - 2 * padding;
            int y = padding + AutoScrollPosition.Y;
            foreach (TaskFrame f in frames)
            {
                f.SetBounds(padding + AutoScrollPosition.X, y, Math.Max(10, width), f.Height);
                y += f.Height + padding;
            }
        }

        /// <summary>The frames of a pane, in order from the top.</summary>
        public class TaskFrameCollection : IEnumerable
        {
            private readonly TaskPane owner;
            private readonly ArrayList list = new ArrayList();

            internal TaskFrameCollection(TaskPane owner)
            {
                this.owner = owner;
            }

            public int Count
            {
                get { return list.Count; }
            }

            public TaskFrame this[int index]
            {
                get { return (TaskFrame)list[index]; }
            }

            public void Add(TaskFrame frame)
            {
                list.Add(frame);
                owner.Controls.Add(frame);
                owner.ArrangeFrames();
            }

            public void Clear()
            {
                foreach (TaskFrame f in list)
                {
                    owner.Controls.Remove(f);
                    f.Dispose();
                }
                list.Clear();
                owner.ArrangeFrames();
            }

            public IEnumerator GetEnumerator()
            {
                return list.GetEnumerator();
            }
        }
    }
}
