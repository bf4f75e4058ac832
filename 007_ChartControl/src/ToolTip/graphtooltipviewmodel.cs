/*
 * Holds the strings and color a GraphTooltip displays for one series point, filled in by
 * ChartToolTip.UpdateFromPosition. Each setter stores its value and raises PropertyChanged through
 * ViewModelBase, using the property name as a literal string, so bound views update. The event
 * fires even when the new value equals the old one. Each literal must stay in step with its
 * property name, or bindings stop updating.
 */
using System.Windows.Media;
using ChartControl.Graph;

namespace ChartControl.ToolTip
{
    public class GraphToolTipViewModel : ViewModelBase
    {
        #region Fields

        private string _serieName;
        private string _labelX;
        private string _valueX;
        private string _unitX;

        private string _labelY;
        private string _valueY;
        private string _unitY;

        private Brush _serieColor;

        #endregion Fields

        #region Properties

        public string SerieName
        {
            get
            {
                return _serieName;
            }
            set
            {
                _serieName = value;
                NotifyPropertyChanged("SerieName");
            }
        }

        //xAxisproperty

        public string LabelX
        {
            get
            {
                return _labelX;
            }
            set
            {
                _labelX = value;
                NotifyPropertyChanged("LabelX");
            }
        }

        /// <summary>
        /// Already formatted text: ChartToolTip writes the X value with two decimals before it
        /// reaches this property.
        /// </summary>
        public string ValueX
        {
            get
            {
                return _valueX;
            }
            set
            {
                _valueX = value;
                NotifyPropertyChanged("ValueX");
            }
        }

        public string UnitX
        {
            get
            {
                return _unitX;
            }
            set
            {
                _unitX = value;
                NotifyPropertyChanged("UnitX");
            }
        }

        //y axis property
        public string LabelY
        {
            get
            {
                return _labelY;
            }
            set
            {
                _labelY = value;
                NotifyPropertyChanged("LabelY");
            }
        }

        /// <summary>
        /// Receives the point's Description, possibly transformed by ToStrDepth, so no numeric
        /// formatting happens here.
        /// </summary>
        public string ValueY
        {
            get
            {
                return _valueY;
            }
            set
            {
                _valueY = value;
                NotifyPropertyChanged("ValueY");
            }
        }

        public string UnitY
        {
            get
            {
                return _unitY;
            }
            set
            {
                _unitY = value;
                NotifyPropertyChanged("UnitY");
            }
        }

        /// <summary>
        /// Receives the series' LineColor from ChartToolTip.
        /// </summary>
        public Brush SerieColor
        {
            get
            {
                return _serieColor;
            }
            set
            {
                _serieColor = value;
                NotifyPropertyChanged("SerieColor");
            }
        }
        #endregion Properties
    }
}
