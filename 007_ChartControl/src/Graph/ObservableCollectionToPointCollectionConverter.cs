/*
 * Value converter for bindings that copies an ObservableCollection of Point into a new
 * PointCollection, the type WPF shapes use for their points.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace ChartControl.Graph
{
    public class ObservableCollectionToPointCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ObservableCollection<Point> points = value as ObservableCollection<Point>;
            // Null or any other type gives null.
            if (points == null) return null;
            var collection = new PointCollection();
            foreach (Point p in points)
            {
                collection.Add(p);
            }
            return collection;
        }

        /// <summary>
        /// Always returns null, so nothing is passed back to the source.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
