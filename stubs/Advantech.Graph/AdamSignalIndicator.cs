// Stand-in for the signal meter control of the device library (namespace Advantech.Graph): a row
// of bars rising within the outline of its Shape, lit with IndicatorOnColor up to where Value stands
// between Minimum and Maximum, the rest in IndicatorOffColor.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Advantech.Graph
{
    public enum Shape
    {
        Triangle
    }

    public class AdamSignalIndicator : Control
    {
        private const int Bars = 10;
        private float m_value, m_minimum, m_maximum = 100F;
        private Color m_on = Color.Lime, m_off = Color.Gray;

        public AdamSignalIndicator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
        }

        public Shape Shape { get; set; }

        public float Value { get { return m_value; } set { m_value = value; Invalidate(); } }

        public float Minimum { get { return m_minimum; } set { m_minimum = value; Invalidate(); } }

        public float Maximum { get { return m_maximum; } set { m_maximum = value; Invalidate(); } }

        public Color IndicatorOnColor { get { return m_on; } set { m_on = value; Invalidate(); } }

        public Color IndicatorOffColor { get { return m_off; } set { m_off = value; Invalidate(); } }

        /// <summary>How many bars are lit: 0 at or below Minimum, all at or above Maximum.</summary>
        private int LitBars
        {
            get
            {
                float span = m_maximum - m_minimum;
                float share = span > 0 ? (m_value - m_minimum) / span : 0;
                return (int)Math.Round(Math.Max(0, Math.Min(1, share)) * Bars);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            float width = (float)ClientSize.Width / Bars;
            int lit = LitBars;
            using (var on = new SolidBrush(m_on))
            using (var off = new SolidBrush(m_off))
            {
                for (int i = 0; i < Bars; i++)
                {
                    // Triangle: bar i is (i + 1) / Bars of the height, so the tops trace a slope.
                    float height = ClientSize.Height * (i + 1) / (float)Bars;
                    e.Graphics.FillRectangle(i < lit ? on : off, i * width + 1, ClientSize.Height - height, width - 2, height);
                }
            }
        }
    }
}
