/*
 * Sets up a WinForms Chart to plot multi-channel sensor readings, with one line series and one
 * chart area per channel. The first constructor picks the points per channel and the X step from
 * the sensor type and FFT flag. The second takes them from a chart-property record, which holds
 * the mode, sample rate, count and channel bitmask, and also builds the series names.
 * chart_setting then makes the X labels as index times step, clears the chart, and cuts the flat
 * Axis array into consecutive blocks of AxisDataAmount values, one block per channel. The overload
 * without names reads axisName, which only the second constructor fills.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Net.Sockets;
using Advantech.Adam;

namespace WISEStudio
{
    class Chart_Property
    {
        /// <summary>
        /// Target chart; every chart_setting call wipes and rebuilds its series and areas.
        /// </summary>
        Chart chart1;

        /// <summary>
        /// Points per channel, and also the block length used to slice the flat input array.
        /// </summary>
        int axisDataAmount;
        public int AxisDataAmount
        {
            get
            {
                return axisDataAmount;
            }
        }

        /// <summary>
        /// X distance between neighbouring points, in ms for raw data or Hz for FFT data.
        /// </summary>
        double axisUnit;
        public double AxisUnit
        {
            get
            {
                return axisUnit;
            }
        }

        /// <summary>
        /// One series name per enabled channel. Only the second constructor sets it, so it stays
        /// null after the first.
        /// </summary>
        string[] axisName;

        /// <summary>
        /// Chooses "Hz" or "ms" wording in titles and tooltips.
        /// </summary>
        bool isFFT;

        ProfileJsonValueData m_profile;
        ChartPropertyJsonValueData m_chartproperty = null;
        

        /// <summary>
        /// Reading profile.mSensorType needs profile and its Id to be non-null. FFT data always
        /// uses 800 points, with a step of 1.5625 for ADXL346 and 1.6269 otherwise. Raw data uses
        /// 2048 points at 0.64 for ADXL346, 4096 points at 1.6269 for ISM330DLC, and 2048 points at
        /// 1.6269 otherwise.
        /// </summary>
        public Chart_Property(ProfileJsonValueData profile,Chart msChart, bool bIsFFTData)
        {
            chart1 = msChart;
            m_profile = profile;
            isFFT = bIsFFTData;
            if(bIsFFTData)
            {
                if (profile.mSensorType == ProfileJsonValueData.SensorType.ADXL346)
                {
                    axisDataAmount = 800;
                    axisUnit = 1.5625;
                }
                else
                    if (profile.mSensorType == ProfileJsonValueData.SensorType.ISM330DLC)
                {
                    axisDataAmount = 800;
                    axisUnit = 1.6269;
                }
                else
                {
                    axisDataAmount = 800;
                    axisUnit = 1.6269;
                }
            }
            else
            {
                if (profile.mSensorType == ProfileJsonValueData.SensorType.ADXL346)
                {
                    axisDataAmount = 2048;
                    axisUnit = 0.64;
                }
                else
                    if (profile.mSensorType == ProfileJsonValueData.SensorType.ISM330DLC)
                {
                    axisDataAmount = 4096;
                    axisUnit = 1.6269;
                }
                else
                {
                    axisDataAmount = 2048;
                    axisUnit = 1.6269;
                }
            }
        }

        /// <summary>
        /// A null chartproperty leaves zero points, zero step, isFFT false and axisName null.
        /// </summary>
        public Chart_Property(ChartPropertyJsonValueData chartproperty, Chart msChart)
        {
            m_chartproperty = chartproperty;
            chart1 = msChart;
            if(m_chartproperty != null)
            {
                // Tmf 1 means FFT data, with step Snl/Nm Hz; otherwise the step is the sample
                // period, 1000/Snl ms. For example, Snl 1000 gives 1 ms per point for raw data.
                // Snl or Nm equal to zero gives infinity or NaN here, not an exception.
                axisUnit = (isFFT = chartproperty.Tmf == 1) ? ((double)chartproperty.Snl / (double)chartproperty.Nm) : (1000.0 / (double)chartproperty.Snl);
                // FFT mode plots Fltr points per channel; raw mode plots Nm points.
                axisDataAmount = (isFFT) ? m_chartproperty.Fltr : m_chartproperty.Nm;

                List<string> channel_list = new List<string>();
                string strchannel = (m_chartproperty.Tmf == 1) ? "FFT: " : "Raw: ";
                channel_list.Clear();
                // Ch is a bitmask. For example, Ch 5 in raw mode gives the names "Raw: X" and
                // "Raw: Z", and Ch 7 gives all three axes.
                if ((m_chartproperty.Ch & 1) == 1)
                    channel_list.Add(strchannel + "X");
                if ((m_chartproperty.Ch & 2) == 2)
                    channel_list.Add(strchannel + "Y");
                if ((m_chartproperty.Ch & 4) == 4)
                    channel_list.Add(strchannel + "Z");
                axisName = channel_list.ToArray();
            }
        }

        /// <summary>
        /// Axis must hold at least axisName.Length × axisDataAmount values, or Array.Copy throws.
        /// For example, two raw channels of 2048 points need 4096 values, and the second channel
        /// reads indices 2048–4095.
        /// </summary>
        public void chart_setting( double[] Axis, string TimeName, double Maximum, double Minimum, bool ChartMarkerStyle, int X_Interval)
        {
            string[] AxisX = new string[axisDataAmount];
            double[] AxisY = new double[axisDataAmount];
            string TitleX = (isFFT) ? "  Hz: " : "  ms: ";
            double xStep = 0;

            if (axisUnit != 0)
            {
                xStep = axisUnit;
            }

            for (int i = 0; i < axisDataAmount; i++)
            {
                // Labels always have four decimals; for example, i = 3 with a step of 1.5625 gives
                // "4.6875".
                AxisX[i] = (i*xStep).ToString("0.0000");
            }

           

            // Clearing both collections first keeps series index i and chart area index i tied to
            // the same channel.
            chart1.Series.Clear();
            chart1.ChartAreas.Clear();

            

            for (int i = 0; i < axisName.Length; i++)
            {
                chart1.Series.Add(axisName[i].ToString());
                // Each series gets its own area named "ChartArea" plus the series name, so each
                // channel is drawn in a separate plot.
                chart1.ChartAreas.Add("ChartArea" + axisName[i]);

                chart1.Series[i].ChartArea = "ChartArea" + axisName[i];

                chart1.Series[i].ChartType = SeriesChartType.Line;
                if (ChartMarkerStyle == true)
                {
                    chart1.Series[i].MarkerStyle = MarkerStyle.Circle;
                    chart1.Series[i].MarkerColor = Color.Red;
                    chart1.Series[i].BorderWidth = 1;
                }
                chart1.Series[i].XValueType = ChartValueType.DateTime;

                // assigned values to an every single array from a whole array

                Array.Copy(Axis, i * axisDataAmount, AxisY, 0, axisDataAmount);
                //元素複製，要複製的陣列來源、來源陣列中要複製的起始位置、目的陣列、目的陣列中的起始位置及複製的元素數目。 i=0，0~799 ; i=1 ， 800~1599; i=2，1600~2399...1樣
                //split each factor
                chart1.Series[i].Points.DataBindXY(AxisX, AxisY);

                // Every point gets a tooltip built from its X label and its value in mg.
                for (int k = 0; k < axisDataAmount; k++)
                {
                    string xText = AxisX[k];
                    string yText = AxisY[k].ToString();
                    chart1.Series[i].Points[k].ToolTip = TitleX + xText + "  ,  mg: " + yText + "        ";
                    chart1.Series[i].Points[k].LabelBorderWidth = 5;
                }

                // Pads the Y range by 150 on each side; a minimum of -800 and a maximum of 900
                // give an axis from -950 to 1050.
                chart1.ChartAreas[i].AxisY.Minimum = Minimum - 150;
                chart1.ChartAreas[i].AxisY.Maximum = Maximum + 150;
                chart1.ChartAreas[i].AxisX.Interval = X_Interval; //X_Interval間隔
                // The title ends with TitleX, so FFT data reads for example "Time step with 1.5625
                // Hz: ".
                chart1.ChartAreas[i].AxisX.Title = TimeName + " step with " + xStep.ToString() + TitleX;
                chart1.ChartAreas[i].AxisY.Title = "mg"; // 座標標題
                chart1.ChartAreas[i].AxisX.TitleFont = new Font("Arial", 10, FontStyle.Bold);
                chart1.ChartAreas[i].AxisY.TitleFont = new Font("Arial", 10, FontStyle.Bold);

                chart1.ChartAreas[i].AxisX.ScrollBar.BackColor = Color.White;
                chart1.ChartAreas[i].AxisX.ScrollBar.ButtonColor = Color.White;
                // Enables drag-to-zoom on X, with the white scroll bar set just above for moving
                // around a zoomed view.
                chart1.ChartAreas[i].AxisX.ScaleView.Zoomable = true;
                chart1.ChartAreas[i].CursorX.AutoScroll = true;
                chart1.ChartAreas[i].CursorX.IsUserSelectionEnabled = true;

                chart1.ChartAreas[i].BackColor = Color.Black;
                chart1.ChartAreas[i].AxisX.MajorGrid.LineColor = Color.DarkGreen;
                chart1.ChartAreas[i].AxisY.MajorGrid.LineColor = Color.DarkGreen;
            }
        }
        /// <summary>
        /// Same drawing as the overload above, but the caller supplies the axis names. The ms or Hz
        /// wording is chosen by the data mode.
        /// </summary>
        public void chart_setting(double[] Axis, string TimeName, string[] Axis_Name, double Maximum, double Minimum, bool ChartMarkerStyle, int X_Interval)
        {

            // The number of series comes from Axis_Name, not from the constructor's channels, so
            // Axis needs Axis_Name.Length blocks of axisDataAmount values.
            string[] AxisX = new string[axisDataAmount];
            double[] AxisY = new double[axisDataAmount];
            double xStep = 0;

            if (axisUnit != 0)
            {
                xStep = axisUnit;
            }

            for (int i = 0; i < axisDataAmount; i++)
            {
                // Uses default number formatting instead of fixed decimals, so 2 × 0.64 gives
                // "1.28" here but "1.2800" in the other overload.
                AxisX[i] = Convert.ToString(i * xStep);
            }

            chart1.Series.Clear();
            chart1.ChartAreas.Clear();
            
            for (int i = 0; i < Axis_Name.Length; i++)
            {
                chart1.Series.Add(Axis_Name[i].ToString());
                chart1.ChartAreas.Add("ChartArea" + Axis_Name[i]);

                chart1.Series[i].ChartArea = "ChartArea" + Axis_Name[i];

                chart1.Series[i].ChartType = SeriesChartType.Line;
                if (ChartMarkerStyle == true)
                {
                    chart1.Series[i].MarkerStyle = MarkerStyle.Circle;
                    chart1.Series[i].MarkerColor = Color.Red;
                    chart1.Series[i].BorderWidth = 1;
                }
                chart1.Series[i].XValueType = ChartValueType.DateTime;

                // assigned values to an every single array from a whole array

                Array.Copy(Axis, i * axisDataAmount, AxisY, 0, axisDataAmount);
                //元素複製，要複製的陣列來源、來源陣列中要複製的起始位置、目的陣列、目的陣列中的起始位置及複製的元素數目。 i=0，0~799 ; i=1 ， 800~1599; i=2，1600~2399...1樣
                //split each factor
                chart1.Series[i].Points.DataBindXY(AxisX, AxisY);
                
                for (int k = 0; k < axisDataAmount; k++)
                {
                    string xText = AxisX[k];
                    string yText = AxisY[k].ToString();
                    // The unit wording follows isFFT, which is set by whichever constructor was
                    // used.
                    if (!isFFT)
                        chart1.Series[i].Points[k].ToolTip = "  ms: " + xText + "  ,  mg: " + yText + "        ";
                    else
                        chart1.Series[i].Points[k].ToolTip = "  Hz: " + xText + "  ,  mg: " + yText + "        ";

                    chart1.Series[i].Points[k].LabelBorderWidth = 5;
                }

                chart1.ChartAreas[i].AxisY.Minimum = Minimum - 150;
                chart1.ChartAreas[i].AxisY.Maximum = Maximum + 150;
                chart1.ChartAreas[i].AxisX.Interval = X_Interval; //X_Interval間隔
                // The title ends with a plain " ms" or " Hz", unlike the other overload's TitleX
                // suffix.
                if (!isFFT)
                    chart1.ChartAreas[i].AxisX.Title = TimeName + " step with " + xStep.ToString() + " ms";
                else
                    chart1.ChartAreas[i].AxisX.Title = TimeName + " step with " + xStep.ToString() + " Hz";

                chart1.ChartAreas[i].AxisY.Title = "mg"; // 座標標題
                chart1.ChartAreas[i].AxisX.TitleFont = new Font("Arial", 10, FontStyle.Bold);
                chart1.ChartAreas[i].AxisY.TitleFont = new Font("Arial", 10, FontStyle.Bold);

                chart1.ChartAreas[i].AxisX.ScrollBar.BackColor = Color.White;
                chart1.ChartAreas[i].AxisX.ScrollBar.ButtonColor = Color.White;
                chart1.ChartAreas[i].AxisX.ScaleView.Zoomable = true;
                chart1.ChartAreas[i].CursorX.AutoScroll = true;
                chart1.ChartAreas[i].CursorX.IsUserSelectionEnabled = true;

                chart1.ChartAreas[i].BackColor = Color.Black;
                chart1.ChartAreas[i].AxisX.MajorGrid.LineColor = Color.DarkGreen;
                chart1.ChartAreas[i].AxisY.MajorGrid.LineColor = Color.DarkGreen;
            }
        }
    }

        
}
