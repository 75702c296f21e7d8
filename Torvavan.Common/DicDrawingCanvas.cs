/*
 * Hosts named DrawingVisual objects on a WPF Canvas and reports them as its visual children so WPF
 * renders them. Callers fetch or create a visual by key and draw into it. Adding under a used key
 * detaches the old visual first. Children are indexed in key sort order, which sets drawing order.
 * Exceptions are logged and not rethrown.
 */
using System.Windows;
using System.Windows.Media;

namespace Torvavan.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Controls;
    using System.Windows.Input;

    using UserControl = System.Windows.Controls.UserControl;

    public class DicDrawingCanvas : Canvas
    {
        protected override Visual GetVisualChild(int index)
        {
            // ElementAt walks the sorted entries, so index i is the i-th key in sort order.
            return visuals.ElementAt(index).Value;
        }

        protected override int VisualChildrenCount
        {
            get { return visuals.Count; }
        }

        /// <summary>
        /// Get a drawing visual ref based on the key
        /// </summary>
        public DrawingVisual GetVisualFromKey(string key)
        {
            try
            {
                // An unknown key gets an empty visual attached, so later calls with that key
                // return the same instance.
                if (!visuals.ContainsKey(key)) AddVisual(key, new DrawingVisual());
                return visuals[key];
            }
            catch (Exception e)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, e);
            }

            // Reached only after a logged failure; this visual is not attached to the canvas, so
            // drawing into it shows nothing.
            return new DrawingVisual();
        }

        public void AddVisual(string key, DrawingVisual vis)
        {
            try
            {
                // Detaching the old visual first keeps a replaced visual from staying a child of
                // the canvas.
                if (visuals.ContainsKey(key)) RemoveVisual(key);
                this.AddLogicalChild(vis);
                this.AddVisualChild(vis);
                visuals[key] = vis;
            }
            catch (Exception e)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, e);
            }
        }


        public void RemoveVisual(string key)
        {
            try
            {
                DrawingVisual v;
                // A missing key is added and then removed below, so the key ends up absent either
                // way.
                if (!visuals.ContainsKey(key)) AddVisual(key, new DrawingVisual());
                v = visuals[key];
                this.RemoveLogicalChild(v);
                this.RemoveVisualChild(v);
                visuals.Remove(key);
            }
            catch (Exception e)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, e);
            }
        }

        public void ClearAll()
        {
            try
            {
                // The count is taken once, and each pass removes the current first entry, so index
                // 0 always reaches the next key.
                for (int count = visuals.Count, i = 0; i < count; i++)
                {
                    var key = visuals.ElementAt(0).Key;
                    RemoveVisual(key);
                }
            }
            catch (Exception e)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, e);
            }
        }

        private SortedDictionary<string, DrawingVisual> visuals = new SortedDictionary<string, DrawingVisual>();
        
    }
}
