/*
 * Loading spinner control. On load, nine ellipses are placed on a circle. While the control is
 * visible, a background thread turns a rotate transform 36 degrees every 100 ms. The UI thread and
 * the worker thread share two fields: isSpinning and loopNumber. Start and Stop change the
 * control's visibility asynchronously through the dispatcher, then set the flag that the loop
 * checks.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Torvavan.Common;
using Torvavan.Models;
using Torvavan.ViewModel;
using System.Threading;

namespace ObtaRio
{
    /// <summary>
    /// LoadingGif.xaml 的交互逻辑
    /// </summary>
    public partial class LoadingGif : UserControl
    {
        /// <summary>
        /// Written by Start and Stop and read by the worker thread on each pass of its loop.
        /// </summary>
        bool isSpinning = false;
        /// <summary>
        /// Counts the loops started; a loop runs on only while it is the latest one.
        /// </summary>
        int loopNumber = 0;

        public LoadingGif()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 开始
        /// </summary>
        public void Start()
        {
            try
            {
                // BeginInvoke queues the change on the UI thread and does not wait for it. This
                // lets Start be called from any thread.
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    this.Visibility = System.Windows.Visibility.Visible;
                }));
                // Set before the thread starts so the loop's first check already sees true; Stop
                // clears it to end the loop, and a later Start ends it by taking a new number.
                isSpinning = true;
                // The closure keeps this number. For example, the first Start takes 1 and a second
                // takes 2, so the first loop sees 1 != 2 and exits after its current sleep.
                int number = ++loopNumber;

                // A background thread does not keep the process alive if Stop is never called.
                new System.Threading.Thread(() =>
                {
                    while (isSpinning && number == loopNumber)
                    {
                        // The angle is changed on the dispatcher because the transform belongs to
                        // the UI thread.
                        SpinnerRotate.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Ten 36-degree steps make one full turn, about once a second at 100
                            // ms per step. The modulo keeps the angle in the range [0, 360).
                            SpinnerRotate.Angle = (SpinnerRotate.Angle + 36) % 360;
                        }));
                        System.Threading.Thread.Sleep(100);
                    }
                }) { IsBackground = true }.Start();

            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            try
            {
                // Hidden, not Collapsed, so the control keeps its layout space while it is
                // stopped.
                this.Dispatcher.BeginInvoke(new Action(() =>
                   {
                       this.Visibility = System.Windows.Visibility.Hidden;
                   }));

                // The loop ends at its next check, within about 100 ms. An angle update that is
                // already queued may still run once.
                isSpinning = false;
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private void HandleAnimationTick(object sender, EventArgs e)
        {
            // Same 36-degree step as the worker loop.
            SpinnerRotate.Angle = (SpinnerRotate.Angle + 36) % 360;
        }

        private void HandleLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // With an offset of pi, C0 gets sin = 0 and cos = -1, so it sits at (50, 0), the
                // top of the circle.
                const double offset = Math.PI;
                // Ten slots of 36 degrees each, but only C0 to C8 are placed, so slot 9 stays
                // empty. For example, C1 lands at left ≈ 50 - 29.4 = 20.6 and top ≈ 50 - 40.5 =
                // 9.5.
                const double step = Math.PI * 2 / 10.0;

                SetPosition(C0, offset, 0, step);
                SetPosition(C1, offset, 1, step);
                SetPosition(C2, offset, 2, step);
                SetPosition(C3, offset, 3, step);
                SetPosition(C4, offset, 4, step);
                SetPosition(C5, offset, 5, step);
                SetPosition(C6, offset, 6, step);
                SetPosition(C7, offset, 7, step);
                SetPosition(C8, offset, 8, step);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        void SetPosition(Ellipse ellipse, double offset, double posOffSet, double step)
        {
            try
            {
                // Circle of radius 50 around (50, 50). These values set each ellipse's Canvas left
                // and top.
                ellipse.SetValue(Canvas.LeftProperty, 50 + Math.Sin(offset + (posOffSet * step)) * 50);
                ellipse.SetValue(Canvas.TopProperty, 50 + Math.Cos(offset + (posOffSet * step)) * 50);
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void HandleUnloaded(object sender, RoutedEventArgs e)
        {
            // Stopping on unload lets the worker thread exit once the control leaves the tree.
            Stop();
        }

        private void HandleVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                bool isShow = (bool)e.NewValue;
                if (isShow)
                {
                    // Each Start takes a new loop number, so any loop still running ends on its
                    // next check instead of spinning twice as fast.
                    Start();
                }
                else
                {
                    Stop();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
