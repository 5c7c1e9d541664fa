/*
 * Builds paired X and Y arrays for a chart from a list of float samples. X is a fixed step times
 * each sample's index.
 */
using System.Collections.Generic;
using System.Linq;

namespace WISEStudio.Wise2460RawData
{
    public class ChartData
    {
		private IList<float> m_x_vals = new List<float>();
		private IList<float> m_y_vals;
		public float[] XAxisValues { get { return m_x_vals.ToArray(); } }
		public float[] YAxisValues { get { return m_y_vals.ToArray(); } }

		public ChartData(IList<float> y_values)
		{
			m_y_vals = y_values;

			// With this step, index 2 maps to 0.12207031. X is fixed at construction, while Y
			// reads the stored list on each access.
			float dx = 1000 / 16384f; // 0.061035156
			for (int i = 0; i < y_values.Count; ++i)
			{
				m_x_vals.Add(dx * i);
			}
		}
	}
}
